/*
 * Holds mesh geometry (vertices, normals, triangle index arrays, a wireframe index array and
 * colors) as a MessagePack struct, plus four UV channels kept out of serialization. Equals, both
 * operators and GetHashCode all cover the same nine members.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using MessagePack;

namespace Cyritor.Shared
{
    [MessagePackObject]
    public struct MeshDto : IEquatable<MeshDto>
    {
        [Key(0)]
        public Vector3[] Vertices { get; set; }
        [Key(1)]
        public Vector3[] Normals { get; set; }
        [Key(2)]
        public int[][] Triangles { get; set; }
        [Key(3)]
        public int[] Wireframe { get; set; }
        [Key(4)]
        public IReadOnlyList<ColorDto> Colors { get; set; }
        /// <summary>
        /// IgnoreMember keeps the UV channels out of the payload, so after deserialization they are
        /// null.
        /// </summary>
        [IgnoreMember] public IReadOnlyList<Vector2> UV { get; set; }
        [IgnoreMember] public IReadOnlyList<Vector2> UV2 { get; set; }
        [IgnoreMember] public IReadOnlyList<Vector2> UV3 { get; set; }
        [IgnoreMember] public IReadOnlyList<Vector2> UV4 { get; set; }

        #region Base

        public override bool Equals(object obj)
        {
            return obj is MeshDto f && Equals(f);
        }

        public bool Equals(MeshDto other)
        {
            // The default comparer checks arrays and List<T> by reference, not content: two meshes
            // built from separate but identical arrays are unequal, while copies of one struct
            // sharing the same arrays are equal.
            return EqualityComparer<IReadOnlyList<Vector3>>.Default.Equals(Vertices, other.Vertices) &&
                   EqualityComparer<IReadOnlyList<Vector3>>.Default.Equals(Normals, other.Normals) &&
                   EqualityComparer<IReadOnlyList<int[]>>.Default.Equals(Triangles, other.Triangles) &&
                   EqualityComparer<IReadOnlyList<int>>.Default.Equals(Wireframe, other.Wireframe) &&
                   EqualityComparer<IReadOnlyList<ColorDto>>.Default.Equals(Colors, other.Colors) &&
                   EqualityComparer<IReadOnlyList<Vector2>>.Default.Equals(UV, other.UV) &&
                   EqualityComparer<IReadOnlyList<Vector2>>.Default.Equals(UV2, other.UV2) &&
                   EqualityComparer<IReadOnlyList<Vector2>>.Default.Equals(UV3, other.UV3) &&
                   EqualityComparer<IReadOnlyList<Vector2>>.Default.Equals(UV4, other.UV4);
        }

        public override int GetHashCode()
        {
            // HashCode.Add uses each member's own hash, which for arrays is reference-based and so
            // matches Equals; System.HashCode is seeded per process, so results differ between
            // runs and must not be stored.
            var hashCode = new HashCode();
            hashCode.Add(Vertices);
            hashCode.Add(Normals);
            hashCode.Add(Triangles);
            hashCode.Add(Wireframe);
            hashCode.Add(Colors);
            hashCode.Add(UV);
            hashCode.Add(UV2);
            hashCode.Add(UV3);
            hashCode.Add(UV4);
            return hashCode.ToHashCode();
        }

        #endregion

        #region Operators

        public static bool operator ==(MeshDto left, MeshDto right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(MeshDto left, MeshDto right)
        {
            return !(left == right);
        }

        #endregion
    }
}
