namespace Draroza.LorveDor.Core.Importer
{
    /// <summary>Pricefile Import Progress Info</summary>
    public class PricelistImportProgress
    {
        /// <summary>Gets or sets the number of article.</summary>
        /// <value>The number of article.</value>
        public int ArticleCount { get; set; }

        /// <summary>Gets or sets the index of processing article.</summary>
        /// <value>The index of processing article.</value>
        public int ArticleIndexProcessing { get; set; }

        /// <summary>Gets or sets the name of the article.</summary>
        /// <value>The name of the article.</value>
        public string ArticleName { get; set; }

        /// <summary>Gets or sets the article no.</summary>
        /// <value>The article no.</value>
        public string ArticleNo { get; set; }

        /// <summary>Gets or sets the weight of the article.</summary>
        /// <value>The weight of the article.</value>
        public int ArticleWeight { get; set; }

        /// <summary>Gets or sets the format of the article.</summary>
        /// <value>The format of the article.</value>
        public string ArticleFormat { get; set; }

        /// <summary>Gets or sets the article vendor.</summary>
        /// <value>The article vendor.</value>
        public string ArticleVendor { get; set; }

        /// <summary>Gets or sets the message.</summary>
        /// <value>The message.</value>
        public string Message { get; set; }
    }
}
