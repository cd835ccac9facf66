/*
 * Supplies the custom MessagePack formatters for MeshDto, Vector3, VectorD3 and Matrix4x4, and
 * returns null for every other type so a composite resolver can fall back to its next resolver.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using MessagePack;
using MessagePack.Formatters;

namespace Cyritor.Shared.MsgPack
{
    public class CyritorMessagePackResolver : IFormatterResolver
    {
        public static IFormatterResolver Instance = new CyritorMessagePackResolver();

        public IMessagePackFormatter<T> GetFormatter<T>()
        {
            return FormatterCache<T>.Formatter;
        }

        /// <summary>
        /// The static constructor runs once per closed T, so the map lookup and cast happen on the
        /// first request for each type, and later calls read a cached field.
        /// </summary>
        private static class FormatterCache<T>
        {
            public static readonly IMessagePackFormatter<T> Formatter;

            static FormatterCache()
            {
                Formatter = (IMessagePackFormatter<T>) CyritorMessagePackResolverHelper.GetFormatter(typeof(T));
            }
        }

        internal static class CyritorMessagePackResolverHelper
        {
            private static readonly Dictionary<Type, object> formatterMap = new Dictionary<Type, object>()
            {
                {typeof(MeshDto), MeshDtoFormatter.Instance},
                {typeof(Vector3), Vector3Formatter.Instance},
                {typeof(VectorD3), VectorD3Formatter.Instance},
                {typeof(Matrix4x4), Matrix4x4Formatter.Instance},
            };

            internal static object GetFormatter(Type t)
            {
                // Unmapped types give null, and casting null in the cache above still succeeds.
                return formatterMap.TryGetValue(t, out object formatter) ? formatter : null;
            }
        }
    }
}
