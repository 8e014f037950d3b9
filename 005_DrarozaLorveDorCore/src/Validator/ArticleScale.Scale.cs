/*
 * Gives article price tiers value equality: two ArticleScale objects match when their Scale lists
 * hold equal tiers in the same order, each Scale compares by level and unit, and the hash codes
 * agree with that.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace Draroza.LorveDor.Core.Validator
{
    public class ArticleScale
    {
        public string ArticleNumber { get; set; }

        public List<Scale> Scales { get; set; }

        public override bool Equals(object obj)
        {
            var objScale = obj as ArticleScale;
            if (objScale == null)
            {
                return false;
            }

            // ArticleNumber is ignored, so different articles with identical tiers count as equal,
            // and order matters: tiers with levels 1 then 2 differ from 2 then 1.
            return Scales.SequenceEqual(objScale.Scales);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hash = 19;
                foreach (var scale in Scales)
                {
                    // Summing ignores order, so reordered lists share a hash but differ under
                    // Equals, which hash codes permit.
                    hash += scale.GetHashCode();
                }
                return hash;
            }
        }
    }

    public class Scale
    {
        public int Level { get; set; }

        public string ScaleUnit { get; set; }

        public override bool Equals(object obj)
        {
            var scale = obj as Scale;
            if (scale == null)
            {
                return false;
            }

            if (Level == scale.Level && ScaleUnit == scale.ScaleUnit)
            {
                return true;
            }

            return false;
        }

        public override int GetHashCode()
        {
            // A null unit adds 0, so Level 5 with no unit hashes to 5.
            return Level.GetHashCode() + (ScaleUnit?.GetHashCode() ?? 0);
        }
    }
}
