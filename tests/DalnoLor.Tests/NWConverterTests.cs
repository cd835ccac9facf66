/*
 * Tests NWConverter's conversions between metres and Navisworks model units, its point and vector
 * conversion, its hex colour helpers and Rad2Deg. The converter keeps the units in shared state,
 * set by GetUnits from a document. So every test that scales values calls UseUnits first, and the
 * result depends on the last units set.
 */
using System;
using System.Numerics;
using Autodesk.Navisworks.Api;
using DalnoLor.Utils;
using Xunit;

namespace DalnoLor.Tests
{
    /// <summary>
    /// One class, so the tests that set the converter's units run one after another.
    /// </summary>
    public class NWConverterTests
    {
        /// <summary>
        /// The return value is discarded; the call is made only for the units it stores.
        /// </summary>
        private static void UseUnits(Units units) => NWConverter.GetUnits(new Document { Units = units });

        [Theory]
        [InlineData(Units.Centimeters, 100.0)]
        [InlineData(Units.Feet, 3.28084)]
        [InlineData(Units.Inches, 39.3701)]
        [InlineData(Units.Kilometers, 0.001)]
        [InlineData(Units.Meters, 1.0)]
        [InlineData(Units.Microinches, 39370078.74016)]
        [InlineData(Units.Micrometers, 1000000.0)]
        [InlineData(Units.Miles, 0.000621371)]
        [InlineData(Units.Millimeters, 1000.0)]
        [InlineData(Units.Mils, 39370.0787)]
        [InlineData(Units.Yards, 1.09361)]
        public void GetUnits_SetsTheModelUnitsPerMetre(Units units, double perMetre)
        {
            UseUnits(units);

            // One metre in model units must equal the factor to nine decimals, for example 3.28084
            // for feet.
            Assert.Equal(perMetre, 1.0.ToInternal(), 9);
        }

        [Fact]
        public void ToInternalAndFromInternal_ConvertBetweenMetresAndModelUnits()
        {
            UseUnits(Units.Millimeters);

            // In millimetres ToInternal multiplies by 1000, 2.5 m giving 2500, and FromInternal
            // divides it back.
            Assert.Equal(2500.0, 2.5.ToInternal(), 9);
            Assert.Equal(2.5, 2500.0.FromInternal(), 9);
            Assert.Equal(-0.75, (-0.75).ToInternal().FromInternal(), 9);
        }

        [Fact]
        public void GetNWPoint_Scales_AndGetNWVector_KeepsOnlyTheDirection()
        {
            UseUnits(Units.Millimeters);

            // Points are scaled like lengths, so (1, 2.5, -3) becomes (1000, 2500, -3000) in
            // millimetres.
            var point = NWConverter.GetNWPoint(new Vector3(1, 2.5f, -3)).ToVector3D();
            Assert.Equal((1000.0, 2500.0, -3000.0), (point.X, point.Y, point.Z));

            var direction = NWConverter.GetNWVector(new Vector3(3, 0, 4));
            // Vectors are normalised, not scaled: (3, 0, 4) has length 5, so it becomes (0.6, 0,
            // 0.8).
            Assert.Equal((0.6, 0.0, 0.8), (Math.Round(direction.X, 9), direction.Y, Math.Round(direction.Z, 9)));
            Assert.Equal(1.0, Math.Sqrt(direction.X * direction.X + direction.Y * direction.Y + direction.Z * direction.Z), 9);
        }

        [Fact]
        public void GetVector_TakesTheComponents()
        {
            Assert.Equal(new Vector3(1.5f, -2, 3), NWConverter.GetVector(new Vector3D(1.5, -2, 3)));
        }

        [Fact]
        public void Colours_HexDigitsAndNavisworksColours()
        {
            // Each pair of hex digits becomes one byte, and lowercase digits are read the same
            // way.
            Assert.Equal(new byte[] { 255, 0, 128 }, NWConverter.StringToByteArray("FF0080"));
            Assert.Equal(new byte[] { 0x0A, 0xBC }, NWConverter.StringToByteArray("0abc"));
            Assert.Equal("#FF0000", NWConverter.GetEvsazoColorFromNWColor(new Color(1, 0, 0)));
            // Channels outside 0 to 1 are clamped, so 1.5 gives FF and -0.2 gives 00. The 0.5
            // channel, 127.5 on the 0 to 255 scale, rounds to 128, which is 80.
            Assert.Equal("#FF0080", NWConverter.GetEvsazoColorFromNWColor(new Color(1.5, -0.2, 0.5)));
        }

        [Fact]
        public void Rad2Deg_ConvertsRadiansToDegrees()
        {
            // Pi radians is 180 degrees.
            Assert.Equal(180.0, NWConverter.Rad2Deg(Math.PI), 9);
            Assert.Equal(-90.0, NWConverter.Rad2Deg(-Math.PI / 2), 9);
        }
    }
}
