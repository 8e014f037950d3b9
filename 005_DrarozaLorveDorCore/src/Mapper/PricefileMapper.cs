/*
 * Turns price list XML text into an ArticlesPrices object graph using XmlSerializer.
 */
using System.IO;
using System.Xml.Serialization;

namespace Draroza.LorveDor.Core.Mapper
{
    public class PricefileMapper : IPricefileMapper
    {
        public Model.ArticlesPrices Map(string xml)
        {
            using (TextReader textReader = new StringReader(xml))
            {
                var serializer = new XmlSerializer(typeof(Model.ArticlesPrices));
                // Deserialize throws InvalidOperationException when the text does not match the
                // root element and namespace declared on ArticlesPrices.
                var result = (Model.ArticlesPrices)serializer.Deserialize(textReader);
                textReader.Close();
                return result;
            }
        }
    }
}
