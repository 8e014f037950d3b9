/*
 * Runs schema-free checks: whether the text parses as XML at all, and whether it starts with a
 * declaration naming an encoding. String and file inputs both funnel into one private reader loop,
 * which turns a parse exception into a WellFormed result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;

namespace Draroza.LorveDor.Core.Validator
{
    public static class XmlValidator
    {
        public static List<ValidationResult> HasDeclarationWithEncoding(string xml)
        {
            var errors = new List<ValidationResult>();
            // XDocument parses the whole text, so the input must be well-formed; malformed input
            // raises an XmlException here, so SchemaValidator calls this only after Wellformed found
            // nothing.
            var document = XDocument.Parse(xml);

            // A missing declaration and a declaration without an encoding attribute yield the same
            // single error.
            if (document.Declaration?.Encoding == null)
            {
                errors.Add(new ValidationResult
                {
                    Message = "The XML file is missing a XML declaration with encoding specified.",
                    Severity = XmlSeverityType.Error,
                    Method = ValidationResult.ValidationMethod.WellFormed
                });
            }

            return errors;
        }

        public static List<ValidationResult> Wellformed(string content)
        {
            using (var stringReader = new StringReader(content))
            {
                using (XmlReader xmlReader = new XmlTextReader(stringReader) { XmlResolver = null })
                {
                    return Wellformed(xmlReader);
                }
            }
        }

        public static List<ValidationResult> WellformedFromFile(string fileName)
        {
            // Reader pointing to the base XML file we want to validate
            using (XmlReader xmlReader = new XmlTextReader(fileName) { XmlResolver = null })
            {
                return Wellformed(xmlReader);
            }
        }

        /// <summary>
        /// Reading stops at the first parse failure, so the list holds at most one entry; an empty
        /// list means the reader reached the end.
        /// </summary>
        private static List<ValidationResult> Wellformed(XmlReader xmlReader)
        {
            var result = new List<ValidationResult>();

            try
            {
                while (xmlReader.Read())
                {
                    // Do nothing other than reading through the xml
                }
            }
            catch (XmlException e)
            {
                result.Add(new ValidationResult
                {
                    LineNumber = e.LineNumber,
                    LinePosition = e.LinePosition,
                    Message = e.Message,
                    Severity = XmlSeverityType.Error,
                    Method = ValidationResult.ValidationMethod.WellFormed
                });
            }
            catch (Exception e)
            {
                // Other failures, such as an unreadable file, carry no position; they too are
                // well-formedness findings, so the report files them in that section.
                result.Add(new ValidationResult
                {
                    Message = e.Message,
                    Severity = XmlSeverityType.Error,
                    Method = ValidationResult.ValidationMethod.WellFormed
                });
            }
            return result;
        }
    }
}
