/*
 * Source of price list text, whether read from a file or held in memory.
 */
namespace Draroza.LorveDor.Core.FileReader
{
    public interface IPricefileReader
    {
        string ReadPricefile();
    }
}
