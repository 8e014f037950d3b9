/*
 * Contract for turning price list XML text into an ArticlesPrices graph.
 */
namespace Draroza.LorveDor.Core.Mapper
{
    public interface IPricefileMapper
    {
        Model.ArticlesPrices Map(string xml);
    }
}
