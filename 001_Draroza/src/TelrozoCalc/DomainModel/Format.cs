/*
 * Represents a rectangular sheet size as integer width and height in millimetres, with lookup
 * between named standard sizes and dimensions, parsing of typed text, size comparison by area, and
 * checks of whether and how often one size fits in another. Names map to portrait dimensions, and
 * a trailing B on a name marks the rotated, landscape orientation in both GetFormatFromName and
 * FormatName. Transformations such as Rotate, SetHeight and Intersect return new instances instead
 * of changing this one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draroza.SharedKernel;

namespace Draroza.TelrozoCalc.DomainModel
{
    public class Format : ValueObject<Format>
    {
        /// <summary>
        /// Each value is WidthXHeight in portrait order with an uppercase X; FormatName and
        /// ParseDimensionsString compare against these strings literally, so entries must keep
        /// exactly that form.
        /// </summary>
        public static readonly Dictionary<string, string> PaperFormats =
            new Dictionary<string, string>
            {
                {"A0", "841X1189"},
                {"A1", "594X841"},
                {"A2", "420X594"},
                {"A3", "297X420"},
                {"A4", "210X297"},
                {"A5", "148X210"},
                {"A6", "105X148"},
                {"A7", "74X105"},
                {"A8", "52X74"},
                {"A9", "37X52"},
                {"A10", "26X37"},
                {"B0", "1000X1414"},
                {"B1", "707X1000"},
                {"B2", "500X707"},
                {"B3", "353X500"},
                {"B4", "250X353"},
                {"B5", "176X250"},
                {"B6", "125X176"},
                {"B7", "88X125"},
                {"B8", "62X88"},
                {"B9", "44X62"},
                {"B10", "31X44"},
                {"C0", "917X1297"},
                {"C1", "648X917"},
                {"C2", "458X648"},
                {"C3", "324X458"},
                {"C4", "229X324"},
                {"C5", "162X229"},
                {"C6", "114X162"},
                {"C7", "81X114"},
                {"C8", "57X81"},
                {"C9", "40X57"},
                {"C10", "28X40"},
                {"G0", "958X1354"},
                {"G1", "677X958"},
                {"G2", "479X677"},
                {"G3", "338X479"},
                {"G4", "239X338"},
                {"G5", "169X239"},
                {"G6", "119X169"},
                {"G7", "84X119"},
                {"G8", "59X84"},
                {"G9", "42X59"}
            };

        public Format(int width, int height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>
        /// Lets object initializers inside this assembly set Width and Height through their
        /// internal setters.
        /// </summary>
        public Format()
        {
        }

        public int Area
        {
            get { return Height*Width; }
        }

        public string FormatName
        {
            get
            {
                var dimensions = string.Format("{0}X{1}", Width, Height);
                var landscape = string.Format("{1}X{0}", Width, Height);
                // A portrait match returns the plain name and a swapped match appends B, so
                // 297X210 yields A4B; if nothing matches, null is returned.
                if (PaperFormats.ContainsValue(dimensions))
                {
                    return PaperFormats.FirstOrDefault(pair => pair.Value == dimensions).Key;
                }
                if (PaperFormats.ContainsValue(landscape))
                {
                    return PaperFormats.FirstOrDefault(pair => pair.Value == landscape).Key + "B";
                }
                return null;
            }
        }

        public string FormatNameOrDimension
        {
            // Falls back to WidthXHeight text when the size has no standard name.
            get { return FormatName ?? ToString(); }
        }

        public int Height { get; internal set; }
        public bool IsLandscape
        {
            get { return Width > Height; }
        }
        public bool IsPortrait
        {
            get { return Height > Width; }
        }

        public bool IsSquare
        {
            get { return Width == Height; }
        }

        public int Width { get; internal set; }

        /// <summary>
        /// Comparison uses area only, so 100X400 and 200X200 are neither greater nor smaller than
        /// each other.
        /// </summary>
        public static bool operator >(Format format1, Format format2)
        {
            return format1.Area > format2.Area;
        }

        public static bool operator <(Format format1, Format format2)
        {
            return format1.Area < format2.Area;
        }

        public static Format GetFormatFromName(string formatAbbreviation)
        {
            if (string.IsNullOrWhiteSpace(formatAbbreviation))
            {
                return null;
            }

            // Input is trimmed and uppercased, then a trailing B is removed and marks landscape; a
            // lone B is left unchanged, is not a key, and so returns null.
            formatAbbreviation = formatAbbreviation.Trim().ToUpper();
            var isLandscape = false;
            if (formatAbbreviation.EndsWith("B") && formatAbbreviation.Length > 1)
            {
                isLandscape = true;
                formatAbbreviation = formatAbbreviation.Substring(0, formatAbbreviation.Length - 1);
            }
            if (!PaperFormats.ContainsKey(formatAbbreviation))
            {
                return null;
            }

            // Landscape swaps which half of the stored string becomes the width: A4B yields width
            // 297 and height 210.
            var dimension = new Tuple<int, int>(int.Parse(PaperFormats[formatAbbreviation].Split('X')[isLandscape ? 1 : 0]),
                int.Parse(PaperFormats[formatAbbreviation].Split('X')[isLandscape ? 0 : 1]));
            return new Format(dimension.Item1, dimension.Item2);
        }

        public static List<Format> GetStandardPrintFormats()
        {
            return new List<Format>
            {
                new Format {Width = 1020, Height = 720},
                new Format {Width = 900, Height = 640},
                new Format {Width = 640, Height = 460},
                new Format {Width = 460, Height = 320}
            };
        }

        /// <summary>
        /// When areas are equal, both Max and Min return format1.
        /// </summary>
        public static Format Max(Format format1, Format format2)
        {
            return format1 < format2 ? format2 : format1;
        }

        public static Format Min(Format format1, Format format2)
        {
            return format1 > format2 ? format2 : format1;
        }

        public static bool TryParse(string formatString, out Format format)
        {
            // Names are tried first, so text such as A4 never reaches the dimension parser.
            format = GetFormatFromName(formatString);

            if (format != null)
            {
                return true;
            }

            var dimensions = ParseDimensionsString(formatString);

            if (dimensions != null)
            {
                // Parsed dimensions are accepted when at least one side is non-zero.
                if (dimensions.Width != 0 || dimensions.Height != 0)
                {
                    format = dimensions;
                    return true;
                }
            }
            return false;
        }

        public bool FitsIn(Format format, bool allowRotation)
        {
            if (FitsIn(format))
            {
                return true;
            }
            // Rotation is applied to the target rather than to this format, which gives the same
            // result for a containment test.
            if (allowRotation && FitsIn(format.Rotate()))
            {
                return true;
            }

            return false;
        }

        public int FitsInCount(Format format)
        {
            // Returns -1 when this format does not fit without rotation; otherwise it counts a
            // straight grid, e.g. 210X297 on 640X460 gives 3 across times 1 down = 3.
            if (!FitsIn(format))
            {
                return -1;
            }

            var a = format.Width/Width;
            var b = format.Height/Height;

            return a*b;
        }

        /// <summary>
        /// Takes the smaller side on each axis separately, e.g. 640X460 and 500X707 give 500X460.
        /// </summary>
        public Format Intersect(Format format)
        {
            return new Format(Math.Min(Width, format.Width), Math.Min(Height, format.Height));
        }

        public Format Reduce(int width, int height)
        {
            return new Format(Width - width, Height - height);
        }

        public Format Rotate()
        {
            return new Format(Height, Width);
        }

        public Format SetHeight(int height)
        {
            return new Format(Width, height);
        }

        public Format SetWidth(int width)
        {
            return new Format(width, Height);
        }

        public override string ToString()
        {
            return string.Format("{0}X{1}", Width, Height);
        }

        private static Format ParseDimensionsString(string dimensionsText)
        {
            if (string.IsNullOrWhiteSpace(dimensionsText))
            {
                return null;
            }

            // Spaces and plus signs are removed and * becomes X before uppercasing, so "640 x 460"
            // and "640*460" both read as 640X460.
            var dimensions = dimensionsText.Replace(" ", string.Empty)
                .Replace('*', 'X')
                .Replace("+", string.Empty)
                .ToUpper();

            var separatorIndex = dimensions.IndexOf("X", StringComparison.Ordinal);

            if (separatorIndex == -1)
            {
                return null;
            }

            // At least one character must follow the first X.
            if (dimensions.Length < separatorIndex + 2)
            {
                return null;
            }

            int widthValue;
            // A side that fails to parse becomes -1, which rejects the text below.
            if (!int.TryParse(dimensions.Substring(0, separatorIndex), out widthValue))
            {
                widthValue = -1;
            }
            int heightValue;
            if (!int.TryParse(dimensions.Substring(separatorIndex + 1), out heightValue))
            {
                heightValue = -1;
            }
            var landscape = string.Format("{1}X{0}", widthValue, heightValue);
            if (Format.PaperFormats.ContainsValue(landscape))
            {
                return new Format(widthValue, heightValue);
            }
          
            if (widthValue != -1 && heightValue != -1)
            {
                return new Format(widthValue, heightValue);
            }
            return null;
        }

        private bool FitsIn(Format format)
        {
            // Fits only when both sides are within the target in the same orientation; equal sides
            // count as fitting.
            if (Width <= format.Width && Height <= format.Height)
            {
                return true;
            }

            return false;
        }
    }
}
