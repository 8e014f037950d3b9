/*
 * Describes a paper supplier. The import reads ID and cBenämning, and cBeteckning picks the
 * supplier from the file's number, chooses the column template and is copied to every paper. The
 * import does not read or write the remaining columns.
 */
namespace Draroza.LorveDor.Telrozo3DataAccess.PersistanceModel
{
    using System.Collections.Generic;

    public class PapperLeverantör
    {
        public PapperLeverantör()
        {
            this.PapperBenämning = new HashSet<PapperBenämning>();
        }

        public bool bPaperOnDemand { get; set; }

        public bool bSystemleverantör { get; set; }

        public bool bVisasISökbild { get; set; }

        public string cBenämning { get; set; }

        /// <summary>
        /// A designation that the import maps to must appear on exactly one supplier, since the
        /// lookup uses Single.
        /// </summary>
        public string cBeteckning { get; set; }

        public string cLand { get; set; }

        public string cPaperOnDemandTemplate { get; set; }

        public string cPaperOnDemandUri { get; set; }

        public string cPassword { get; set; }

        public string cUsername { get; set; }

        public int ID { get; set; }

        public int? iPodVersion { get; set; }

        public virtual ICollection<PapperBenämning> PapperBenämning { get; set; }

        public int? rFöretagID { get; set; }

        public int rPrismomentID { get; set; }
    }
}
