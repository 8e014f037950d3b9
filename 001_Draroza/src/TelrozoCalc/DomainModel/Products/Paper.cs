/*
 * Groups enums for paper units, paper grades and where a paper record comes from; PaperQuantity
 * reaches PaperBaseUnit through a static using.
 */
using Draroza.SharedKernel;

namespace Draroza.TelrozoCalc.DomainModel.Products
{
    public class Paper : ValueObject<Paper>
    {
        public enum PaperBaseUnit
        {
            Kg,
            CountableObjects,
            SquareMeter,
            Meter
        }

        public enum PappGrade
        {
            /// <summary>
            /// Explicit numbers keep each grade's value fixed even if members are reordered.
            /// </summary>
            GlossCoatedPaper = 1,
            MattCoatedPaper = 2,
            GlossCoatedWebPaper = 3,
            UncoatedWhitePaper = 4,
            UncoatedYellowishPaper = 5
        }


        public enum PaperSource
        {
            Directory,
            Custom
        }
    }
}
