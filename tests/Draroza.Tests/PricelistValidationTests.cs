/*
 * Validating a price list through PricelistImportService as a caller does: well-formedness and the
 * XML declaration, the embedded schema, then the conformance rules in related groups. A list of
 * two articles is checked, A1 valid and A2 changed, so each rule's message names A2.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Schema;
using Draroza.LorveDor.ApplicationService;
using Draroza.LorveDor.Core.Mapper;
using Draroza.LorveDor.Core.Validator;
using Xunit;
using static System.Xml.Schema.XmlSeverityType;

namespace Draroza.Tests
{
    /// <summary>
    /// Each test builds a list from Pricelists.List and Pricelists.Article. It either checks one
    /// exact finding or checks that there are none, so a change to a message text or severity makes
    /// the matching test fail.
    /// </summary>
    public class PricelistValidationTests
    {
        /// <summary>
        /// Static, so every test in the class shares one settings folder.
        /// </summary>
        private static readonly string IniFolder = Pricelists.IniFolder("validation");

        private static ValidationSummary Validate(string pricelist)
        {
            // false means the string is the XML itself. CanImportArticles runs the checks and
            // returns their findings with a report.
            return new PricelistImportService(pricelist, false, IniFolder).CanImportArticles();
        }

        private static ValidationSummary ValidateChanged(params string[] changes)
        {
            // A1 keeps the defaults, so any finding comes from the name/value pairs applied to A2.
            return Validate(Pricelists.List(new[] { Pricelists.Article("A1"), Pricelists.Article("A2", changes) }));
        }

        private static void AssertFinding(ValidationSummary summary, string message, XmlSeverityType severity)
        {
            // The finding has to come from the conformance pass with this exact message and
            // severity. Other findings may sit beside it.
            Assert.Contains(summary.ValidationResults, r => r.Message == message && r.Severity == severity && r.Method == ValidationResult.ValidationMethod.Conformance);
        }

        [Fact]
        public void ValidListPassesEveryCheckFromFileAndFromString()
        {
            // A2's WeightPerUnit matches its new weight: 0.7 m² × 100 g = 70 g = 0.07 kg, so rule
            // 5.2.13 stays quiet.
            var pricelist = Pricelists.List(new[] { Pricelists.Article("A1"), Pricelists.Article("A2", "Weight", "100", "WeightPerUnit", "0.07") });
            var file = Path.Combine(IniFolder, "pricelist.xml");
            File.WriteAllText(file, pricelist);

            var fromFile = new PricelistImportService(file, true, IniFolder).CanImportArticles();
            var fromString = Validate(pricelist);

            Assert.Empty(fromFile.ValidationResults);
            // The three Yes lines are well-formedness, schema and conformance.
            Assert.Equal(3, Regex.Matches(fromFile.CreateReport(), @":\t\tYes").Count);
            // Reading from a file and passing the text give the same report.
            Assert.Equal(fromFile.CreateReport(), fromString.CreateReport());
        }

        [Fact]
        public void MissingFileThrows()
        {
            // The constructor does not touch the file. The missing file only shows when
            // CanImportArticles reads it.
            var service = new PricelistImportService(Path.Combine(IniFolder, "missing.xml"), true, IniFolder);

            Assert.Throws<FileNotFoundException>(() => service.CanImportArticles());
        }

        [Fact]
        public void DeclarationWithoutEncodingIsAWellFormedError()
        {
            // Only the encoding attribute is removed. The declaration stays, yet it counts as
            // missing, as a single well-formed error.
            var summary = Validate(Pricelists.List(new[] { Pricelists.Article("A1") }).Replace(" encoding=\"utf-8\"", string.Empty));

            var result = Assert.Single(summary.ValidationResults);
            Assert.Equal(ValidationResult.ValidationMethod.WellFormed, result.Method);
            Assert.Equal("The XML file is missing a XML declaration with encoding specified.", result.Message);
            Assert.Contains("Well-formed.................:\t\tNo (1 errors)", summary.CreateReport());
        }

        [Fact]
        public void CutOffListIsOnlyAWellFormedErrorWithPosition()
        {
            var pricelist = Pricelists.List(new[] { Pricelists.Article("A1") });
            var summary = Validate(pricelist.Substring(0, pricelist.IndexOf("</ArticleNumber>") + 5));

            var result = Assert.Single(summary.ValidationResults);
            Assert.Equal(ValidationResult.ValidationMethod.WellFormed, result.Method);
            Assert.Equal(Error, result.Severity);
            Assert.Equal(8, result.LineNumber);
            Assert.True(result.LinePosition > 0);
        }

        [Fact]
        public void SchemaFaultIsReportedWithPositionAndStopsConformance()
        {
            // With SupplierName removed, the schema fails and conformance does not run. The
            // conformance line still reads Yes, because the report only counts findings.
            var summary = Validate(Pricelists.List(new[] { Pricelists.Article("A1") }, "SupplierName", null));

            Assert.NotEmpty(summary.ValidationResults);
            Assert.All(summary.ValidationResults, r => Assert.Equal(ValidationResult.ValidationMethod.XsdValidation, r.Method));
            Assert.Contains(summary.ValidationResults, r => r.Severity == Error && r.LineNumber == 6 && r.LinePosition > 0);
            Assert.Contains("Valid (Draroza conformance).:\t\tYes", summary.CreateReport());
        }

        [Fact]
        public void SchemaValidatorUsedAgainReportsOnlyTheNewList()
        {
            var validator = new SchemaValidator();
            validator.ValidatePricefile(Pricelists.List(new[] { Pricelists.Article("A1") }, "SupplierName", null));

            // The second list is valid and gives no findings, so a SchemaValidator does not carry
            // results over from its first call.
            Assert.Empty(validator.ValidatePricefile(Pricelists.List(new[] { Pricelists.Article("A1") })));
        }

        [Fact]
        public void HeaderRules()
        {
            // Each header value is one the schema accepts but a rule rejects. The ClientId is
            // inserted before Created, and the four findings are all there are.
            var summary = Validate(Pricelists.List(new[] { Pricelists.Article("A1") }, "Version", "1.0", "SupplierId", "12345", "SupplierName", "PG")
                .Replace("<Created>", "<ClientId>client</ClientId><Created>"));
            // A ClientId in the corporate identity number form raises nothing.
            var validClient = Validate(Pricelists.List(new[] { Pricelists.Article("A1") }).Replace("<Created>", "<ClientId>556123-4567</ClientId><Created>"));

            AssertFinding(summary, "5.2.1: Version must start with 2.0", Warning);
            AssertFinding(summary, "5.2.2: SupplierId must contain a corporate identity number.", Error);
            AssertFinding(summary, "5.2.3: SupplierName must contain at least 3 characters.", Error);
            AssertFinding(summary, "5.2.4: ClientId should be a corporate identity number.", Warning);
            Assert.Equal(4, summary.ValidationResults.Count);
            Assert.Empty(validClient.ValidationResults);
        }

        /// <summary>
        /// Each value sits just outside its range. "A2-456789012345" is 15 characters against a
        /// limit of 14, and the display name is 37 characters against 35. Grade 6 is above 5,
        /// thickness 9.5 and width 0.5 are below their minimums, WeightPerUnit 0 is below 0.001,
        /// and a null removes Weight.
        /// </summary>
        [Theory]
        [InlineData("5.2.6: ArticleNumber must be between 1 and 14 characters for all articles.", "ArticleNumber", "A2-456789012345")]
        [InlineData("5.2.7: ArticleDisplayname must be between 1 and 35 characters for all articles.", "ArticleDisplayname", "Offset 80 uncoated, FSC certified ark")]
        [InlineData("5.2.8: Grade, if exists, must be a number between 1 and 5 (inclusive).", "Grade", "6")]
        [InlineData("5.2.9: Thickness, if exists, must be a value between 10 and 10000 (inclusive). Applies to article A2.", "Thickness", "9.5")]
        [InlineData("5.2.10: Weight must exist for all articles and be a value greater than 0. Applies to article A2.", "Weight", null)]
        [InlineData("5.2.11: Width must exist for all articles and be a value between 1-10000 (inclusive). Applies to article A2.", "Width", "0.5")]
        [InlineData("5.2.12: Length, if exists, must be a value greater than 0. Applies to article A2.", "Length", "0.5")]
        [InlineData("5.2.13: WeightPerUnit, if exists, must be a value between 0.001 and 100 (inclusive).", "WeightPerUnit", "0")]
        public void ArticleFieldRules(string message, params string[] changes)
        {
            AssertFinding(ValidateChanged(changes), message, Error);
        }

        [Fact]
        public void ArticleFieldBoundsPass()
        {
            // Each value sits on or inside its bound: a 13-character number, a 35-character name,
            // thickness 10, width 10000 and length 1. WeightPerUnit is removed because the changed
            // sheet size would no longer match the default weight.
            var summary = ValidateChanged("ArticleNumber", "A2-4567890123", "ArticleDisplayname", "Offset 80 uncoated, FSC certified a",
                "Thickness", "10", "Width", "10000", "Length", "1", "WeightPerUnit", null);

            Assert.Empty(summary.ValidationResults);
        }

        [Fact]
        public void WeightPerUnitShouldMatchTheSheet()
        {
            // The default 700 × 1000 sheet at 80 g weighs 0.056 kg. 0.058 is 2 g more, beyond the
            // 1 g tolerance, which gives a warning and no other finding.
            var summary = ValidateChanged("WeightPerUnit", "0.058");

            AssertFinding(summary, "5.2.13: WeightPerUnit should correspond (within 1 gram) to Width * Length * Weight converted to Kg.Applies to: A2", Warning);
            Assert.Single(summary.ValidationResults);
        }

        [Theory]
        [InlineData("5.2.14: SalesUnit must exist for all articles.", Error, "SalesUnit", "")]
        [InlineData("5.2.14: SalesUnit must be KG for all web papers (having Length=0). Applies to: A2", Error, "Length", null, "WeightPerUnit", null)]
        [InlineData("5.2.14: SalesUnit PAL will be interpreted as ARK.", Warning, "SalesUnit", "PAL", "WeightPerUnit", null, "Unit", "PAL")]
        [InlineData("The article A2 has a Price.Unit reference to a unknown unit.", Error, "Unit", "PKT")]
        [InlineData("The article A2 has a Price.ScaleUnit reference to a unknown unit.", Error, "ScaleUnit", "PKT")]
        [InlineData("The article A2 has duplicated units defined.", Error, "PackagingUnit", "ark", "Unit", "ARK")]
        [InlineData("The article A2 has duplicated units defined.", Error, "TransportPackagingUnit", "RIM")]
        [InlineData("The scale or scale unit is not the same for all articles. This is not supported by TELROZO. The scales will be ignored and instead interpreted as defined for the supplier in TELROZO.", Warning, "Scale", "5")]
        [InlineData("There are different number of columns per article defined. This is currently not supported by TELROZO. Most frequently the file uses 2 columns. Articles with other column counts are listed below. Applies to article A2.", Error, "Price", null)]
        public void UnitAndScaleRules(string message, XmlSeverityType severity, params string[] changes)
        {
            AssertFinding(ValidateChanged(changes), message, severity);
        }

        [Theory]
        [InlineData("5.2.19: Packaging, there must exist at least one packaging. Applies to: A2.", Error, "Packaging", null, "Unit", "ARK")]
        [InlineData("5.2.19: Packaging, there exists more than one packaging. Only the first packaging will be read. Applies to: A2.", Warning,
            "Packaging", "<PackagingUnit>RIM</PackagingUnit><SalesUnitsPerPackagingUnit>500</SalesUnitsPerPackagingUnit></Packaging><Packaging><PackagingUnit>PKT</PackagingUnit><SalesUnitsPerPackagingUnit>250</SalesUnitsPerPackagingUnit>")]
        [InlineData("Article A2 is not breakable even though SalesUnitsPerPackagingUnit=1.", Warning, "SalesUnitsPerPackagingUnit", "1")]
        [InlineData("5.2.16: The article A2 is missing a SalesMultiple or is not a value of 1 or greater.", Error, "SalesMultiple", null)]
        [InlineData("5.2.16: The article A2 is breakable but SalesMultiple does not equals 1.", Error, "Breakable", "true")]
        [InlineData("5.2.16: The article A2 has a SalesUnitsPerPackagingUnit of 500 which is not a multiple of 300 (SalesMultiple).", Error, "SalesMultiple", "300")]
        [InlineData("5.2.27: ArticlePrice.Price.Factor must be greather than 0. Applies to: A2.", Error, "Factor", "0")]
        [InlineData("There are articles with the same article number (case in-senstive).", Error, "ArticleNumber", "a1")]
        public void PackagingSalesMultiplePriceFactorAndDuplicateRules(string message, XmlSeverityType severity, params string[] changes)
        {
            AssertFinding(ValidateChanged(changes), message, severity);
        }

        [Fact]
        public void ListWithoutArticlesGetsOnlyRule525()
        {
            // The mapped empty list goes straight to the rules, without the schema pass. The
            // single finding shows that the per-article rules add nothing when there are no
            // articles.
            var errors = ConformanceValidator.ValidateConformance(new PricefileMapper().Map(Pricelists.List(new string[0])));

            Assert.Equal("5.2.5: ArticlePrice must contain at least one article.", Assert.Single(errors).Message);
        }

        /// <summary>Values the schema stops, given to the rules directly, as a caller without the schema pass would.</summary>
        [Theory]
        [InlineData("5.2.14: SalesUnit must exist for all articles.", "SalesUnit", null)]
        [InlineData("5.2.27: ArticlePrice.Price.Factor must be greather than 0. Applies to: A2.", "Factor", "1.5")]
        [InlineData("The scale or scale unit is not the same for all articles. This is not supported by TELROZO. The scales will be ignored and instead interpreted as defined for the supplier in TELROZO.", "Scale", "1.5")]
        public void RulesReportValuesTheSchemaStops(string message, params string[] changes)
        {
            // Only the message is compared here, not the severity or the validation method.
            var errors = ConformanceValidator.ValidateConformance(new PricefileMapper().Map(Pricelists.List(new[] { Pricelists.Article("A1"), Pricelists.Article("A2", changes) })));

            Assert.Contains(errors, r => r.Message == message);
        }

        [Fact]
        public void SalesMultipleDividingThePackagingPasses()
        {
            // Against the 500-sheet packaging, 250 divides 500 and 1000 is twice 500, so both
            // pass, while 300 fails in PackagingSalesMultiplePriceFactorAndDuplicateRules.
            Assert.Empty(ValidateChanged("SalesMultiple", "250").ValidationResults);
            Assert.Empty(ValidateChanged("SalesMultiple", "1000").ValidationResults);
        }
    }
}
