/*
 * Double-precision 3D vector that MessagePack serializes and that is marked [Serializable]. It
 * provides arithmetic operators, an explicit narrowing cast to System.Numerics.Vector3, and value
 * equality. Each operator forwards to a named static method, and every operation returns a new
 * vector.
 */
using System;
using MessagePack;

namespace Cyritor.Shared {
  [Serializable]
  [MessagePackObject]
  public struct VectorD3 : IEquatable<VectorD3> {
    /// <summary>
    /// Min and Max set every axis to the lowest and highest double; Zero is the origin.
    /// </summary>
    public static readonly VectorD3 Min = new VectorD3(double.MinValue, double.MinValue, double.MinValue);
    public static readonly VectorD3 Max = new VectorD3(double.MaxValue, double.MaxValue, double.MaxValue);
    public static readonly VectorD3 Zero = new VectorD3(0,0,0);

    public VectorD3(double x, double y, double z) {
      X = x;
      Y = y;
      Z = z;
    }

    [Key(0)]
    public double X { get; set; }

    [Key(1)]
    public double Y { get; set; }

    [Key(2)]
    public double Z { get; set; }

    /// <summary>
    /// The cast is explicit because each axis is narrowed to float and loses precision. For
    /// example, 1234567.891 becomes 1234567.875.
    /// </summary>
    public static explicit operator System.Numerics.Vector3(VectorD3 v) {
      return new System.Numerics.Vector3((float)v.X, (float)v.Y, (float)v.Z);
    }

    static public bool operator ==(VectorD3 left, VectorD3 right) {
      return left.Equals(right);
    }

    static public bool operator !=(VectorD3 left, VectorD3 right) {
      return !(left == right);
    }

    static public VectorD3 operator +(VectorD3 left, VectorD3 right) {
      return Add(left, right);
    }

    /// <summary>
    /// Mixed addition widens each float component of right to double, so a single-precision offset
    /// can move a double position.
    /// </summary>
    static public VectorD3 operator +(VectorD3 left, System.Numerics.Vector3 right) {
      return Add(left, right);
    }

    static public VectorD3 operator -(VectorD3 left, VectorD3 right) {
      return Subtract(left, right);
    }

    static public VectorD3 operator -(VectorD3 left) {
      return Negate(left);
    }

    static public VectorD3 operator *(VectorD3 v, double f) {
      return Multiply(v, f);
    }

    static public VectorD3 Add(VectorD3 left, VectorD3 right) {
      return new VectorD3(left.X + right.X, left.Y + right.Y, left.Z + right.Z);
    }

    static public VectorD3 Add(VectorD3 left, System.Numerics.Vector3 right) {
      return new VectorD3(left.X + right.X, left.Y + right.Y, left.Z + right.Z);
    }

    static public VectorD3 Subtract(VectorD3 left, VectorD3 right) {
      return new VectorD3(left.X - right.X, left.Y - right.Y, left.Z - right.Z);
    }

    static public VectorD3 Multiply(VectorD3 v, double f) {
      return new VectorD3(v.X * f, v.Y * f, v.Z * f);
    }

    static public VectorD3 Negate(VectorD3 v) {
      return new VectorD3(-v.X, -v.Y, -v.Z);
    }

    /// <summary>
    /// Unboxes the value and uses ==, which ends up in Equals(VectorD3).
    /// </summary>
    public override bool Equals(object obj) {
      if (obj is VectorD3 vector) {
        return vector == this;
      }

      return false;
    }

    /// <summary>
    /// XORs the axis hashes, with Y shifted by 4 bits and Z by 8, so swapping axes usually changes
    /// the hash. Bits shifted out at the top are dropped.
    /// </summary>
    public override int GetHashCode() {
      unchecked {
        return this.X.GetHashCode() ^ (this.Y.GetHashCode() << 4) ^ (this.Z.GetHashCode() << 8);
      }
    }

    /// <summary>
    /// Compares each axis exactly with ==. As a result, 0.0 equals -0.0, and a vector with a NaN
    /// axis is never equal to itself.
    /// </summary>
    public bool Equals(VectorD3 other) =>
      this.X == other.X && this.Y == other.Y && this.Z == other.Z;
  }
}
