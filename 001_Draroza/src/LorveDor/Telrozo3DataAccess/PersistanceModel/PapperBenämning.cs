/*
 * Holds a paper name per supplier. The import matches names upper-cased and trimmed within one
 * supplier, and several papers can share one name through Papper.
 */
namespace Draroza.LorveDor.Telrozo3DataAccess.PersistanceModel
{
    using System.Collections.Generic;

    public class PapperBenämning
    {
        public PapperBenämning()
        {
            this.Papper = new HashSet<Papper>();
        }

        public string cBenämning { get; set; }

        public int ID { get; set; }

        public virtual ICollection<Papper> Papper { get; set; }

        public virtual PapperLeverantör PapperLeverantör { get; set; }

        public int? rPapperLeverantörID { get; set; }
    }
}
