/*
 * Encodes VectorD3 as a MessagePack array of three doubles, X, Y and Z, and decodes that layout
 * back, like the Vector3 formatter but with double precision.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace Cyritor.Shared.MsgPack
{
    public sealed class VectorD3Formatter : IMessagePackFormatter<VectorD3>
    {
        public static readonly VectorD3Formatter Instance = new VectorD3Formatter();

        public void Serialize(ref MessagePackWriter writer, VectorD3 value, MessagePackSerializerOptions options)
        {
            writer.WriteArrayHeader(3);

            writer.Write(value.X);
            writer.Write(value.Y);
            writer.Write(value.Z);
        }

        public VectorD3 Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.IsNil)
            {
                // A nil token throws rather than yielding a value.
                throw new InvalidOperationException("reader is null, struct not supported");
            }

            // Reads three doubles after the header without checking its length.
            reader.ReadArrayHeader();

            double x = reader.ReadDouble();
            double y = reader.ReadDouble();
            double z = reader.ReadDouble();
            return new VectorD3(x, y, z);
        }
    }
}
