/*
 * Represents an RGBA color as four bytes with value equality: Equals, both operators and
 * GetHashCode all use the same four channels, so equal colors also hash alike.
 */
using System;
using MessagePack;

namespace Cyritor.Shared
{
    [MessagePackObject]
    public struct ColorDto : IEquatable<ColorDto>
    {
        /// <summary>
        /// All four channels are zero, so this equals default(ColorDto) and compares equal to any
        /// struct whose channels were never set.
        /// </summary>
        public static readonly ColorDto EMPTY = new ColorDto {R = 0, G = 0, B = 0, A = 0};

        [Key(0)]
        public byte R { get; set; }

        [Key(1)]
        public byte G { get; set; }

        [Key(2)]
        public byte B { get; set; }

        [Key(3)]
        public byte A { get; set; }

        #region Base

        public override bool Equals(object obj)
        {
            // Null and boxed values of any other type return false.
            return obj is ColorDto f && Equals(f);
        }

        public bool Equals(ColorDto other)
        {
            return R == other.R && G == other.G && B == other.B && A == other.A;
        }

        public override int GetHashCode()
        {
            // The multiplications can overflow; unchecked lets them wrap instead of throwing when
            // the project is built with overflow checking.
            unchecked
            {
                var hashCode = 1960784236;
                hashCode = hashCode * -1521134295 + R.GetHashCode();
                hashCode = hashCode * -1521134295 + G.GetHashCode();
                hashCode = hashCode * -1521134295 + B.GetHashCode();
                return hashCode * -1521134295 + A.GetHashCode();
            }
        }

        public override string ToString()
        {
            // For R=255, G=128, B=0, A=255 this yields "(255; 128; 0; 255)".
            return string.Format("({0}; {1}; {2}; {3})", R, G, B, A);
        }

        #endregion

        #region Operators

        public static bool operator ==(ColorDto left, ColorDto right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(ColorDto left, ColorDto right)
        {
            return !(left == right);
        }

        #endregion
    }
}
