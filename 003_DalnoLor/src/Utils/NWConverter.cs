/*
 * Converts between meter-based System.Numerics vectors and Navisworks points and vectors in the
 * document's own units, using one shared scale factor that GetUnits must set from the active
 * document before any conversion. It also turns Navisworks colors into hex strings, parses hex
 * text into bytes and turns radians into degrees.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using Autodesk.Navisworks.Api;

namespace DalnoLor.Utils
{
	/// <summary>
	/// 單位轉換
	/// </summary>
	public static class NWConverter
	{
		public static Point3D GetNWPoint(Vector3 vector)
		{
			return new Point3D(ToInternal(vector.X), ToInternal(vector.Y), ToInternal(vector.Z));
		}

		public static Vector3D GetNWVector(Vector3 vector)
		{
			// Scales to document units and then normalizes, so only the direction of the input is
			// kept.
			return GetNWPoint(vector).ToVector3D().Normalize();
		}



		/// <summary>
		/// Multiplies by the stored factor: with a millimeter document the factor is 1000, so 2.5 m
		/// becomes 2500. Until GetUnits runs the factor is 0, so every result is 0.
		/// </summary>
		public static double ToInternal(this double meters)
		{
			return meters * Units;
		}

		/// <summary>
		/// Inverse of ToInternal; it divides by the same factor, so it also needs GetUnits to have
		/// run.
		/// </summary>
		public static double FromInternal(this double internalUnits)
		{
			return internalUnits / Units;
		}


		private static double Units { get; set; }

		public static void GetUnits(Document doc)
		{
			// Any unit not matched by the switch keeps this meter factor of 1.0.
			double units = 1.0;
			switch (doc.Units)
			{
				case Autodesk.Navisworks.Api.Units.Centimeters:
					units = 100.0;
					break;
				case Autodesk.Navisworks.Api.Units.Feet:
					units = 3.28084;
					break;
				case Autodesk.Navisworks.Api.Units.Inches:
					units = 39.3701;
					break;
				case Autodesk.Navisworks.Api.Units.Kilometers:
					units = 0.001;
					break;
				case Autodesk.Navisworks.Api.Units.Meters:
					units = 1.0;
					break;
				case Autodesk.Navisworks.Api.Units.Microinches:
					units = 39370078.74016;
					break;
				case Autodesk.Navisworks.Api.Units.Micrometers:
					units = 1000000.0;
					break;
				case Autodesk.Navisworks.Api.Units.Miles:
					units = 0.000621371;
					break;
				case Autodesk.Navisworks.Api.Units.Millimeters:
					units = 1000.0;
					break;
				case Autodesk.Navisworks.Api.Units.Mils:
					units = 39370.0787;
					break;
				case Autodesk.Navisworks.Api.Units.Yards:
					units = 1.09361;
					break;
			}
			Units = units;
		}

		public static Vector3 GetVector(Vector3D v)
		{
			// Each component is cast to float, so precision beyond single precision is lost.
			return new Vector3((float)v.X, (float)v.Y, (float)v.Z);
		}

		public static byte[] StringToByteArray(string hex)
		{
			// Every even index starts a two-digit hex pair, so "0aFF" gives {0x0A, 0xFF}; an odd
			// length makes the last Substring throw.
			return Enumerable.Range(0, hex.Length).Where(x => x % 2 == 0).Select(x => Convert.ToByte(hex.Substring(x, 2), 16)).ToArray();
		}

		public static string GetEvsazoColorFromNWColor(Color nwColor)
		{
			List<byte> rgb = new List<byte>();
			for (int i = 0; i < 3; ++i)
			{
				rgb.Add(nwColor.GetClampedByteValue(i));
			}
			// BitConverter writes uppercase pairs joined by dashes; removing the dashes gives a
			// string such as "#FF8000".
			return "#" + BitConverter.ToString(rgb.ToArray()).Replace("-", string.Empty);
		}

		public static double Rad2Deg(double rad)
		{
			return rad / Math.PI * 180.0;
		}
	}
}
