/*
 * Serves price list text already held in memory, returning the constructor's string unchanged on
 * every call, null included.
 */
namespace Draroza.LorveDor.Core.FileReader
{
    public class PricefileStringReader : IPricefileReader
    {
        private readonly string _pricefileAsString;

        public PricefileStringReader(string pricefileAsString)
        {
            _pricefileAsString = pricefileAsString;
        }

        public string ReadPricefile()
        {
            return _pricefileAsString;
        }
    }
}
