/*
 * Example host for the library: validates or imports a price list, lists the paper suppliers
 * and does paper maths through the same classes a host program calls. The database settings come
 * from TELROZO.INI, found by the settings lookup (the current folder, its parents, then this
 * program's folder, where the build copies the example's TELROZO.INI).
 */
using System;
using System.IO;
using System.Threading;
using Draroza.LorveDor.ApplicationService;
using Draroza.LorveDor.Core.Importer;
using Draroza.TelrozoCalc.DomainModel;
using static Draroza.TelrozoCalc.DomainModel.Products.Paper;

namespace Draroza.Example
{
    class Program
    {
        static int Main(string[] args)
        {
            var command = args.Length > 0 ? args[0] : string.Empty;
            if ((command == "validate" || command == "import") && args.Length >= 2)
            {
                var service = new PricelistImportService(Path.GetFullPath(args[1]), true, null, args.Length > 2 ? args[2] : null);
                var summary = service.CanImportArticles();
                Console.Write(summary.CreateReport());
                if (summary.HasErrors)
                {
                    return 1;
                }
                if (command == "import")
                {
                    service.ImportArticle(new ConsoleProgress(), CancellationToken.None).Wait();
                }
                return 0;
            }
            if (command == "suppliers")
            {
                foreach (var supplier in new PaperSupplierService().GetPaperSuppliers())
                {
                    Console.WriteLine("{0}\t{1}", supplier.Id, supplier.FullName);
                }
                return 0;
            }
            if (command == "paper" && args.Length == 4)
            {
                if (!Format.TryParse(args[1], out var format))
                {
                    Console.WriteLine("Unknown format: " + args[1]);
                    return 1;
                }
                var quantity = new PaperQuantity(double.Parse(args[3]), PaperBaseUnit.CountableObjects, format, int.Parse(args[2]));
                Console.WriteLine("{0}: {1}", format.FormatNameOrDimension, quantity);
                return 0;
            }
            Console.WriteLine("Draroza.Example validate <pricelist.xml> | import <pricelist.xml> [supplierId] | suppliers | paper <format> <weight> <sheets>");
            return 2;
        }

        /// <summary>
        /// Prints each report as it comes; the importer reuses one progress object, so it is read at
        /// once rather than later on another thread as Progress&lt;T&gt; would.
        /// </summary>
        private class ConsoleProgress : IProgress<PricelistImportProgress>
        {
            public void Report(PricelistImportProgress value)
            {
                Console.WriteLine("{0}\t{1}\t{2}", value.Message, value.ArticleNo, value.ArticleName);
            }
        }
    }
}
