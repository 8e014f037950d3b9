/*
 * Collects results from any number of validation runs and turns them into a plain-text report.
 * Counts and flags are recomputed on each access by filtering ValidationResults on Severity.
 * CreateReport splits the same list by Method into well-formed, schema and conformance groups. It
 * writes a one-line summary per group, then a tab-separated detail table per group.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Schema;

namespace Draroza.LorveDor.Core.Validator
{
    public class ValidationSummary
    {
        /// <summary>
        /// Get-only, but the list itself can change; AddRange appends without removing duplicates,
        /// so results added twice are counted twice.
        /// </summary>
        public List<ValidationResult> ValidationResults { get; } = new List<ValidationResult>();

        /// <summary>
        /// Counts only Error severity, so a summary holding only warnings has ErrorCount 0 and
        /// HasErrors false.
        /// </summary>
        public int ErrorCount
        {
            get { return ValidationResults.Count(v => v.Severity == XmlSeverityType.Error); }
        }

        public bool HasErrors
        {
            get { return ValidationResults.Any(v => v.Severity == XmlSeverityType.Error); }
        }

        public bool HasWarnings
        {
            get { return ValidationResults.Any(v => v.Severity == XmlSeverityType.Warning); }
        }

        public int WarningCount => ValidationResults.Count(v => v.Severity == XmlSeverityType.Warning);

        public void AddRange(List<ValidationResult> validationResults)
        {
            ValidationResults.AddRange(validationResults);
        }

        /// <summary>
        ///     Creates a string containing a validationreport
        /// </summary>
        /// <returns></returns>
        public string CreateReport()
        {
            // A result appears only in the group matching its Method, so each result lands in
            // exactly one section.
            var wellFormedResults = ValidationResults.Where(v => v.Method == ValidationResult.ValidationMethod.WellFormed).ToList();
            var xsdValidationResults = ValidationResults.Where(v => v.Method == ValidationResult.ValidationMethod.XsdValidation).ToList();
            var conformResults = ValidationResults.Where(v => v.Method == ValidationResult.ValidationMethod.Conformance).ToList();

            var sb = new StringBuilder();

            sb.AppendLine("VALIDATION RESULT");
            sb.AppendLine();
            sb.AppendLine("SUMMARY");
            sb.AppendLine("------------------------------------------------------------");

            // All three summary lines come first, then the detail tables in the same order.
            SummaryResultWriter("Well-formed.................:", sb, wellFormedResults);
            SummaryResultWriter("Valid (IXRARA EDI)............:", sb, xsdValidationResults);
            SummaryResultWriter("Valid (Draroza conformance).:", sb, conformResults);

            sb.AppendLine();
            sb.AppendLine();
            sb.AppendLine();

            DetailResultWriter("DETAIL RESULT WELL-FORMED", sb, wellFormedResults);
            DetailResultWriter("DETAIL RESULT VALID (IXRARA EDI)", sb, xsdValidationResults);
            DetailResultWriter("DETAIL RESULT VALID (DRAROZA CONFORMANCE)", sb, conformResults);

            return sb.ToString();
        }

        /// <summary>
        /// Writes the title and an underline. It then writes either "No errors found." or a header
        /// row plus one tab-separated row per result, and three blank lines follow in both cases.
        /// Results made by CreateConformValidation print 0 for line and position.
        /// </summary>
        private static void DetailResultWriter(string title, StringBuilder sb, List<ValidationResult> results)
        {
            sb.AppendLine(title);
            sb.AppendLine("------------------------------------------------------------");

            if (results.Count == 0)
            {
                sb.AppendLine("No errors found.");
            }
            else
            {
                sb.Append("Line");
                sb.Append("\t");
                sb.Append("Pos");
                sb.Append("\t");
                sb.Append("Type");
                sb.Append("\t");
                sb.Append("Message");
                sb.AppendLine();

                foreach (var validationResult in results)
                {
                    sb.Append(validationResult.LineNumber);
                    sb.Append("\t");
                    sb.Append(validationResult.LinePosition);
                    sb.Append("\t");
                    // Severity prints as the enum name, Error or Warning.
                    sb.Append(validationResult.Severity);
                    sb.Append("\t");
                    sb.Append(validationResult.Message);
                    sb.AppendLine();
                }
            }

            sb.AppendLine();
            sb.AppendLine();
            sb.AppendLine();
        }

        /// <summary>
        /// Prints Yes for an empty group; otherwise the count covers every result in the group,
        /// warnings included, so two errors and one warning print "No (3 errors)".
        /// </summary>
        private static void SummaryResultWriter(string title, StringBuilder sb, List<ValidationResult> results)
        {
            sb.Append(title);
            sb.Append("\t\t");
            if (results.Count == 0)
            {
                sb.AppendLine("Yes");
            }
            else
            {
                sb.AppendLine("No (" + results.Count + " errors)");
            }
        }
    }
}
