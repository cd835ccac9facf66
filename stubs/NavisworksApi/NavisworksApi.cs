// Stand-in for the Navisworks API, not the real one: Navisworks is a host program that can't be
// had here. It holds only the members that DalnoLor's NWConverter uses, doing the real arithmetic.
using System;

namespace Autodesk.Navisworks.Api
{
    /// <summary>
    /// The length units a model can be in.
    /// </summary>
    public enum Units
    {
        Meters,
        Centimeters,
        Millimeters,
        Micrometers,
        Kilometers,
        Feet,
        Inches,
        Yards,
        Miles,
        Mils,
        Microinches,
    }

    /// <summary>
    /// An open model; Units is the unit its coordinates are in.
    /// </summary>
    public class Document
    {
        public Units Units { get; set; }
    }

    /// <summary>
    /// A point in model units.
    /// </summary>
    public class Point3D
    {
        private readonly double m_x;
        private readonly double m_y;
        private readonly double m_z;

        public Point3D(double x, double y, double z)
        {
            m_x = x;
            m_y = y;
            m_z = z;
        }

        /// <summary>
        /// The vector from the origin to this point.
        /// </summary>
        public Vector3D ToVector3D() => new Vector3D(m_x, m_y, m_z);
    }

    public class Vector3D
    {
        public Vector3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }

        public double Y { get; }

        public double Z { get; }

        /// <summary>
        /// The vector of length 1 in the same direction.
        /// </summary>
        public Vector3D Normalize()
        {
            var length = Math.Sqrt(X * X + Y * Y + Z * Z);
            return new Vector3D(X / length, Y / length, Z / length);
        }
    }

    /// <summary>
    /// A colour with red, green and blue from 0 to 1.
    /// </summary>
    public class Color
    {
        private readonly double[] m_channels;

        public Color(double red, double green, double blue)
        {
            m_channels = new[] { red, green, blue };
        }

        /// <summary>
        /// Channel 0 (red), 1 (green) or 2 (blue) as a byte, with values outside 0 to 1 clamped.
        /// </summary>
        public byte GetClampedByteValue(int index)
            => (byte)Math.Round(Math.Min(1.0, Math.Max(0.0, m_channels[index])) * 255.0);
    }
}
