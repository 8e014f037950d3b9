/*
 * Validates price list text in three passes: well-formedness, an XML declaration with encoding,
 * then the XSD embedded in this assembly. Schema problems are not thrown. A validation callback
 * collects them into a list on the instance. The three result lists are joined in that order.
 * Text that is not well-formed gets only the first pass, whose result carries the parse error.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;

namespace Draroza.LorveDor.Core.Validator
{
    public class SchemaValidator : IPricefileValidate
    {
        public const string SchemaFileName = "ixrara_edi_20.xsd";
        public const string SchemaNamespace = "http://ixrara.nu/ap/v2";

        /// <summary>
        /// Emptied when ValidateAgainstSchema starts and filled by ValidationCallBack while it reads;
        /// ValidatePricefile copies it into the list it returns.
        /// </summary>
        private readonly List<ValidationResult> validationResults = new List<ValidationResult>();


        public List<ValidationResult> ValidatePricefile(string xml)
        {
            var result = new List<ValidationResult>();

            result.AddRange(XmlValidator.Wellformed(xml));
            // The next two passes parse the text, so they run only on text that is well-formed.
            if (result.Count == 0)
            {
                result.AddRange(XmlValidator.HasDeclarationWithEncoding(xml));
                result.AddRange(ValidateAgainstSchema(xml));
            }

            return result;
        }

        private List<ValidationResult> ValidateAgainstSchema(string xml)
        {
            validationResults.Clear();
            var settings = new XmlReaderSettings();
            settings.ValidationType = ValidationType.Schema;
            // Because a handler is attached, schema errors and warnings go to ValidationCallBack
            // instead of being thrown, so one pass reports every problem.
            settings.ValidationFlags |= XmlSchemaValidationFlags.ProcessInlineSchema;
            settings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
            settings.ValidationFlags |= XmlSchemaValidationFlags.ProcessIdentityConstraints;
            settings.ValidationEventHandler += ValidationCallBack;

            // The resource name is the Model namespace prefix plus SchemaFileName, and the schema
            // is registered under SchemaNamespace.
            using (var schemaFile = Assembly.GetCallingAssembly().GetManifestResourceStream("Draroza.LorveDor.Core.Model." + SchemaFileName))
            using (var schemaReader = new XmlTextReader(schemaFile))
            {
                settings.Schemas.Add(SchemaNamespace, schemaReader);
            }
            
            // A null XmlResolver keeps external references in the document from being fetched.
            using (var reader = XmlReader.Create(new XmlTextReader(new StringReader(xml)) { XmlResolver = null }, settings))
            {
                // Reading to the end is what drives validation; findings arrive only through the
                // callback.
                while (reader.Read())
                {
                }
            }

            return validationResults;
        }

        /// <summary>
        /// Line and position come from the exception carried by the event, and the XsdValidation
        /// tag places the finding in the report's schema section.
        /// </summary>
        private void ValidationCallBack(object sender, ValidationEventArgs args)
        {
            validationResults.Add(new ValidationResult
            {
                LineNumber = args.Exception.LineNumber,
                LinePosition = args.Exception.LinePosition,
                Message = args.Message,
                Severity = args.Severity,
                Method = ValidationResult.ValidationMethod.XsdValidation
            });
        }
    }
}
