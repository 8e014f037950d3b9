/*
 * Checks and imports a supplier price list. The list is read from a file path or from the string
 * itself, checked against a schema, then mapped to article prices and checked for conformance. All
 * findings go into one summary for the caller. Importing runs the whole check again, reading the
 * source again each time. It goes on to the database import on a worker thread only when the
 * summary has no errors.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Draroza.TelrozoIniParser;
using Draroza.LorveDor.Telrozo3DataAccess;
using Draroza.LorveDor.Core.FileReader;
using Draroza.LorveDor.Core.Importer;
using Draroza.LorveDor.Core.Mapper;
using Draroza.LorveDor.Core.Model;
using Draroza.LorveDor.Core.Validator;

namespace Draroza.LorveDor.ApplicationService
{
  public interface IPricelistImportService
  {
    ValidationSummary CanImportArticles();
    System.Threading.Tasks.Task ImportArticle(IProgress<PricelistImportProgress> progress, CancellationToken ct);
  }

  public class PricelistImportService : IPricelistImportService
  {
    private readonly string supplierId;
    private readonly IPricefileImport pricelistImport;
    private readonly IPricefileReader pricefileReader;

    public PricelistImportService(string filename, bool isFile, string iniFilePath = null, string supplierId = null)
    {
      this.supplierId = supplierId;

      // When isFile is false, filename holds the price list content, not a path.
      if (isFile)
      {
        pricefileReader = new PricefileReader(filename);
      }
      else
      {
        pricefileReader = new PricefileStringReader(filename);
      }

      var telrozoConnectionInfo = IniParser.ParseTelrozoConnectionString(iniFilePath);
      pricelistImport = new PriceImporter(telrozoConnectionInfo.ToString());
    }

    public ValidationSummary CanImportArticles()
    {
      ValidationSummary validationSummary;
      ParseAndValidate(out validationSummary);

      return validationSummary;
    }

    public async Task ImportArticle(IProgress<PricelistImportProgress> progress, CancellationToken cancellationToken)
    {
      ValidationSummary validationSummary;
      var articles = ParseAndValidate(out validationSummary);
      // The call returns without importing and without reporting anything, so the returned task
      // still completes normally. That is so too when schema warnings alone kept the list from
      // being mapped.
      if (validationSummary.HasErrors || articles == null)
      {
        return;
      }

      // The token is also passed to Task.Run, so a token cancelled before the work starts cancels
      // the task without calling Import.
      await Task.Run(() => pricelistImport.Import(articles, progress, cancellationToken, supplierId), cancellationToken);
    }

    public List<PaperSupplier> GetSuppliers()
    {
      return pricelistImport.GetPaperSuppliers();
    }

    private ArticlesPrices ParseAndValidate(out ValidationSummary validationSummary)
    {
      validationSummary = new ValidationSummary();

      // Stays null whenever schema validation reports any error or warning, because mapping is
      // skipped then.
      ArticlesPrices articles = null;

      IPricefileValidate validator = new SchemaValidator();
      IPricefileMapper mapper = new PricefileMapper();

      var pricefile = pricefileReader.ReadPricefile();
      validationSummary.AddRange(validator.ValidatePricefile(pricefile));

      // Warnings block mapping as well as errors, so conformance checks run only on a file the
      // schema check found no issues with.
      if (validationSummary.HasErrors == false && validationSummary.HasWarnings == false)
      {
        articles = mapper.Map(pricefile);
        var conformanceValidations = ConformanceValidator.ValidateConformance(articles);
        // Marks every conformance result with its method, which separates these results from
        // schema findings in the merged summary.
        conformanceValidations.ForEach(c => c.Method = ValidationResult.ValidationMethod.Conformance);
        validationSummary.AddRange(conformanceValidations);
      }

      return articles;
    }
  }
}
