namespace Draroza.LorveDor.Core.Model
{
    /// <summary>PaperSupplier Entity</summary>
    public class PaperSupplier
    {
        /// <summary>Gets or sets the id.</summary>
        /// <value>The id.</value>
        public int Id { set; get; }

        /// <summary>Gets or sets the name of the leverantor.</summary>
        /// <value>The name of the leverantor.</value>
        public string Name { set; get; }

        /// <summary>Gets or sets the leverantorsprefix.</summary>
        /// <value>The leverantorsprefix.</value>
        public string Prefix { set; get; }

        /// <summary>Gets the full name.</summary>
        /// <value>The full name.</value>
        public string FullName => Name + " (" + Prefix + ")";
    }
}
