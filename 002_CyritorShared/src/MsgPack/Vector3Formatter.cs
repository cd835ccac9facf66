/*
 * Encodes Vector3 as a MessagePack array of three single-precision floats, X, Y and Z, and decodes
 * that layout back.
 */
using System;
using System.Numerics;
using MessagePack;
using MessagePack.Formatters;

namespace Cyritor.Shared.MsgPack
{
    public sealed class Vector3Formatter : IMessagePackFormatter<Vector3>
    {
        public static readonly Vector3Formatter Instance = new Vector3Formatter();

        public void Serialize(ref MessagePackWriter writer, Vector3 value, MessagePackSerializerOptions options)
        {
            writer.WriteArrayHeader(3);

            writer.Write(value.X);
            writer.Write(value.Y);
            writer.Write(value.Z);
        }

        public Vector3 Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Vector3 is a struct and cannot represent nil, so a nil token throws instead of
            // returning a value.
            if (reader.IsNil)
            {
                throw new InvalidOperationException("reader is null, struct not supported");
            }
            
            // The array length is read but not checked, and exactly three floats are read after
            // it.
            reader.ReadArrayHeader();

            float x = reader.ReadSingle();
            float y = reader.ReadSingle();
            float z = reader.ReadSingle();
            return new Vector3(x, y, z);
        }
    }
}
