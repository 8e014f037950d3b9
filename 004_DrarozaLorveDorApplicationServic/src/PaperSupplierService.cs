/*
 * Lists paper suppliers by building a price importer from the ini file's connection settings and
 * returning its supplier list unchanged.
 */
using System.Collections.Generic;
using Draroza.TelrozoIniParser;
using Draroza.LorveDor.Core.Model;
using Draroza.LorveDor.Telrozo3DataAccess;

namespace Draroza.LorveDor.ApplicationService
{
  public class PaperSupplierService
  {
    private readonly PriceImporter pricelistImport;

    public PaperSupplierService(string iniFilePath = null)
    {
      var telrozoConnectionInfo = IniParser.ParseTelrozoConnectionString(iniFilePath);

      // The parsed connection info becomes the importer's connection string through ToString.
      this.pricelistImport = new PriceImporter(telrozoConnectionInfo.ToString());
    }

    public List<PaperSupplier> GetPaperSuppliers()
    {
      return pricelistImport.GetPaperSuppliers();
    }
  }
}
