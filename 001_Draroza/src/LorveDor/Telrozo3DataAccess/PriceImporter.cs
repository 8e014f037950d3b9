/*
 * Imports one supplier's parsed price list into the paper tables, using a single Entity Framework
 * context per call. The supplier comes from the file's supplier number or from an explicit id. All
 * of that supplier's papers are loaded and marked inactive. Each usable article then re-activates
 * the paper with the same article number, or creates one, and links it to a per-supplier name that
 * is reused when it already exists. Prices are converted column by column with GetPricePerKg.
 * Nothing reaches the database until one save after the loop, and the stock sync procedure runs
 * only after that save succeeds.
 */
using Draroza.TelrozoCalc.DomainModel;
using static Draroza.TelrozoCalc.DomainModel.Products.Paper;
using Draroza.LorveDor.Core.Importer;
using Draroza.LorveDor.Core.Model;
using Draroza.LorveDor.Telrozo3DataAccess.PersistanceModel;
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Validation;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Draroza.LorveDor.Telrozo3DataAccess
{
    /// <summary>
    /// Keeps only the connection string between calls; every call opens and disposes its own
    /// context, so no tracked entities are shared between imports.
    /// </summary>
    public class PriceImporter : IPricefileImport
    {
        private readonly string connectionString;

        public PriceImporter(string connectionString)
        {
            this.connectionString = connectionString;
        }

        /// <summary>
        /// A supplier's papers that the file does not mention, or whose rows are skipped, end up
        /// inactive, because all of them are deactivated before the loop and only processed
        /// articles set bIsActive back to true. A cancellation or exception before SaveChangesAsync
        /// discards every change, since the context is disposed unsaved.
        /// </summary>
        public async Task Import(Draroza.LorveDor.Core.Model.ArticlesPrices articles,
            IProgress<PricelistImportProgress> progress, CancellationToken cancellationToken, string supplierId = null)
        {
            // The lookup by supplier number runs only when no supplierId is given; a non-blank
            // supplierId is looked up by id instead. So an unmapped number fails only when no id is
            // given, and int.Parse throws when the id is not numeric.
            PapperLeverantör papperLeverantör;
            if (!string.IsNullOrWhiteSpace(supplierId))
            {
                papperLeverantör = GetPapperLeverantörById(int.Parse(supplierId));
            }
            else
            {
                papperLeverantör = GetPapperLeverantörBySupplierNumber(articles);
            }

            if (papperLeverantör == null)
            {
                throw new Exception("Pappersleverantör ej känd.");
            }

            // One progress object is reused and reported again and again, so a receiver sees the
            // same instance change. ArticleIndexProcessing starts at 1, is reported with each
            // processed article and advances after that report, so skipped rows are not counted.
            var progressData = new PricelistImportProgress();
            progressData.ArticleCount = articles.ArticlePrice.Length;
            progressData.ArticleIndexProcessing = 1;
            progressData.ArticleVendor = papperLeverantör.cBenämning;
            progress.Report(progressData);
            int created = 0;
            int updated = 0;
            int totalArticleCount = 0;
            int newNamesCreated = 0;
            int oldNamesTouched = 0;
            int totalNameCount = 0;
            // These collect the article numbers of skipped rows by reason: TooFewPricesExists for
            // rows with fewer prices than the first article, NoPricesExists for rows without
            // prices, and LowValuesExists for rows with a weight below 1 or a zero width.
            List<string> TooFewPricesExists = new List<string>();
            List<string> NoPricesExists = new List<string>();
            List<string> LowValuesExists = new List<string>();
            List<Papper> list;
            int countedColumns;

            using (var context = CreateDbContext())
            {
                // The supplier's papers are loaded into memory once so that matching by article
                // number in the loop needs no queries. They are tracked, so the false bIsActive
                // set here is saved for every paper that no processed article touches.
                list = context.Papper.Where(p => p.PapperBenämning.rPapperLeverantörID == papperLeverantör.ID).ToList();
                totalArticleCount = list.Count();
                totalNameCount = context.PapperBenämning.Count();
                list.ForEach(p => p.bIsActive = false);

                // The price count of the first article with prices governs every row. Rows with
                // fewer prices are skipped, prices beyond that count are ignored, and at most 18
                // are stored. First throws when no article has prices.
                countedColumns = articles.ArticlePrice.Where(a => a.Price != null && a.Price.Length > 0).Select(a => a.Price.Length).First();

                foreach (var article in articles.ArticlePrice)
                {
                    if (article.Price == null || article.Price.Length == 0)
                    {
                        NoPricesExists.Add(article.ArticleNumber);
                        continue;
                    }

                    // The row is skipped before any paper is created or changed, so the matching
                    // paper, if any, stays inactive.
                    if (article.Weight < 1 || article.Width == 0)
                    {
                        LowValuesExists.Add(article.ArticleNumber);
                        continue;
                    }

                    if (article.Price.Length < countedColumns)
                    {
                        TooFewPricesExists.Add(article.ArticleNumber);
                        continue;
                    }

                    var articleGroupDescription = article.ArticleGroupDescription.Substring(0, Math.Min(35, article.ArticleGroupDescription.Length));

                    // The colour is appended unless the name already ends with it, compared
                    // case-insensitively, and the result is cut to 35 characters. For example,
                    // "Offset 80" with colour " white " becomes "Offset 80 white", while "Offset
                    // 80 WHITE" stays unchanged.
                    article.ArticleDisplayname = article.ArticleDisplayname.Trim();
                    if (!string.IsNullOrWhiteSpace(article.Color))
                    {
                        article.Color = article.Color.Trim();
                        if (!article.ArticleDisplayname.ToUpper().EndsWith(article.Color.ToUpper()))
                        {
                            article.ArticleDisplayname = article.ArticleDisplayname + " " + article.Color;
                        }
                    }

                    article.ArticleDisplayname =
                        article.ArticleDisplayname.Substring(0, Math.Min(35, article.ArticleDisplayname.Length));

                    // Article numbers and names are compared upper-cased and trimmed on both
                    // sides, so differences in case or surrounding spaces between the file and the
                    // database still match.
                    var articleNumber = article.ArticleNumber.ToUpper().Trim();
                    var articleDisplayname = article.ArticleDisplayname.ToUpper().Trim();
                    // SingleOrDefault throws if two existing papers of this supplier have the same
                    // article number after this normalising.
                    var papper = list.SingleOrDefault(p => p.cArtikelnr.ToUpper().Trim().Equals(articleNumber));
                    if (papper == null)
                    {
                        // Create followed by Add puts the new paper under the context's tracking.
                        // The article number is set only here, in its upper-cased form, so an
                        // existing paper keeps its stored spelling.
                        papper = context.Papper.Create();
                        context.Papper.Add(papper);
                        created++;
                        papper.cArtikelnr = articleNumber;
                    }
                    else
                    {
                        updated++;
                    }

                    // The database is searched first. The Local view then finds names added
                    // earlier in this run but not yet saved. Without this second search, two
                    // articles with the same display name would each create a name.
                    var benämning = context.PapperBenämning.Where(pb => pb.rPapperLeverantörID == papperLeverantör.ID)
                        .Where(pb => pb.cBenämning.ToUpper().Trim() == articleDisplayname).FirstOrDefault();
                    if (benämning == null)
                    {
                        benämning = context.PapperBenämning.Local
                            .Where(pb => pb.rPapperLeverantörID == papperLeverantör.ID).Where(pb => pb.cBenämning.ToUpper().Trim() == articleDisplayname).FirstOrDefault();
                    }
                    if (benämning == null)
                    {
                        // A new name keeps the display name's original casing and carries the
                        // supplier id.
                        benämning = new PapperBenämning();
                        context.PapperBenämning.Add(benämning);
                        papper.PapperBenämning = benämning;
                        papper.PapperBenämning.cBenämning = article.ArticleDisplayname;
                        papper.PapperBenämning.rPapperLeverantörID = papperLeverantör.ID;
                        newNamesCreated++;
                    }
                    else
                    {
                        papper.PapperBenämning = benämning;
                        oldNamesTouched++;
                    }

                    papper.bIsActive = true;
                    if (papperLeverantör.cBeteckning == "PG" || papperLeverantör.cBeteckning == "SD")
                    {
                        papper.rKolumnMallcBenämning = "1";
                    }
                    else
                    {
                        papper.rKolumnMallcBenämning = "ARK";
                    }

                    papper.bImporterad = true;
                    // Text fields are cut to fit: the remark to 25 characters, like the names to
                    // 35 above and the transport unit to 3 below.
                    papper.cAnmärkning = article.ArticleDescription.Length <= 25
                        ? article.ArticleDescription
                        : article.ArticleDescription.Substring(0, 25);
                    // Convert.ToInt32 rounds to the nearest integer and sends halves to the even
                    // one, so 80.5 becomes 80 and 81.5 becomes 82.
                    papper.iVikt = Convert.ToInt32(article.Weight);
                    papper.iBredd = Convert.ToInt32(article.Width);
                    papper.iHöjd = Convert.ToInt32(article.Length);
                    if (article.WeightPerUnitSpecified)
                    {
                        // The value is multiplied by 1000 before storage; for example, 0.5 is
                        // stored as 500.
                        papper.nViktPerFörsäljningsenhet = (double)article.WeightPerUnit * 1000;
                    }

                    // Any sales unit other than KG, in any casing, is stored as ARK.
                    papper.cFörsäljningsenhet = article.SalesUnit.ToUpper() == "KG" ? "KG" : "ARK";
                    papper.cFörpackningsenhet = "RIM";
                    papper.iAntalFörsPerFörpackning = 1;
                    // Only the first packaging entry counts here. It sets the sales units per
                    // packaging, and the packaging unit changes from RIM only when that entry says
                    // PKT.
                    if (article.Packaging != null && article.Packaging.Length >= 1)
                    {
                        papper.iAntalFörsPerFörpackning = Convert.ToInt32(article.Packaging.First().SalesUnitsPerPackagingUnit);
                        if (article.Packaging.First().PackagingUnit.ToUpper() == "PKT")
                            papper.cFörpackningsenhet = "PKT";
                    }

                    // The transport unit and its count are written only when the file gives a
                    // transport unit. Otherwise an existing paper keeps its old values.
                    if (!string.IsNullOrWhiteSpace(article.TransportPackagingUnit))
                    {
                        papper.cTransportenhet = article.TransportPackagingUnit.ToUpper()
                            .Substring(0, Math.Min(3, article.TransportPackagingUnit.ToUpper().Length));
                        papper.iAntalFörsPerTransport = Convert.ToInt32(article.SalesUnitsPerTransportUnit);
                    }

                    papper.iPrisenhet = 1;
                    papper.cLeverantörBeteckning = papperLeverantör.cBeteckning;
                    if (article.ThicknessSpecified)
                    {
                        papper.nTjocklek = Convert.ToInt32(article.Thickness);
                    }

                    papper.bLiksidigt = article.Symmetric;
                    papper.bBrytbar = article.Breakable;
                    if (!string.IsNullOrWhiteSpace(article.Grade))
                    {
                        // int.Parse throws on a grade that is not numeric, which ends the whole
                        // import before anything is saved.
                        papper.iGrade = int.Parse(article.Grade);
                    }

                    // Column i is written only when the first article had at least i prices.
                    // Columns beyond that count keep their previous values on existing papers.
                    if (countedColumns >= 1)
                    {
                            papper.nPrisKolumn1 = (double)GetPricePerKg(article.Price[0], article);
                    }

                    if (countedColumns >= 2)
                    {
                            papper.nPrisKolumn2 = (double)GetPricePerKg(article.Price[1], article);
                    }

                    if (countedColumns >= 3)
                    {
                            papper.nPrisKolumn3 = (double)GetPricePerKg(article.Price[2], article);
                    }

                    if (countedColumns >= 4)
                    {
                            papper.nPrisKolumn4 = (double)GetPricePerKg(article.Price[3], article);
                    }

                    if (countedColumns >= 5)
                    {
                            papper.nPrisKolumn5 = (double)GetPricePerKg(article.Price[4], article);
                    }

                    if (countedColumns >= 6)
                    {
                            papper.nPrisKolumn6 = (double)GetPricePerKg(article.Price[5], article);
                    }

                    if (countedColumns >= 7)
                    {
                        papper.nPrisKolumn7 = (double)GetPricePerKg(article.Price[6], article);
                    }

                    if (countedColumns >= 8)
                    {
                            papper.nPrisKolumn8 = (double)GetPricePerKg(article.Price[7], article);
                    }

                    if (countedColumns >= 9)
                    {
                            papper.nPrisKolumn9 = (double)GetPricePerKg(article.Price[8], article);
                    }

                    if (countedColumns >= 10)
                    {
                        papper.nPrisKolumn10 = (double)GetPricePerKg(article.Price[9], article);
                    }

                    if (countedColumns >= 11)
                    {
                            papper.nPrisKolumn11 = (double)GetPricePerKg(article.Price[10], article);
                    }

                    if (countedColumns >= 12)
                    {
                            papper.nPrisKolumn12 = (double)GetPricePerKg(article.Price[11], article);
                    }

                    if (countedColumns >= 13)
                    {
                       papper.nPrisKolumn13 = (double) GetPricePerKg(article.Price[12], article);
                    }

                    if (countedColumns >= 14)
                    {
                        papper.nPrisKolumn14 = (double)GetPricePerKg(article.Price[13], article);
                    }

                    if (countedColumns >= 15)
                    {
                        papper.nPrisKolumn15 = (double)GetPricePerKg(article.Price[14], article);
                    }

                    if (countedColumns >= 16)
                    {
                       papper.nPrisKolumn16 = (double) GetPricePerKg(article.Price[15], article);
                    }

                    if (countedColumns >= 17)
                    {
                        papper.nPrisKolumn17 = (double)GetPricePerKg(article.Price[16], article);
                    }

                    if (countedColumns >= 18)
                    {
                        papper.nPrisKolumn18 = (double)GetPricePerKg(article.Price[17], article);
                    }

                    // Checked after each article has been fully applied; throwing here leaves the
                    // whole run unsaved.
                    if (cancellationToken.IsCancellationRequested)
                    {
                        cancellationToken.ThrowIfCancellationRequested();
                    }

                    // The name and number shown are those of the article just processed, after
                    // normalising and truncation.
                    progressData.ArticleName = benämning.cBenämning;
                    progressData.ArticleNo = papper.cArtikelnr;
                    progressData.Message = string.Format("Läser in artikel {0} av {1}....", progressData.ArticleIndexProcessing, progressData.ArticleCount);
                    progress.Report(progressData);
                    progressData.ArticleIndexProcessing++;
                }

                totalArticleCount -= (created + updated);
                totalNameCount -= (newNamesCreated + oldNamesTouched);

                try
                {
                    // The article fields are cleared so that the display shows only the save
                    // message.
                    progressData.ArticleName = String.Empty;
                    progressData.ArticleNo = String.Empty;
                    progressData.Message = "Sparar till databasen...";
                    progress.Report(progressData);
                    // One call writes all inserts, updates and deactivations from the loop. Entity
                    // Framework wraps it in one transaction, so a failure leaves the database as
                    // it was.
                    await context.SaveChangesAsync(cancellationToken);
                }
                catch (DbEntityValidationException e)
                {
                    foreach (var eve in e.EntityValidationErrors)
                    {
                        foreach (var ve in eve.ValidationErrors)
                        {
                            var s = string.Format("Property {0} has a validation error: {1}", ve.PropertyName, ve.ErrorMessage);
                        }
                    }
                    throw;
                }

                if (cancellationToken.IsCancellationRequested)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                }

                progressData.ArticleName = String.Empty;
                progressData.ArticleNo = String.Empty;
                progressData.Message = "Synkroniserar papperslager. Detta kan ta några minuter...";
                progress.Report(progressData);
                ((IObjectContextAdapter)context).ObjectContext.CommandTimeout = 300;
                // Runs only after a successful save, so the procedure sees the new prices and
                // active flags.
                await context.Database.ExecuteSqlCommandAsync("EXEC WH_SP_SYNC_ALL_PAPER2ARTICLE", cancellationToken);

                progressData.Message = "Import klar!";
                progress.Report(progressData);
            }
        }

    /// <summary>
    /// The projection runs in the query, so only ID, name and designation are read, and ToList
    /// materialises them before the context is disposed.
    /// </summary>
    public List<PaperSupplier> GetPaperSuppliers()
        {
            using (var dbContext = new Telrozo3DbContext(connectionString))
            {
                return dbContext.PapperLeverantör
                    .Select(p => new PaperSupplier()
                    {
                        Id = p.ID,
                        Name = p.cBenämning,
                        Prefix = p.cBeteckning
                    })
                .ToList();
            }
        }

        /// <summary>
        /// Works out how many sales units one price covers and divides the price by their weight in
        /// kilograms, rounded to 4 decimals. A price quoted per transport unit or per packaging
        /// unit becomes a count of sales units, and price.Unit is rewritten in place to the sales
        /// unit. For example, a price of 300 per RIM, with 500 sales units per RIM, a factor of "1"
        /// and KG as the sales unit, gives 300 / 500 = 0.6.
        /// </summary>
        public static decimal GetPricePerKg(PriceType price, ArticlePriceType article)
        {
            var priceFactor = 1;

            // A price per transport unit covers SalesUnitsPerTransportUnit sales units.
            if (!string.IsNullOrWhiteSpace(article.TransportPackagingUnit) && price.Unit.Equals(article.TransportPackagingUnit, StringComparison.OrdinalIgnoreCase))
            {
                priceFactor = Convert.ToInt32(article.SalesUnitsPerTransportUnit);
                price.Unit = article.SalesUnit;
            }

            if (article.Packaging != null)
            {
                // SingleOrDefault throws if two packaging entries have the same unit, and
                // PackagingUnit must not be null for the comparison.
                var package = article.Packaging.SingleOrDefault(p => p.PackagingUnit.Equals(price.Unit, StringComparison.OrdinalIgnoreCase));
                if (package != null)
                {
                    priceFactor = Convert.ToInt32(package.SalesUnitsPerPackagingUnit);
                    price.Unit = article.SalesUnit;
                }
            }

            // Factor arrives as a string and multiplies the count; int.Parse throws if it is blank
            // or not an integer.
            priceFactor *= int.Parse(price.Factor);

            // A price already per kilogram only needs dividing by the count; for example, 2400
            // with a count of 1000 gives 2.4.
            if (price.Unit.Equals("KG", StringComparison.OrdinalIgnoreCase))
                return Math.Round(price.Amount / priceFactor, 4);

            // Weight is rounded with halves away from zero, so 80.5 becomes 81, unlike the
            // rounding used for iVikt.
            var weight = (int)Math.Round(article.Weight, 0, MidpointRounding.AwayFromZero);
            // A unit other than ARK, M2 or M falls back to countable sheets.
            var unit = PaperBaseUnit.CountableObjects;
            switch (price.Unit.Trim().ToUpper())
            {
                case "KG":
                    unit = PaperBaseUnit.Kg;
                    break;

                case "ARK":
                    unit = PaperBaseUnit.CountableObjects;
                    break;

                case "M2":
                    unit = PaperBaseUnit.SquareMeter;
                    break;

                case "M":
                    unit = PaperBaseUnit.Meter;
                    break;
            }

            // Width and length are truncated to whole numbers for the format; for example, 70.9
            // becomes 70.
            var width = (int)article.Width;
            var height = (int)article.Length;

            // The count, in its unit, with this format and weight, is converted to kilograms. The
            // price divided by that weight is the price per kilogram.
            var amount = new PaperQuantity(priceFactor, unit, new Format(width, height), weight);
            var inKg = amount.In(PaperBaseUnit.Kg);

            return Math.Round(price.Amount / (decimal)inKg, 4);
        }

        private Telrozo3DbContext CreateDbContext()
        {
            return new Telrozo3DbContext(this.connectionString);
        }

        /// <summary>
        /// Maps the file's supplier number to a designation and loads the supplier that has it.
        /// Dashes and surrounding spaces are removed from articles.SupplierId, which changes the
        /// caller's object too. An unmapped number returns null. A mapped designation that is
        /// missing from the database, or present twice, makes Single throw.
        /// </summary>
        private PapperLeverantör GetPapperLeverantörBySupplierNumber(Draroza.LorveDor.Core.Model.ArticlesPrices articles)
        {
            var papperLeverantörBeteckning = String.Empty;
            articles.SupplierId = articles.SupplierId.Replace("-", String.Empty).Trim();
            if (articles.SupplierId == "5560762022") // Stora Enso
            {
                papperLeverantörBeteckning = "SP";
            }
            if (articles.SupplierId == "5565941613") // Invergo
            {
                papperLeverantörBeteckning = "IG";
            }
            if (articles.SupplierId == "5560576554") // Perigraf
            {
                papperLeverantörBeteckning = "PG";
            }
            if (articles.SupplierId == "5565384582") // Torshälls Bruk
            {
                papperLeverantörBeteckning = "TB";
            }
           if (articles.SupplierId == "953238039") // Benkelman
            {
                papperLeverantörBeteckning = "BA";
            }
            if (articles.SupplierId == "5562548361") // Scandinavian Care
            {
                papperLeverantörBeteckning = "SD";
            }
            if (String.IsNullOrEmpty(papperLeverantörBeteckning))
            {
                return null;
            }

            using (var dbContext = CreateDbContext())
            {
                return dbContext.PapperLeverantör.Single(p => p.cBeteckning.Equals(papperLeverantörBeteckning));
            }
        }

        /// <summary>
        /// Returns null when no supplier has the id, which Import reports as an unknown supplier.
        /// </summary>
        private PapperLeverantör GetPapperLeverantörById(int id)
        {
            using (var dbContext = CreateDbContext())
            {
                return dbContext.PapperLeverantör.SingleOrDefault(p => p.ID == id);
            }
        }
    }
}
