/*
 * Test helpers: price lists built from one valid article, changed element by element, and a
 * TELROZO.INI in a folder of its own that points at a database of the stand-in.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace Draroza.Tests
{
    internal static class Pricelists
    {
        private const string ValidArticle =
            "<ArticlePrice><ArticleNumber>A1</ArticleNumber><ArticleDisplayname>Offset 80</ArticleDisplayname>" +
            "<ArticleDescription>Uncoated offset paper for sheet-fed print</ArticleDescription>" +
            "<ArticleGroupDescription>Offset</ArticleGroupDescription><Grade>4</Grade><Color>white</Color>" +
            "<Symmetric>true</Symmetric><Thickness>100</Thickness><Weight>80</Weight><Width>700</Width>" +
            "<Length>1000</Length><WeightPerUnit>0.056</WeightPerUnit><SalesUnit>ARK</SalesUnit>" +
            "<SalesMultiple>500</SalesMultiple><Packaging><PackagingUnit>RIM</PackagingUnit>" +
            "<SalesUnitsPerPackagingUnit>500</SalesUnitsPerPackagingUnit></Packaging>" +
            "<TransportPackagingUnit>PALL</TransportPackagingUnit><SalesUnitsPerTransportUnit>20000</SalesUnitsPerTransportUnit>" +
            "<Breakable>false</Breakable>" +
            "<Price><Amount>300</Amount><Unit>RIM</Unit><Factor>1</Factor><Scale>1</Scale><ScaleUnit>KG</ScaleUnit></Price>" +
            "<Price><Amount>2400</Amount><Unit>KG</Unit><Factor>1000</Factor><Scale>1000</Scale><ScaleUnit>KG</ScaleUnit></Price>" +
            "</ArticlePrice>";

        /// <summary>
        /// The valid article under another number, changed by pairs of element name and content;
        /// null content removes the element. Only the first element of that name changes.
        /// </summary>
        public static string Article(string number, params string[] changes)
        {
            return With(With(ValidArticle, "ArticleNumber", number), changes);
        }

        /// <summary>A price list of Perigraf (PG) with these articles, its header changed likewise.</summary>
        public static string List(string[] articles, params string[] headerChanges)
        {
            var header = "<Version>2.0</Version>\n<SupplierId>556057-6554</SupplierId>\n<SupplierName>Perigraf</SupplierName>\n" +
                         "<Created>2026-12-01</Created>\n<ValidFrom>2027-01-01</ValidFrom>\n";
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<ArticlesPrices xmlns=\"http://ixrara.nu/ap/v2\">\n" +
                   With(header, headerChanges) + string.Join("\n", articles) + "\n</ArticlesPrices>\n";
        }

        private static string With(string xml, params string[] changes)
        {
            for (var i = 0; i < changes.Length; i += 2)
            {
                var element = changes[i];
                var content = changes[i + 1];
                xml = new Regex($"<{element}>.*?</{element}>", RegexOptions.Singleline)
                    .Replace(xml, content == null ? string.Empty : $"<{element}>{content}</{element}>", 1);
            }
            return xml;
        }

        /// <summary>A new folder holding a TELROZO.INI whose COMMON section names this database.</summary>
        public static string IniFolder(string database, string iniText = null)
        {
            var folder = Path.Combine(Path.GetTempPath(), "draroza-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "TELROZO.INI"), iniText ?? $"[COMMON]\nSERVER=localhost\nDATABASE={database}\n");
            return folder;
        }
    }
}
