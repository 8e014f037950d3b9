/*
 * Maps one paper article row: its identity (ID and cArtikelnr), its name through PapperBenämning
 * and rPapperBenämningID, its size and weight, its sales, packaging and transport units, eighteen
 * price columns and its flags. The import sets bIsActive false for all of a supplier's papers,
 * sets it back to true for each processed article, and marks bImporterad. Fields it never sets,
 * such as the stock, inventory and purchase fields, keep their stored values on update and are
 * left unset on papers it creates.
 */
namespace Draroza.LorveDor.Telrozo3DataAccess.PersistanceModel
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;

    public class Papper
    {
        public bool? bBrytbar { get; set; }

        public bool bImporterad { get; set; }

        public bool bIsActive { get; set; }

        public bool bLiksidigt { get; set; }

        public bool bStandard { get; set; }

        public string cAnmärkning { get; set; }

        public string cArtikelnr { get; set; }

        public string cFörpackningsenhet { get; set; }

        public string cFörpackningsenhet2 { get; set; }

        public string cFörsäljningsenhet { get; set; }

        public string cLagerplats { get; set; }

        public string cLeverantörBeteckning { get; set; }

        public string cLinjetäthet { get; set; }

        public string cPristyp { get; set; }

        public string cProfil { get; set; }

        public string cTransportenhet { get; set; }

        public DateTime? dInventerad { get; set; }

        public DateTime? dSenasteInköp { get; set; }

        public int? iAntalFörsPerFörpackning { get; set; }

        public int? iAntalFörsPerFörpackning2 { get; set; }

        public int? iAntalFörsPerTransport { get; set; }

        public int? iBredd { get; set; }

        public int ID { get; set; }

        public int? iGrade { get; set; }

        public int? iHöjd { get; set; }

        public int? iLager { get; set; }

        public int? iPrisenhet { get; set; }

        public int? iVikt { get; set; }

        public double? nFärgupptagning { get; set; }

        public double? nMeterPerKg { get; set; }

        /// <summary>
        /// Columns 1 to 18 are filled in order from the article's Price array. Each value is a
        /// price per kilogram rounded to four decimals, and a column is written only when the
        /// file's first article had that many prices.
        /// </summary>
        public double? nPrisKolumn1 { get; set; }

        public double? nPrisKolumn10 { get; set; }

        public double? nPrisKolumn11 { get; set; }

        public double? nPrisKolumn12 { get; set; }

        public double? nPrisKolumn13 { get; set; }

        public double? nPrisKolumn14 { get; set; }

        public double? nPrisKolumn15 { get; set; }

        public double? nPrisKolumn16 { get; set; }

        public double? nPrisKolumn17 { get; set; }

        public double? nPrisKolumn18 { get; set; }

        public double? nPrisKolumn2 { get; set; }

        public double? nPrisKolumn3 { get; set; }

        public double? nPrisKolumn4 { get; set; }

        public double? nPrisKolumn5 { get; set; }

        public double? nPrisKolumn6 { get; set; }

        public double? nPrisKolumn7 { get; set; }

        public double? nPrisKolumn8 { get; set; }

        public double? nPrisKolumn9 { get; set; }

        public double? nSenastePris { get; set; }

        public double? nTjocklek { get; set; }

        public double? nViktPerFörsäljningsenhet { get; set; }

        public double? nVägtPris { get; set; }

        /// <summary>
        /// The import sets this navigation rather than rPapperBenämningID, so Entity Framework
        /// fills in the key when saving. This also covers names created in the same run, which have
        /// no ID until then.
        /// </summary>
        public virtual PapperBenämning PapperBenämning { get; set; }

        public string rKolumnMallcBenämning { get; set; }

        public int rPapperBenämningID { get; set; }
    }
}
