/*
 * Runs a fixed set of conformance rules over one parsed price list and collects every finding as a
 * ValidationResult in a single list that the caller receives. ValidateConformance passes that list
 * to each rule in turn: first the rules on the header and on all articles, then the checks that
 * compare articles with each other, then the checks that run once per article. Rules only append
 * results and never stop the run, so one article can show up under several rules. WriteError and
 * IsCorporateIdentityNumber are shared helpers. WriteError turns a set of failing articles into
 * one error that lists their numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Schema;
using Draroza.LorveDor.Core.Model;

namespace Draroza.LorveDor.Core.Validator
{
    public static class ConformanceValidator
    {
        public static List<ValidationResult> ValidateConformance(ArticlesPrices articles)
        {
            // Results are added in call order, so the returned list is grouped by rule: header
            // rules first, then the cross-article checks, then the per-article findings.
            var errors = new List<ValidationResult>();

            Rule521Version(errors, articles);
            Rule522SupplierId(errors, articles);
            Rule523SupplierName(errors, articles);
            Rule524ClientId(errors, articles);
            Rule525ArticlePrice(errors, articles);
            // The rules below read the articles, so a list without any stops at 5.2.5.
            if (articles.ArticlePrice == null)
            {
                return errors;
            }
            Rule526ArticleNumber(errors, articles);
            Rule527ArticleDisplayName(errors, articles);
            Rule528Grade(errors, articles);
            Rule529Thickness(errors, articles);
            Rule5210Weight(errors, articles);
            Rule5211Width(errors, articles);
            Rule5212Length(errors, articles);
            Rule5213WeightPerUnit(errors, articles);
            Rule5214SalesUnit(errors, articles.ArticlePrice);
            Rule5220Packaging(errors, articles);
            Rule5227PriceFactor(errors, articles);

            HasPrices(errors, articles.ArticlePrice);
            HasCommonScale(errors, articles.ArticlePrice);
            UniqueArticleNumbers(errors, articles.ArticlePrice);
            HasPackage1ButNotBreakable(errors, articles.ArticlePrice);
            
            Scales(errors, articles.ArticlePrice);
            // These two checks look at one article at a time, so they add one or more results per
            // failing article rather than one summary result.
            foreach (ArticlePriceType articlePriceType in articles.ArticlePrice)
            {
                HasKnownUnits(errors, articlePriceType);
                Rule5216SalesMultiple(errors, articlePriceType);
            }

            return errors;
        }

        /// <summary>
        /// Runs only when every article has Price elements. If all articles have the same number of
        /// price columns, column i is compared across all articles, and one warning is added if any
        /// column differs in Scale or ScaleUnit. If the column counts differ, the articles that do
        /// not use the most common count are reported as errors.
        /// </summary>
        private static void HasCommonScale(List<ValidationResult> errors, ArticlePriceType[] articles)
        {
            if (articles.All(a => a.Price is not null))
            {
                if (articles.Select(a => a.Price!.Length).Distinct().Count() == 1)
                {
                    var priceColumns = articles.Select(a => a.Price!.Length).First();
                    var sameScale = true;
                    var sameScaleUnit = true;

                    for (var i = 0; i < priceColumns; i++)
                    {
                        // Column index i refers to the same price position in every article, so
                        // this only makes sense because all Price arrays were just shown to have
                        // the same length.
                        if (articles.Select(a => a.Price![i].Scale).Distinct().Count() >= 2)
                        {
                            sameScale = false;
                        }

                        if (articles.Select(a => a.Price![i].ScaleUnit).Distinct().Count() >= 2)
                        {
                            sameScaleUnit = false;
                        }
                    }

                    var mostFrequent = string.Empty;

                    foreach (var g in articles.GroupBy(a => a.ScaleString).OrderByDescending(g => g.Count()))
                    {
                        mostFrequent = mostFrequent + g.Count() + ": " + g.Key + Environment.NewLine;
                    }

                    if (!sameScale || !sameScaleUnit)
                    {
                        errors.Add(new ValidationResult
                        {
                            Message = "The scale or scale unit is not the same for all articles. This is not supported by TELROZO. The scales will be ignored and instead interpreted as defined for the supplier in TELROZO.",
                            Severity = XmlSeverityType.Warning
                        });
                    }
                }
                else
                {
                    var columnCounts = articles.Select(a => a.Price!.Length);
                    // Groups the column counts and picks the largest group. GroupBy keeps
                    // first-seen order and OrderByDescending is stable, so on a tie the count seen
                    // first wins. For example, counts 3, 3, 4 give 3, and the article with 4
                    // columns is listed.
                    var mostFrequent = columnCounts
                        .GroupBy(q => q)
                        .OrderByDescending(gp => gp.Count())
                        .Take(1)
                        .Select(g => g.Key)
                        .SingleOrDefault();

                    // A winning count of 0 is the int default, so in that case the generic error
                    // without a count is added instead.
                    if (mostFrequent != default)
                    {
                        var invalidListArticles = articles.Where(a => a.Price!.Length != mostFrequent);
                        WriteError(errors, invalidListArticles, $"There are different number of columns per article defined. This is currently not supported by TELROZO. Most frequently the file uses {mostFrequent} columns. Articles with other column counts are listed below.");

                    }
                    else
                    {
                        errors.Add(new ValidationResult
                        {
                            Message = "There are different number of columns per article defined. This is currently not supported by TELROZO.",
                            Severity = XmlSeverityType.Error
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Builds this article's set of known units in upper case: KG always, then the sales unit,
        /// every packaging unit and the transport packaging unit. Each Price.Unit and
        /// Price.ScaleUnit must be in that set. Because the comparison is in upper case, "ark" and
        /// "ARK" count as the same unit.
        /// </summary>
        private static void HasKnownUnits(List<ValidationResult> errors, ArticlePriceType article)
        {
            var units = new List<string>();
            var duplicatedUnits = false;
            units.Add("KG");

            // A missing sales unit, which 5.2.14 reports, adds no unit.
            if (article.SalesUnit is not null && !units.Contains(article.SalesUnit.ToUpper()))
            {
                units.Add(article.SalesUnit.ToUpper());
            }

            if (article.Packaging is not null)
            {
                foreach (var pt in article.Packaging)
                {
                    if (!units.Contains(pt.PackagingUnit.ToUpper()))
                    {
                        units.Add(pt.PackagingUnit.ToUpper());
                    }

                    // A packaging unit with the same name as the sales unit must convert 1:1. For
                    // example, SalesUnit "ARK" with packaging "ark" at 500 sales units per package
                    // sets the flag, because one name would then stand for two amounts.
                    if (pt.PackagingUnit.ToUpper() == article.SalesUnit?.ToUpper() && pt.SalesUnitsPerPackagingUnit != 1M)
                    {
                        duplicatedUnits = true;
                    }

                    // Likewise, a packaging entry named like the transport unit must carry the
                    // same SalesUnitsPerTransportUnit, or the name would map to two different
                    // amounts.
                    if (article.TransportPackagingUnit is not null && pt.PackagingUnit.ToUpper() == article.TransportPackagingUnit.ToUpper() && pt.SalesUnitsPerPackagingUnit != article.SalesUnitsPerTransportUnit)
                    {
                        duplicatedUnits = true;
                    }
                }
            }

            if (!string.IsNullOrEmpty(article.TransportPackagingUnit))
            {
                if (!units.Contains(article.TransportPackagingUnit.ToUpper()))
                {
                    units.Add(article.TransportPackagingUnit.ToUpper());
                }

                if (article.TransportPackagingUnit.ToUpper() == article.SalesUnit?.ToUpper() && article.SalesUnitsPerTransportUnit != 1M)
                {
                    duplicatedUnits = true;
                }
            }

            // At most one duplicated-units error is added per article, however many conflicts were
            // found.
            if (duplicatedUnits)
            {
                errors.Add(new ValidationResult
                {
                    Message = $"The article {article.ArticleNumber} has duplicated units defined.",
                    Severity = XmlSeverityType.Error
                });
            }

            // Prices and scales unit
            if (article.Price is not null)
            {
                foreach (var p in article.Price)
                {
                    if (!units.Contains(p.Unit.ToUpper()))
                    {
                        errors.Add(new ValidationResult
                        {
                            Message = $"The article {article.ArticleNumber} has a Price.Unit reference to a unknown unit.",
                            Severity = XmlSeverityType.Error
                        });
                    }

                    if (!units.Contains(p.ScaleUnit.ToUpper()))
                    {
                        errors.Add(new ValidationResult
                        {
                            Message = $"The article {article.ArticleNumber} has a Price.ScaleUnit reference to a unknown unit.",
                            Severity = XmlSeverityType.Error
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Only the first packaging entry is examined. An article whose first package holds exactly
        /// one sales unit but that is not breakable gets a warning.
        /// </summary>
        private static void HasPackage1ButNotBreakable(List<ValidationResult> errors, ArticlePriceType[] articles)
        {
            var pcsNotBreakable = articles.Where(a =>
                a.Packaging is not null &&
                a.Packaging.Any() &&
                a.Packaging[0].SalesUnitsPerPackagingUnit == 1M &&
                !a.Breakable).ToList();

            foreach (var a in pcsNotBreakable)
            {
                errors.Add(new ValidationResult
                {
                    Severity = XmlSeverityType.Warning,
                    Message = $"Article {a.ArticleNumber} is not breakable even though SalesUnitsPerPackagingUnit=1."
                });
            }
        }

        /// <summary>
        /// Only a null Price array is reported here. An empty array is not.
        /// </summary>
        private static void HasPrices(List<ValidationResult> errors, ArticlePriceType[] articles)
        {
            foreach (var a in articles.Where(a => a.Price == null))
            {
                errors.Add(new ValidationResult {Message = "Article " + a.ArticleNumber + " does not have any Price elements."});
            }
        }

        private static void Rule5210Weight(List<ValidationResult> errors, ArticlesPrices articles)
        {
            // An article fails when its WeightSpecified flag is false, which treats the weight as
            // absent, or when the weight is 0 or negative.
            var articlesWithInvalidWeight = articles.ArticlePrice.Where(a => !a.WeightSpecified || a.Weight <= 0M);
            WriteError(errors, articlesWithInvalidWeight, "5.2.10: Weight must exist for all articles and be a value greater than 0.");
        }

        private static void Rule5211Width(List<ValidationResult> errors, ArticlesPrices articles)
        {
            // The accepted range is 1 to 10000, both ends included. For example, 10000 passes and
            // 0.5 is reported.
            var articlesWithInvalidWidth = articles.ArticlePrice.Where(a => !a.WidthSpecified || a.Width < 1M || a.Width > 10000);
            WriteError(errors, articlesWithInvalidWidth, "5.2.11: Width must exist for all articles and be a value between 1-10000 (inclusive).");
        }

        private static void Rule5212Length(List<ValidationResult> errors, ArticlesPrices articles)
        {
            // Length is optional, so only articles whose LengthSpecified flag is set are checked.
            // Any value below 1, such as 0.5, is reported.
            var articlesWithInvalidLength = articles.ArticlePrice.Where(a => a.LengthSpecified && a.Length < 1);
            WriteError(errors, articlesWithInvalidLength, "5.2.12: Length, if exists, must be a value greater than 0.");
        }

        private static void Rule5213WeightPerUnit(List<ValidationResult> errors, ArticlesPrices articles)
        {
            // 5.2.13 1
            var articlesWithWeightPerUnit = articles.ArticlePrice
                .Where(a => a.WeightPerUnitSpecified);

            // A single error covers the whole file: it is added once if any article with
            // WeightPerUnit is outside 0.001 to 100.
            if (!articlesWithWeightPerUnit.All(a => a.WeightPerUnit >= 0.001M && a.WeightPerUnit <= 100))
            {
                errors.Add(ValidationResult.CreateConformValidation("5.2.13: WeightPerUnit, if exists, must be a value between 0.001 and 100 (inclusive).", XmlSeverityType.Error));
            }

            var implausibleArticleNumbers = new List<string>();
            // This second check is a plausibility test. It applies only to ARK articles with a
            // positive width, length and weight, and whose length and weight flags are set. All
            // other articles are skipped by the continue.
            foreach (var a in articles.ArticlePrice.Where(a => a.WeightPerUnitSpecified))
            {
                // Width [mm] * Length [mm] m2 * Weight [grams] = gram
                // Convert gram to Kg
                if (
                    !a.LengthSpecified ||
                    !a.WeightSpecified ||
                    a.Width <= 0 ||
                    a.Length <= 0 ||
                    a.Weight <= 0 ||
                    a.SalesUnit?.Trim().ToUpper() != "ARK"
                   )
                {
                    continue;
                }

                // Worked example: width 700 and length 1000 give 700000 / 1000 / 1000 = 0.7. Times
                // weight 80 this gives 56, and / 1000 gives 0.056. A WeightPerUnit differing from
                // 0.056 by more than 0.001 adds the article number to the warning.
                if (Math.Abs((a.Width * a.Length) / 1000 / 1000 * a.Weight / 1000 - a.WeightPerUnit) > 0.001M)
                {
                    implausibleArticleNumbers.Add(a.ArticleNumber);
                }
            }

            if (implausibleArticleNumbers.Count > 0)
            {
                var articleNumbers = string.Join(", ", implausibleArticleNumbers);
                var message = "5.2.13: WeightPerUnit should correspond (within 1 gram) to Width * Length * Weight converted to Kg." +
                              "Applies to: " + articleNumbers;
                errors.Add(ValidationResult.CreateConformValidation(message, XmlSeverityType.Warning));
            }
        }

        /// <summary>
        /// Reports only the first failing stage. A missing sales unit anywhere, or a non-KG unit on
        /// any article with Length 0, adds one error and returns before later stages run.
        /// </summary>
        private static void Rule5214SalesUnit(List<ValidationResult> errors, ArticlePriceType[] articles)
        {
            if (articles.Any(a => string.IsNullOrWhiteSpace(a.SalesUnit)))
            {
                errors.Add(ValidationResult.CreateConformValidation("5.2.14: SalesUnit must exist for all articles.", XmlSeverityType.Error));
                return;
            }

            var invalidArticles = articles.Where(a => a.SalesUnit.ToUpper() != "KG" && a.Length == 0M).Select(a => a.ArticleNumber);
            if (invalidArticles.Count() > 0)
            {
                var articleNumbers = string.Join(", ", invalidArticles);
                errors.Add(ValidationResult.CreateConformValidation("5.2.14: SalesUnit must be KG for all web papers (having Length=0). Applies to: " + articleNumbers, XmlSeverityType.Error));
                return;
            }

            var salesUnits = new List<string>();
            foreach (var a in articles)
            {
                // Collects distinct sales units case-sensitively, so "Pkt" and "PKT" are kept as
                // separate entries and each gets its own warning.
                if (!salesUnits.Contains(a.SalesUnit) && !string.IsNullOrWhiteSpace(a.SalesUnit))
                {
                    salesUnits.Add(a.SalesUnit);
                }
            }

            // ARK, KG and M2 are accepted in any case. Every other distinct unit gets a warning
            // that it will be read as ARK.
            foreach (var invalidUnit in salesUnits.Where(s => s.ToUpper() != "ARK" && s.ToUpper() != "KG" && s.ToUpper() != "M2").ToList())
            {
                errors.Add(new ValidationResult
                {
                    Message = $"5.2.14: SalesUnit {invalidUnit} will be interpreted as ARK.",
                    Severity = XmlSeverityType.Warning
                });
            }
        }

        /// <summary>
        /// SalesMultiple is held as a string and must parse as an int of 1 or greater; if it does
        /// not, one error is added and nothing else is checked. Breakable articles must have a
        /// multiple of exactly 1. Otherwise, each packaging size must be evenly divisible by the
        /// multiple, or the multiple by the packaging size.
        /// </summary>
        private static void Rule5216SalesMultiple(List<ValidationResult> errors, ArticlePriceType article)
        {
            if (!int.TryParse(article.SalesMultiple, out var salesMultiple) || salesMultiple < 1)
            {
                errors.Add(new ValidationResult
                {
                    Message = $"5.2.16: The article {article.ArticleNumber} is missing a SalesMultiple or is not a value of 1 or greater.",
                    Severity = XmlSeverityType.Error
                });
                return;
            }

            if (article.Breakable)
            {
                if (salesMultiple != 1)
                {
                    errors.Add(new ValidationResult
                    {
                        Message = $"5.2.16: The article {article.ArticleNumber} is breakable but SalesMultiple does not equals 1.",
                        Severity = XmlSeverityType.Error
                    });
                }
            }
            else if (article.Packaging is not null && article.Packaging.Length != 0)
            {
                // The larger value modulo the smaller must be 0, and packaging sizes of zero are
                // filtered out first so the modulo never divides by zero. For example, multiple
                // 250 with packaging 500 gives 500 % 250 = 0 and passes, while packaging 400 gives
                // 400 % 250 = 150 and is reported.
                foreach (var p in article.Packaging.Where(p => p.SalesUnitsPerPackagingUnit != 0 && Math.Max(salesMultiple, p.SalesUnitsPerPackagingUnit) % Math.Min(salesMultiple, p.SalesUnitsPerPackagingUnit) != 0).ToList())
                {
                    errors.Add(new ValidationResult
                    {
                        Message = $"5.2.16: The article {article.ArticleNumber} has a SalesUnitsPerPackagingUnit of {p.SalesUnitsPerPackagingUnit} which is not a multiple of {salesMultiple} (SalesMultiple).",
                        Severity = XmlSeverityType.Error
                    });
                }
            }
        }

        private static void Rule521Version(List<ValidationResult> errors, ArticlesPrices articles)
        {
            // This is a prefix test, so "2.0", "2.01" and "2.0.3" all pass.
            if (!articles.Version.StartsWith("2.0"))
            {
                errors.Add(ValidationResult.CreateConformValidation("5.2.1: Version must start with 2.0", XmlSeverityType.Warning));
            }
        }

        private static void Rule5220Packaging(List<ValidationResult> errors, ArticlesPrices articles)
        {
            // Articles with a null or empty Packaging array are collected for an error. Articles
            // with two or more entries are collected for a warning. An article with exactly one
            // entry lands in neither list.
            var noPackaging = articles.ArticlePrice.Where(a => a.Packaging is null || a.Packaging.Length < 1).ToList();
            var morePackaging = articles.ArticlePrice.Where(a => a is not null && a.Packaging?.Length > 1).ToList();

            if (noPackaging.Any())
            {
                var articleNumbers = string.Join(", ", noPackaging.Select(a => a.ArticleNumber).ToList());
                errors.Add(ValidationResult.CreateConformValidation("5.2.19: Packaging, there must exist at least one packaging. Applies to: " + articleNumbers + ".", XmlSeverityType.Error));
            }

            if (morePackaging.Any())
            {
                var articleNumbers = string.Join(", ", morePackaging.Select(a => a.ArticleNumber).ToList());
                errors.Add(ValidationResult.CreateConformValidation("5.2.19: Packaging, there exists more than one packaging. Only the first packaging will be read. Applies to: " + articleNumbers + ".", XmlSeverityType.Warning));
            }
        }

        private static void Rule522SupplierId(List<ValidationResult> errors, ArticlesPrices articles)
        {
            if (!IsCorporateIdentityNumber(articles.SupplierId))
            {
                errors.Add(ValidationResult.CreateConformValidation("5.2.2: SupplierId must contain a corporate identity number.", XmlSeverityType.Error));
            }
        }

        private static void Rule523SupplierName(List<ValidationResult> errors, ArticlesPrices articles)
        {
            // SupplierName fails when it is blank or whitespace only, or when it has fewer than 3
            // characters.
            if (string.IsNullOrWhiteSpace(articles.SupplierName) || articles.SupplierName.Length < 3)
            {
                errors.Add(ValidationResult.CreateConformValidation("5.2.3: SupplierName must contain at least 3 characters.", XmlSeverityType.Error));
            }
        }

        private static void Rule524ClientId(List<ValidationResult> errors, ArticlesPrices articles)
        {
            // ClientId is optional, so a blank value adds nothing. A filled value that fails the
            // identity-number test adds only a warning.
            if (string.IsNullOrWhiteSpace(articles.ClientId))
            {
                return;
            }

            if (!IsCorporateIdentityNumber(articles.ClientId))
            {
                errors.Add(ValidationResult.CreateConformValidation("5.2.4: ClientId should be a corporate identity number.", XmlSeverityType.Warning));
            }
        }

        private static void Rule525ArticlePrice(List<ValidationResult> errors, ArticlesPrices articles)
        {
            if (articles.ArticlePrice == null || articles.ArticlePrice.Length < 1)
            {
                errors.Add(ValidationResult.CreateConformValidation("5.2.5: ArticlePrice must contain at least one article.", XmlSeverityType.Error));
            }
        }

        private static void Rule526ArticleNumber(List<ValidationResult> errors, ArticlesPrices articles)
        {
            // Produces at most one error for the file, without naming which articles are affected.
            if (articles.ArticlePrice.Any(a => a.ArticleNumber.Length < 1 || a.ArticleNumber.Length > 14))
            {
                errors.Add(ValidationResult.CreateConformValidation("5.2.6: ArticleNumber must be between 1 and 14 characters for all articles.", XmlSeverityType.Error));
            }
        }

        private static void Rule527ArticleDisplayName(List<ValidationResult> errors, ArticlesPrices articles)
        {
            if (articles.ArticlePrice.Any(a => a.ArticleDisplayname.Length < 1 || a.ArticleDisplayname.Length > 35))
            {
                errors.Add(ValidationResult.CreateConformValidation("5.2.7: ArticleDisplayname must be between 1 and 35 characters for all articles.", XmlSeverityType.Error));
            }
        }

        private static void Rule528Grade(List<ValidationResult> errors, ArticlesPrices articles)
        {
            // Grade is optional, so blank grades are skipped. The return after the first failure
            // means at most one error is added, no matter how many grades such as "6" or "A" fail.
            foreach (var a in articles.ArticlePrice.Where(a => !string.IsNullOrWhiteSpace(a.Grade)).ToList())
            {
                if (!int.TryParse(a.Grade, out var grade) || grade < 1 || grade > 5)
                {
                    errors.Add(ValidationResult.CreateConformValidation("5.2.8: Grade, if exists, must be a number between 1 and 5 (inclusive).", XmlSeverityType.Error));
                    return;
                }
            }
        }

        private static void Rule529Thickness(List<ValidationResult> errors, ArticlesPrices articles)
        {
            // Thickness is checked only when its Specified flag is set, and the range 10 to 10000
            // includes both ends.
            var invalidArticles = articles.ArticlePrice.Where(a => a.ThicknessSpecified && (a.Thickness < 10 || a.Thickness > 10000));
            WriteError(errors, invalidArticles, "5.2.9: Thickness, if exists, must be a value between 10 and 10000 (inclusive).");
        }

        private static void Rule5227PriceFactor(List<ValidationResult> errors, ArticlesPrices articles)
        {
            // If any article lacks Price elements, the whole rule is skipped. Those articles are
            // already reported separately by HasPrices.
            if (articles.ArticlePrice.Any(a => a.Price is null))
            {
                return;
            }

            // Factor is stored as a string. Any price with a factor that is not an integer, or is
            // below 1, puts its article in the list.
            var invalidArticles = articles.ArticlePrice.Where(a => a.Price.Any(p => !int.TryParse(p.Factor, out var factor) || factor < 1)).ToList();
            if (invalidArticles.Any())
            {
                var articleNumbers = string.Join(", ", invalidArticles.Select(a => a.ArticleNumber).ToList());
                errors.Add(ValidationResult.CreateConformValidation("5.2.27: ArticlePrice.Price.Factor must be greather than 0. Applies to: " + articleNumbers + ".", XmlSeverityType.Error));
            }
        }

        /// <summary>
        /// Does nothing if any article lacks prices or has a Scale that is not an integer. Otherwise
        /// it sorts each article's prices by their numeric Scale and builds one line of scale text
        /// per article, without adding any result.
        /// </summary>
        private static void Scales(List<ValidationResult> errors, ArticlePriceType[] articles)
        {

            if (articles.Any(a => a.Price is null || a.Price.Any(p => !int.TryParse(p.Scale, out _))))
            {
                return;
            }

            var scales = articles
                .Select(a => new ArticleScale
                {
                    ArticleNumber = a.ArticleNumber,
                    Scales = a.Price
                        .OrderBy(p => int.Parse(p.Scale))
                        .Select(p => new Scale { Level = int.Parse(p.Scale), ScaleUnit = p.ScaleUnit })
                        .ToList()
                })
                .ToList()
                .Distinct()
                .ToList();

            var scaleText = string.Empty;
            foreach (var scale in scales)
            {
                foreach (var s in scale.Scales)
                {
                    // Each "level unit" entry is padded with spaces to 15 characters. For example,
                    // "100 ARK" is 7 characters and gets 8 spaces; text of 15 or more characters
                    // gets none.
                    var padding = 15;
                    var text = s.Level + " " + s.ScaleUnit;
                    scaleText += text;
                    padding -= text.Length;

                    for (var i = 0; i < padding; i++)
                    {
                        scaleText += " ";
                    }
                }

                scaleText += Environment.NewLine;
            }
        }

        private static void UniqueArticleNumbers(List<ValidationResult> errors, ArticlePriceType[] articles)
        {
            // Upper-casing before Distinct makes the count case-insensitive. For example, "ab1"
            // and "AB1" count once, so 1 distinct number against 2 articles adds the error.
            var numberOfArticleNumbers = articles.Select(a => a.ArticleNumber.ToUpper()).Distinct().Count();
            var numberOfArticles = articles.Length;

            if (numberOfArticleNumbers != numberOfArticles)
            {
                errors.Add(new ValidationResult {Message = "There are articles with the same article number (case in-senstive).", Severity = XmlSeverityType.Error});
            }
        }

        /// <summary>
        /// Turns the matching articles into one Error result, or into nothing when there are none.
        /// The set is materialized once so it is not evaluated twice. The word switches to plural
        /// for more than one article. For example, two articles give "... Applies to articles A1,
        /// B2."
        /// </summary>
        private static void WriteError(List<ValidationResult> errors, IEnumerable<ArticlePriceType> issueArticles, string validationMessage)
        {
            var articles = issueArticles.ToList();
            if (!articles.Any())
            {
                return;
            }

            var articleNumbers = string.Join(", ", articles.Select(a => a.ArticleNumber).ToList());
            var article = " Applies to article";
            if (articles.Count > 1)
            {
                article = article + "s";
            }

            errors.Add(ValidationResult.CreateConformValidation(validationMessage + article + " " + articleNumbers + ".", XmlSeverityType.Error));
        }

        /// <summary>
        /// Ignores every non-digit character, then accepts exactly two shapes: 9 digits starting
        /// with 9, or 10 digits starting with 5. For example, "556123-4567" becomes "5561234567"
        /// and passes. A blank or null input returns false.
        /// </summary>
        private static bool IsCorporateIdentityNumber(string? number)
        {
            if (string.IsNullOrWhiteSpace(number))
            {
                return false;
            }

            var onlyDigits = new string(number.Where(char.IsDigit).ToArray());

            if (onlyDigits.StartsWith("9") && onlyDigits.Length == 9)
            {
                return true;
            }

            if (onlyDigits.StartsWith("5") && onlyDigits.Length == 10)
            {
                return true;
            }

            return false;
        }
    }

}
