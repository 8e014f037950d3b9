/*
 * Importing price lists and listing suppliers through the application services, each test on a
 * database of its own in the stand-in, named by the TELROZO.INI the test writes.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Draroza.LorveDor.ApplicationService;
using Draroza.LorveDor.Core.Importer;
using Draroza.LorveDor.Core.Mapper;
using Draroza.LorveDor.Telrozo3DataAccess;
using Draroza.LorveDor.Telrozo3DataAccess.PersistanceModel;
using Draroza.TelrozoIniParser;
using Xunit;
using static System.FormattableString;

namespace Draroza.Tests
{
    /// <summary>
    /// The test class is its own progress sink. It records every report and can cancel the import
    /// from inside Report.
    /// </summary>
    public class PriceImportTests : IProgress<PricelistImportProgress>
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets a new GUID and a new
        /// database name, with no rows left by another test.
        /// </summary>
        private readonly string folder = Pricelists.IniFolder(Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Holds one entry per report as "Message|ArticleNo|ArticleName"; null parts print as
        /// empty.
        /// </summary>
        private readonly List<string> reports = new List<string>();
        private readonly CancellationTokenSource cancellation = new CancellationTokenSource();
        /// <summary>
        /// Only CancelledImportSavesNothing sets this flag.
        /// </summary>
        private bool cancelOnFirstArticle;

        private static readonly string Offset = Pricelists.Article("pg-1001");
        /// <summary>
        /// A null value drops the field, as the empty transport, thickness and grade columns of
        /// PG-1002 in ImportWritesThePapersOfTheFilesSupplier show. Silk is priced per PKT, a
        /// packaging it defines itself.
        /// </summary>
        private static readonly string Silk = Pricelists.Article("pg-1002", "ArticleDisplayname", "Silk 150 coated paper for digital",
            "SalesUnit", "KG", "PackagingUnit", "PKT", "Unit", "PKT", "TransportPackagingUnit", null, "SalesUnitsPerTransportUnit", null,
            "Thickness", null, "Grade", null, "Symmetric", "false", "Breakable", "true", "SalesMultiple", "1");

        void IProgress<PricelistImportProgress>.Report(PricelistImportProgress value)
        {
            reports.Add($"{value.Message}|{value.ArticleNo}|{value.ArticleName}");
            // The reports that carry no article number, such as the first one, do not cancel.
            // Cancelling therefore happens on the first article report.
            if (cancelOnFirstArticle && value.ArticleNo != null)
            {
                cancellation.Cancel();
            }
        }

        private Task Import(string pricelist, string supplierId = null)
        {
            // false makes the service take the pricelist as XML text rather than as a path. The
            // folder argument points the service at this test's TELROZO.INI.
            return new PricelistImportService(pricelist, false, folder, supplierId).ImportArticle(this, cancellation.Token);
        }

        private List<Papper> Papers()
        {
            // The context opens the same connection string that the import used, so it sees what
            // the import saved.
            using (var context = new Telrozo3DbContext(IniParser.ParseTelrozoConnectionString(folder).ToString()))
            {
                // Include loads each paper's name row, which Row reads after the context is
                // disposed. The ordering by article number fixes the row order that the assertions
                // compare.
                return context.Papper.Include(p => p.PapperBenämning).OrderBy(p => p.cArtikelnr).ToList();
            }
        }

        private static string Row(Papper p)
        {
            // Invariant keeps decimals printed with '.' whatever the current culture. A null value
            // prints as empty.
            return Invariant($"{p.cArtikelnr}|{p.PapperBenämning.cBenämning}|{p.PapperBenämning.rPapperLeverantörID}|{p.cLeverantörBeteckning}|{p.rKolumnMallcBenämning}|{p.cAnmärkning}|") +
                   Invariant($"{p.iVikt}|{p.iBredd}|{p.iHöjd}|{p.nViktPerFörsäljningsenhet}|{p.cFörsäljningsenhet}|{p.cFörpackningsenhet}|{p.iAntalFörsPerFörpackning}|") +
                   Invariant($"{p.cTransportenhet}|{p.iAntalFörsPerTransport}|{p.nTjocklek}|{p.iGrade}|{p.bLiksidigt}|{p.bBrytbar}|{p.bIsActive}|{p.bImporterad}|") +
                   Invariant($"{p.nPrisKolumn1}|{p.nPrisKolumn2}|{p.nPrisKolumn3}");
        }

        [Fact]
        public void SuppliersAreListedByBothServices()
        {
            // The six suppliers are the rows seeded into PapperLeverantör.
            var expected = new[] { "1 Stora Enso (SP)", "2 Invergo (IG)", "3 Perigraf (PG)", "4 Torshälls Bruk (TB)", "5 Benkelman (BA)", "6 Scandinavian Care (SD)" };

            var suppliers = new PaperSupplierService(folder).GetPaperSuppliers().OrderBy(s => s.Id).ToList();
            // An empty pricelist is enough here, because GetSuppliers does not read the list.
            var fromImportService = new PricelistImportService("", false, folder).GetSuppliers().OrderBy(s => s.Id);

            Assert.Equal(expected, suppliers.Select(s => $"{s.Id} {s.FullName}"));
            Assert.Equal(expected, fromImportService.Select(s => $"{s.Id} {s.Name} ({s.Prefix})"));
        }

        [Fact]
        public async Task ImportWritesThePapersOfTheFilesSupplier()
        {
            await Import(Pricelists.List(new[] { Offset, Silk }));

            // The first report is empty, and the counts run "1 av 2" and "2 av 2". The article
            // numbers arrive upper-cased, and the PG-1002 name stops at 35 characters.
            Assert.Equal(new[]
            {
                "||",
                "Läser in artikel 1 av 2....|PG-1001|Offset 80 white",
                "Läser in artikel 2 av 2....|PG-1002|Silk 150 coated paper for digital w",
                "Sparar till databasen...||",
                "Synkroniserar papperslager. Detta kan ta några minuter...||",
                "Import klar!||"
            }, reports);
            // No supplier id is passed, so both papers take supplier 3 and prefix PG from the
            // file's header. In PG-1001, 10.7143 is the RIM price per kg, as in
            // GetPricePerKgTurnsEachPriceUnitIntoKilograms.
            Assert.Equal(new[]
            {
                "PG-1001|Offset 80 white|3|PG|1|Uncoated offset paper for|80|700|1000|56|ARK|RIM|500|PAL|20000|100|4|True|False|True|True|10.7143|2.4|",
                "PG-1002|Silk 150 coated paper for digital w|3|PG|1|Uncoated offset paper for|80|700|1000|56|KG|PKT|500|||||False|True|True|True|0.6|2.4|"
            }, Papers().Select(Row));
        }

        [Fact]
        public async Task SecondImportDeactivatesUpdatesAndReusesNames()
        {
            await Import(Pricelists.List(new[] { Offset, Pricelists.Article("pg-1002", "ArticleDisplayname", "Silk 150") }));
            // PG-1002 is missing from the second list. It stays as a row with bIsActive false, so
            // the import deactivates rather than deletes. The new WeightPerUnit matches the new
            // weight: 0.7 m² × 90 g = 63 g = 0.063 kg.
            await Import(Pricelists.List(new[]
            {
                Pricelists.Article("pg-1001", "Weight", "90", "WeightPerUnit", "0.063"),
                Pricelists.Article("pg-1003", "ArticleDisplayname", "SILK 150 WHITE")
            }));

            var papers = Papers();
            Assert.Equal(new[] { "PG-1001 True 90", "PG-1002 False 80", "PG-1003 True 80" }, papers.Select(p => $"{p.cArtikelnr} {p.bIsActive} {p.iVikt}"));
            // PG-1003 reuses PG-1002's name row, so three papers share only two name rows.
            Assert.Equal(papers[1].rPapperBenämningID, papers[2].rPapperBenämningID);
            Assert.Equal(2, papers.Select(p => p.rPapperBenämningID).Distinct().Count());
        }

        [Fact]
        public async Task ExplicitSupplierIdTakesAnUnmappedFile()
        {
            var unmapped = Pricelists.List(new[] { Offset }, "SupplierId", "556000-0000");

            // The header's SupplierId maps to no known supplier, so the import throws before
            // anything is saved.
            var exception = await Assert.ThrowsAsync<Exception>(() => Import(unmapped));
            Assert.Equal("Pappersleverantör ej känd.", exception.Message);
            Assert.Empty(Papers());

            // With supplier id 1 the paper takes that supplier's prefix, SP, and the column
            // template ARK.
            await Import(unmapped, "1");
            Assert.Equal(new[] { "PG-1001 1 SP ARK" }, Papers().Select(p => $"{p.cArtikelnr} {p.PapperBenämning.rPapperLeverantörID} {p.cLeverantörBeteckning} {p.rKolumnMallcBenämning}"));
        }

        [Fact]
        public async Task ListWithValidationErrorsImportsNothing()
        {
            // SupplierName "PG" breaks rule 5.2.3. Both imports return without throwing, yet
            // nothing is reported or saved, so a list with only schema warnings is held back too.
            await Import(Pricelists.List(new[] { Offset }, "SupplierName", "PG"));
            // Only schema warnings: an element of another namespace, which the schema does not know.
            await Import(Pricelists.List(new[] { Offset }).Replace("ixrara.nu/ap/v2", "example.com/other"));

            Assert.Empty(reports);
            Assert.Empty(Papers());
        }

        [Fact]
        public async Task FirstArticleWithoutPricesIsSkipped()
        {
            // Validation stops such a list, so the importer is called with the mapped list directly.
            var articles = new PricefileMapper().Map(Pricelists.List(new[] { Pricelists.Article("pg-1000", "Price", null, "Price", null), Offset }));

            // Calling PriceImporter directly skips the validation that the service runs first.
            await new PriceImporter(IniParser.ParseTelrozoConnectionString(folder).ToString()).Import(articles, this, CancellationToken.None);

            // Only PG-1001 is stored: PG-1000 is dropped rather than saved without prices.
            Assert.Equal(new[] { "PG-1001 True 10.7143" }, Papers().Select(p => Invariant($"{p.cArtikelnr} {p.bIsActive} {p.nPrisKolumn1}")));
        }

        [Fact]
        public async Task CancelledImportSavesNothing()
        {
            cancelOnFirstArticle = true;

            // ThrowsAny also accepts types derived from OperationCanceledException, such as
            // TaskCanceledException.
            await Assert.ThrowsAnyAsync<OperationCanceledException>(() => Import(Pricelists.List(new[] { Offset, Silk })));

            // No report follows the first article, so the import never reached "Sparar till
            // databasen" and nothing was written.
            Assert.Equal("Läser in artikel 1 av 2....|PG-1001|Offset 80 white", reports.Last());
            Assert.Empty(Papers());
        }
    }
}
