using System.IO;
using Draroza.LorveDor.ApplicationService;
using Xunit;
public class SmokeTests
{
    [Fact]
    public void Suppliers()
    {
        var dir = Path.Combine(Path.GetTempPath(), "smoke1"); Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "TELROZO.INI"), "[COMMON]\nSERVER=localhost\nDATABASE=smoke1\n");
        var s = new PaperSupplierService(dir).GetPaperSuppliers();
        Assert.Equal(6, s.Count);
        Assert.Equal("Torshälls Bruk (TB)", s[3].FullName);
    }
}
