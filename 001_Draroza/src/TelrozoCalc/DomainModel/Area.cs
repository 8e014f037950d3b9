/*
 * Holds an area as square millimetres and converts to and from square decimetres and square
 * metres; every factory stores millimetres, so the getters only divide.
 */
using Draroza.SharedKernel;

namespace Draroza.TelrozoCalc.DomainModel
{
    public class Area : ValueObject<Area>
    {
        /// <summary>
        /// Construction goes through the static factories, so callers always state the unit they
        /// start from.
        /// </summary>
        private Area(double squareMillimeters)
        {
            InSquareMillimeters = squareMillimeters;
        }

        public double InSquareDecimeters
        {
            get { return InSquareMillimeters/100d/100d; }
        }

        public double InSquareMeters
        {
            get { return InSquareMillimeters/1000d/1000d; }
        }

        public double InSquareMillimeters { get; private set; }

        /// <summary>
        /// Scales by a plain factor, e.g. 2 m² times 3 gives 6,000,000 mm².
        /// </summary>
        public static Area operator *(Area original, double factor)
        {
            return new Area(original.InSquareMillimeters*factor);
        }

        public static Area FromSquareDecimeters(double squareDecimeters)
        {
            return new Area(squareDecimeters*100d*100d);
        }

        public static Area FromSquareMeters(double squareMeters)
        {
            return new Area(squareMeters*1000d*1000d);
        }

        public static Area FromSquareMillimeters(double squareMillimeters)
        {
            return new Area(squareMillimeters);
        }

        public override string ToString()
        {
            return string.Format("{0} m2 = {1} mm2", InSquareMeters, InSquareMillimeters);
        }
    }
}
