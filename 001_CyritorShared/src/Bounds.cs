using System;
using System.Numerics;
using MessagePack;
using Serilog;

namespace Cyritor.Shared {
  /// <summary>
  /// Axis-aligned box kept as center and full size. The Min and Max values are derived from these
  /// and are not serialised.
  /// </summary>
  [MessagePackObject]
  public struct Bounds : IEquatable<Bounds> {
    [Key(0)]
    public Vector3 Center { get; set; }

    [Key(1)]
    public Vector3 Size { get; set; }

    public Bounds(Vector3 center, Vector3 size) {
      this.Center = center;
      this.Size = size;
    }

    /// <summary>
    /// Example: min (0,0,0) and max (4,2,6) give Size (4,2,6) and Center (2,1,3). If a max is below
    /// its min, that Size component is negative, and IsInBounds then rejects every point.
    /// </summary>
    public Bounds(float minX, float minY, float minZ, float maxX, float maxY, float maxZ) {
      this.Size = new Vector3(maxX - minX, maxY - minY, maxZ - minZ);
      this.Center = new Vector3(minX + (this.Size.X * 0.5f), minY + (this.Size.Y * 0.5f), minZ + (this.Size.Z * 0.5f));
    }

    [IgnoreMember] public float MinX => this.Center.X - this.Size.X * 0.5f;

    [IgnoreMember] public float MinY => this.Center.Y - this.Size.Y * 0.5f;

    [IgnoreMember] public float MinZ => this.Center.Z - this.Size.Z * 0.5f;

    [IgnoreMember] public float MaxX => this.Center.X + this.Size.X * 0.5f;

    [IgnoreMember] public float MaxY => this.Center.Y + this.Size.Y * 0.5f;

    [IgnoreMember] public float MaxZ => this.Center.Z + this.Size.Z * 0.5f;

    public bool IsInBounds(Vector3 point) {
      if (point.X > this.MaxX || point.X < this.MinX)
        return false;
      if (point.Y > this.MaxY || point.Y < this.MinY)
        return false;
      if (point.Z > this.MaxZ || point.Z < this.MinZ)
        return false;

      return true;
    }

    /// <summary>
    /// Faces are tried in the order +X, -X, +Y, -Y, +Z, -Z. The nearest face lying ahead of point
    /// along direction wins. Logs and returns Vector3.Zero when none does.
    /// </summary>
    public Vector3 CalculateLineIntersection(Vector3 point, Vector3 direction) {
      Vector3[] intersections = new[] {
        new Vector3(Size.X*0.5f, 0,0),
        new Vector3(-Size.X*0.5f, 0,0),
        new Vector3(0, Size.Y*0.5f, 0),
        new Vector3(0, -Size.Y*0.5f, 0),
        new Vector3(0, 0, Size.Z*0.5f),
        new Vector3(0, 0, -Size.Z*0.5f)
      };

      float? nearest = null;
      foreach (var intersection in intersections) {
        var planePoint = Center + intersection;
        var planeNormal = intersection;
        var plane = PlaneIntersection(planePoint, planeNormal, point, direction);
        if (plane != null && plane > 0 && (nearest == null || plane < nearest))
          nearest = plane;
      }

      if (nearest != null)
        return point + direction * nearest.Value;

      Log.Information("Cuboid-Line Intersection failed");
      return Vector3.Zero;
    }

    /// Instersection of a plane and a line
    /// <param name="planeOrigin">a random point on the plane</param>
    /// <param name="planeNormal">the normal vector of the plane</param>
    /// <param name="lineOrigin">a random point on the line</param>
    /// <param name="lineDirection">the direction vector of the line</param>
    /// <returns>the distance to add to the linOrigin with lineDirection to get the intersection point </returns>
    private float? PlaneIntersection(in Vector3 planeOrigin, in Vector3 planeNormal, in Vector3 lineOrigin,
      in Vector3 lineDirection) {
      // Zero when the line runs parallel to the plane. A zero Size component also yields a zero
      // normal, so that face is skipped.
      var d90 = Vector3.Dot(lineDirection, planeNormal);
      if (d90 == 0) return null; // no intersection

      var d = Vector3.Dot(planeOrigin - lineOrigin, planeNormal);
      // Example: plane through (1,0,0) with normal (1,0,0), line from the origin along (1,0,0): d
      // = 1, d90 = 1, distance 1.
      var param = d / d90;
      return param;
    }

    public override bool Equals(object obj) {
      if (obj is Bounds bnd) {
        return this.Equals(bnd);
      }

      return false;
    }

    public override int GetHashCode()
      => HashCode.Combine(this.Center, this.Size);

    public bool Equals(Bounds other)
      => this.Center.Equals(other.Center) && this.Size.Equals(other.Size);

    static public bool operator ==(Bounds left, Bounds right) {
      return left.Equals(right);
    }

    static public bool operator !=(Bounds left, Bounds right) {
      return !(left == right);
    }
  }
}
