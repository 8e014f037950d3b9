/*
 * Stores a paper amount in kilograms, converting on entry from sheets, square metres or running
 * metres and back again on request, using the sheet format in millimetres and a weight that the
 * factors treat as grams per square metre. The constructor picks the conversion for the given
 * unit, In picks the reverse one, and both rely on the same per-sheet weight helper.
 */
using System;
using Draroza.SharedKernel;
using static Draroza.TelrozoCalc.DomainModel.Products.Paper;

namespace Draroza.TelrozoCalc.DomainModel
{
    public class PaperQuantity : ValueObject<PaperQuantity>
    {
        private readonly Format format;
        private readonly double quantity;
        private readonly int weight;

        public PaperQuantity(double quantity, PaperBaseUnit unit, Format format, int weight)
        {
            this.format = format;
            this.weight = weight;
            // Any unit outside the enum throws, so once constructed the quantity is always held in
            // kilograms.
            switch (unit)
            {
                case PaperBaseUnit.Kg:
                    this.quantity = quantity;
                    break;
                case PaperBaseUnit.CountableObjects:
                    this.quantity = SheetToKg(quantity, format, weight);
                    break;
                case PaperBaseUnit.SquareMeter:
                    this.quantity = SquareMeterToKg(quantity, weight);
                    break;
                case PaperBaseUnit.Meter:
                    // For Meter the format width is kept and the length becomes the sheet height,
                    // e.g. 2.5 m gives a height of 2500 mm.
                    this.quantity = MeterToKg(quantity, format, weight);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("unit");
            }
        }

        public double In(PaperBaseUnit unit)
        {
            switch (unit)
            {
                case PaperBaseUnit.Kg:
                    return quantity;
                case PaperBaseUnit.CountableObjects:
                    return KgToSheet(quantity, format, weight);
                case PaperBaseUnit.SquareMeter:
                    return KgToSquareMeter(quantity, weight);
                case PaperBaseUnit.Meter:
                    return KgToMeter(quantity, format, weight);
                default:
                    throw new ArgumentOutOfRangeException("unit");
            }
        }

        public override string ToString()
        {
            return string.Format("{0} Kg", Math.Round(quantity, 2)) +
                   string.Format(" = {0} sheets", Math.Round(KgToSheet(quantity, format, weight), 2)) +
                   string.Format(" = {0} m.", Math.Round(KgToMeter(quantity, format, weight), 2));
        }

        private static double KgToMeter(double kilo, Format format, int weight)
        {
            // Square metres become square millimetres, are divided by the width in millimetres to
            // give a length in millimetres, then by 1000 for metres: 1 kg at weight 80 is 12.5 m²,
            // and at width 1000 that is 12.5 m.
            return KgToSquareMeter(kilo, weight)*1000*1000/format.Width/1000d;
        }

        private static double KgToSheet(double kilo, Format format, int weight)
        {
            return kilo/WeightInKgPerSheet(format, weight);
        }

        private static double KgToSquareMeter(double kilo, int weight)
        {
            var weightOfOneSquareMeter = weight/1000d;
            return kilo/weightOfOneSquareMeter;
        }

        private static double MeterToKg(double meter, Format format, int weight)
        {
            double height = meter*1000;
            // The length is rounded to whole millimetres because Format heights are integers.
            format = format.SetHeight((int) Math.Round(height, MidpointRounding.AwayFromZero));
            return WeightInKgPerSheet(format, weight);
        }

        private static double SheetToKg(double quantity, Format format, int weight)
        {
            return WeightInKgPerSheet(format, weight)*quantity;
        }

        private static double SquareMeterToKg(double squareMeter, int weight)
        {
            return squareMeter*weight/1000;
        }

        private static double WeightInKgPerSheet(Format format, int weight)
        {
            // Format area is in square millimetres; e.g. 210X297 is 62,370 mm² = 0.06237 m², and
            // times 80 over 1000 that gives about 0.00499 kg per sheet.
            return (Area.FromSquareMillimeters(format.Area).InSquareMeters*weight)/1000;
        }
    }
}
