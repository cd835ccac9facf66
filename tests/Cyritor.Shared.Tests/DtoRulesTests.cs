/*
 * Checks value rules of shared DTOs and geometry types using plain constructed values and no
 * server. The checks cover box containment and ray hits, double-precision vector arithmetic, value
 * equality of colours and materials, and small computed properties.
 */
using System.Numerics;
using Cyritor.Shared;
using Cyritor.Shared.NovaAva;
using Xunit;

namespace Cyritor.Shared.Tests
{
    public class DtoRulesTests
    {
        [Fact]
        public void Bounds_IsInBounds_IncludesTheFacesOnly()
        {
            // The arguments are the minimum corner then the maximum corner, which the centre (2,
            // 1, 3) and size (4, 2, 6) confirm.
            var bounds = new Bounds(0, 0, 0, 4, 2, 6);

            Assert.Equal((new Vector3(2, 1, 3), new Vector3(4, 2, 6)), (bounds.Center, bounds.Size));
            // The maximum corner itself counts as inside, while a point 0.1 past any face does
            // not.
            Assert.True(bounds.IsInBounds(new Vector3(4, 2, 6)));
            Assert.False(bounds.IsInBounds(new Vector3(4.1f, 1, 1)));
            Assert.False(bounds.IsInBounds(new Vector3(1, -0.1f, 1)));
            // With minimum x above maximum x, no point is inside, not even one between the two x
            // values.
            Assert.False(new Bounds(4, 0, 0, 0, 2, 2).IsInBounds(new Vector3(2, 1, 1)));
        }

        [Fact]
        public void Bounds_CalculateLineIntersection_TakesTheFaceAhead()
        {
            var cube = new Bounds(Vector3.Zero, new Vector3(2, 2, 2));

            Assert.Equal(new Vector3(1, 0, 0), cube.CalculateLineIntersection(Vector3.Zero, Vector3.UnitX));
            Assert.Equal(new Vector3(-1, 0, 0), cube.CalculateLineIntersection(Vector3.Zero, -Vector3.UnitX));
            // Starting at z 0.5 and heading towards negative z, the hit is the face at -1 ahead,
            // not the nearer face at 1 behind.
            Assert.Equal(new Vector3(0, 0, -1), cube.CalculateLineIntersection(new Vector3(0, 0, 0.5f), -Vector3.UnitZ));
            // The direction reaches y 1 at a factor of one, when x is only 0.1, so the top face is
            // hit first.
            Assert.Equal(new Vector3(0.1f, 1, 0), cube.CalculateLineIntersection(Vector3.Zero, new Vector3(0.1f, 1, 0)));
            Assert.Equal(Vector3.Zero, cube.CalculateLineIntersection(Vector3.One, Vector3.Zero));
        }

        [Fact]
        public void VectorD3_Arithmetic()
        {
            var a = new VectorD3(1, 2, 3);
            var b = new VectorD3(4, 5, 6);

            Assert.Equal(new VectorD3(5, 7, 9), a + b);
            Assert.Equal(new VectorD3(-3, -3, -3), a - b);
            Assert.Equal(new VectorD3(-1, -2, -3), -a);
            Assert.Equal(new VectorD3(2, 4, 6), a * 2);
            // A float vector is added component by component into the double vector.
            Assert.Equal(new VectorD3(1.5, 2, 3), a + new Vector3(0.5f, 0, 0));
            // Floats near 1234567 are spaced 0.125 apart, so the cast rounds 1234567.89 to the
            // nearest step, 1234567.875.
            Assert.Equal(new Vector3(1234567.875f, 0, 0), (Vector3)new VectorD3(1234567.89, 0, 0));
            // Equality follows double comparison, under which NaN never equals NaN.
            Assert.False(new VectorD3(double.NaN, 0, 0) == new VectorD3(double.NaN, 0, 0));
        }

        [Fact]
        public void ColorDtoAndMaterial_CompareByValue()
        {
            Assert.Equal(ColorDto.EMPTY, default(ColorDto));
            Assert.NotEqual(ColorDto.EMPTY, new ColorDto { A = 255 });
            Assert.Equal(new ColorDto { R = 1, G = 2 }.GetHashCode(), new ColorDto { R = 1, G = 2 }.GetHashCode());
            // ToString gives R, G, B and A in that order, separated by semicolons.
            Assert.Equal("(255; 128; 0; 255)", new ColorDto { R = 255, G = 128, A = 255 }.ToString());

            // The one-argument constructor gives a material equal, for both == and the hash, to
            // one built with null first and 0 last; the last value takes part in equality.
            Assert.True(new Material("Beton") == new Material(null, "Beton", 0));
            Assert.Equal(new Material("Beton").GetHashCode(), new Material(null, "Beton", 0).GetHashCode());
            Assert.True(new Material("Beton", 0.2f) != new Material("Beton", 0.3f));
            // The first argument also takes part in equality.
            Assert.NotEqual(new Material("A", "Beton", 0), new Material("B", "Beton", 0));
        }

        [Fact]
        public void DocumentUploadPrecheckResult_AllSuccess()
        {
            var ok = new DocumentUploadPrecheckResultDto.Result("a.pdf") { Success = true };
            // Success is not set, so this result counts as failed.
            var failed = new DocumentUploadPrecheckResultDto.Result("b.pdf");

            // With no results at all, AllSuccess is true.
            Assert.True(new DocumentUploadPrecheckResultDto().AllSuccess);
            Assert.True(new DocumentUploadPrecheckResultDto { PrecheckResults = new[] { ok, ok } }.AllSuccess);
            Assert.False(new DocumentUploadPrecheckResultDto { PrecheckResults = new[] { ok, failed } }.AllSuccess);
        }

        [Fact]
        public void NovaAvaExport_ToString_LeavesOutTheCredentials()
        {
            var text = new NovaAvaExportDto { ProjectId = "p1", Tenant = "tenant-7", Key = "secret-key", NovaAvaProjectId = 42 }.ToString();

            Assert.Contains("p1", text);
            Assert.Contains("42", text);
            // ToString leaves out both Tenant and Key.
            Assert.DoesNotContain("tenant-7", text);
            Assert.DoesNotContain("secret-key", text);
        }

        [Fact]
        public void ModelFilePreview_IsSameKind_IgnoresCase()
        {
            var preview = new ModelFilePreviewDto { Discipline = "ARC", Building = "B1", Floor = "EG" };

            Assert.True(preview.IsSameKind("arc", "b1", "eg"));
            Assert.False(preview.IsSameKind("arc", "b1", "OG1"));
        }
    }
}
