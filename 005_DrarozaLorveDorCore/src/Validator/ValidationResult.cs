/*
 * Holds one validation finding with its position, message, severity and the check that produced
 * it; the report groups findings by that check.
 */
using System.Xml.Schema;

namespace Draroza.LorveDor.Core.Validator
{
    public class ValidationResult
    {
        /// <summary>
        /// Conformance findings carry no position, so LineNumber and LinePosition stay 0, and
        /// severity defaults to Error.
        /// </summary>
        public static ValidationResult CreateConformValidation(string message, XmlSeverityType severity = XmlSeverityType.Error)
        {
            return new ValidationResult { Message = message, Severity = severity, Method = ValidationMethod.Conformance };
        }

        public int LineNumber { get; set; }
        public int LinePosition { get; set; }
        public string Message { get; set; }
        public string Reference { get; set; }

        public XmlSeverityType Severity { get; set; }

        public ValidationMethod Method { get; set; } = ValidationMethod.XsdValidation;

        public enum ValidationMethod
        {
            WellFormed,
            XsdValidation,
            Conformance
        }
    }
}
