/*
 * Contract for importing a deserialized price list asynchronously with progress reports and
 * cancellation, and for listing paper suppliers; supplierId is optional.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Draroza.LorveDor.Core.Importer
{
    public interface IPricefileImport
    {
        Task Import(Model.ArticlesPrices articles, IProgress<PricelistImportProgress> progress, CancellationToken cancellationToken, string supplierId = null);

        List<Model.PaperSupplier> GetPaperSuppliers();
    }
}
