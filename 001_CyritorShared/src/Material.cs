/*
 * MessagePack value type that names a material by an optional set, a name and a thickness.
 * Equality and hashing use all three fields.
 */
using System;
using MessagePack;

namespace Cyritor.Shared {
  [MessagePackObject]
  public struct Material : IEquatable<Material> {
    [Key(0)]
    public string Set { get; set; }

    [Key(1)]
    public string Name { get; set; }

    [Key(2)]
    public float Thickness { get; set; }

    /// <summary>
    /// Set defaults to null and Thickness to 0, so Material("x") equals Material(null, "x", 0f).
    /// </summary>
    public Material(string materialName) {
      this.Set = null;
      this.Name = materialName;
      this.Thickness = 0f;
    }

    public Material(string materialName, float thickness) {
      this.Set = null;
      this.Name = materialName;
      this.Thickness = thickness;
    }

    public Material(string set, string name, float thickness) {
      this.Set = set;
      this.Name = name;
      this.Thickness = thickness;
    }

    public override bool Equals(object obj) {
      if (obj is Material color) {
        return this.Equals(color);
      }

      return false;
    }

    /// <summary>
    /// Set and Name compare as ordinal strings through ==, and Thickness by exact float equality.
    /// GetHashCode combines the same three fields, so equal materials hash alike.
    /// </summary>
    public bool Equals(Material other) =>
      this.Set == other.Set && this.Name == other.Name && this.Thickness == other.Thickness;

    public override int GetHashCode() => HashCode.Combine(this.Set, this.Name, this.Thickness);

    static public bool operator ==(Material left, Material right) {
      return left.Equals(right);
    }

    static public bool operator !=(Material left, Material right) {
      return !(left == right);
    }
  }
}
