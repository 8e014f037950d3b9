/*
 * Paper maths: Format names, parsing and fitting, PaperQuantity between its units, and the price
 * per kilogram that the import stores.
 */
using Draroza.LorveDor.Core.Model;
using Draroza.LorveDor.Telrozo3DataAccess;
using Draroza.TelrozoCalc.DomainModel;
using Xunit;
using static Draroza.TelrozoCalc.DomainModel.Products.Paper;

namespace Draroza.Tests
{
    /// <summary>
    /// The Format tests use sizes as width by height in millimetres. The weight tests use 80 g/m²
    /// paper, so a 700 × 1000 sheet weighs 0.7 m² × 80 g = 56 g.
    /// </summary>
    public class PaperMathsTests
    {
        [Fact]
        public void FormatNamesGiveSizesAndALandscapeB()
        {
            // Name lookup ignores the surrounding spaces and the letter case.
            Assert.Equal(new Format(210, 297), Format.GetFormatFromName(" a4 "));
            // A trailing B gives the landscape form, with width and height swapped.
            Assert.Equal(new Format(297, 210), Format.GetFormatFromName("A4B"));
            Assert.Null(Format.GetFormatFromName("B"));
            Assert.Equal("A4B", new Format(210, 297).Rotate().FormatName);
            // A size that matches no standard format has no name.
            Assert.Null(new Format(640, 460).FormatName);
        }

        [Fact]
        public void TryParseReadsNamesAndDimensions()
        {
            Assert.True(Format.TryParse("B2", out var named));
            Assert.Equal(new Format(500, 707), named);
            Assert.True(Format.TryParse("640 x 460", out var typed));
            Assert.Equal(new Format(640, 460), typed);
            Assert.True(Format.TryParse("720*1020", out var starred));
            Assert.Equal("720X1020", starred.FormatNameOrDimension);
            // Text after a name, a missing side or a side that is not a number all make TryParse
            // fail.
            Assert.False(Format.TryParse("A4 paper", out _));
            Assert.False(Format.TryParse("x", out _));
            Assert.False(Format.TryParse("abc x 460", out _));
        }

        [Fact]
        public void FitsInCountsAGridAndRotatesOnlyWhenAllowed()
        {
            var a4 = Format.GetFormatFromName("A4");
            // FitsInCount does not rotate here: 640 / 210 gives 3 across and 460 / 297 gives 1
            // down, so 3. Rotated it would be 2 × 2 = 4.
            Assert.Equal(3, a4.FitsInCount(new Format(640, 460)));
            // 297 mm of height does not fit into 210, so the result is -1 rather than 0, even
            // though the rotated sheet would fit exactly.
            Assert.Equal(-1, a4.FitsInCount(new Format(297, 210)));
            Assert.False(new Format(700, 500).FitsIn(new Format(500, 700), false));
            Assert.True(new Format(700, 500).FitsIn(new Format(500, 700), true));
            // Intersect keeps the smaller value of each side: min(640, 500) = 500 and min(460,
            // 707) = 460.
            Assert.Equal(new Format(500, 460), new Format(640, 460).Intersect(new Format(500, 707)));
            Assert.Equal(new Format(1020, 720), Format.Max(Format.GetStandardPrintFormats()[0], new Format(900, 640)));
        }

        [Fact]
        public void PaperQuantityConvertsBetweenKgSheetsSquareMetresAndMetres()
        {
            var sheets = new PaperQuantity(500, PaperBaseUnit.CountableObjects, new Format(210, 297), 80);
            // The expected values trace as follows. One A4 sheet is 0.21 × 0.297 = 0.06237 m². 500
            // sheets make 31.185 m², which at 80 g weighs 2494.8 g, or 2.4948 kg. The lengths add
            // up to 500 × 0.297 m = 148.5 m.
            Assert.Equal(2.4948, sheets.In(PaperBaseUnit.Kg), 4);
            Assert.Equal(31.185, sheets.In(PaperBaseUnit.SquareMeter), 4);
            Assert.Equal(148.5, sheets.In(PaperBaseUnit.Meter), 4);

            var web = new PaperQuantity(2.5, PaperBaseUnit.Meter, new Format(1000, 1), 80);
            Assert.Equal(0.2, web.In(PaperBaseUnit.Kg), 4);
            Assert.Equal(2.5, new PaperQuantity(0.2, PaperBaseUnit.Kg, new Format(1000, 1), 80).In(PaperBaseUnit.SquareMeter), 4);
        }

        /// <summary>
        /// Factor is how many price units the amount covers: 2400 per 1000 KG gives 2.4. Exact
        /// decimal equality with 10.7143, where 300 / 28 = 10.714285…, shows the result rounded to
        /// four decimals.
        /// </summary>
        [Theory]
        [InlineData("RIM", "1", 300, 10.7143)] // 500 sheets of 700x1000 at 80 g weigh 28 kg
        [InlineData("KG", "1000", 2400, 2.4)]
        [InlineData("PALL", "1", 11200, 10)] // 20000 sheets a pallet weigh 1120 kg
        [InlineData("ARK", "100", 56, 10)] // 100 sheets weigh 5.6 kg
        public void GetPricePerKgTurnsEachPriceUnitIntoKilograms(string unit, string factor, decimal amount, decimal perKg)
        {
            // ARK is the sales unit. The article defines RIM as 500 sheets and PALL as 20000
            // sheets, so GetPricePerKg can turn any of these units into sheets and then into
            // kilograms.
            var article = new ArticlePriceType
            {
                Weight = 80, Width = 700, Length = 1000, SalesUnit = "ARK", TransportPackagingUnit = "PALL", SalesUnitsPerTransportUnit = 20000,
                Packaging = new[] { new PackagingType { PackagingUnit = "RIM", SalesUnitsPerPackagingUnit = 500 } }
            };
            var price = new PriceType { Amount = amount, Unit = unit, Factor = factor };

            Assert.Equal(perKg, PriceImporter.GetPricePerKg(price, article));
        }
    }
}
