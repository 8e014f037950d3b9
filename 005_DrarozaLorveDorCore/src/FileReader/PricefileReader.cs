/*
 * Reads a price list from the path given at construction, failing with FileNotFoundException when
 * no file exists there.
 */
using System.IO;

namespace Draroza.LorveDor.Core.FileReader
{
    public class PricefileReader : IPricefileReader
    {
        private readonly string path;

        public PricefileReader(string path)
        {
            this.path = path;
        }

        public string ReadPricefile()
        {
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("Can not read file: " + path);
            }

            // ReadAllText honours a byte order mark and otherwise decodes as UTF-8.
            return File.ReadAllText(path);
        }
    }
}
