/*
 * Serializes MeshDto as a MessagePack extension holding raw memory: a byte-order flag, vertex and
 * normal arrays copied byte for byte, then triangle and wireframe index arrays whose element width
 * depends on the vertex count. Deserialize reads the fields in the same order, because the vertex
 * count it has just read decides how wide each index is. The floats and the narrow indices are
 * byte-swapped when the writer's byte order differs from the reading host's.
 */
using System;
using System.Buffers;
using System.Numerics;
using System.Runtime.InteropServices;
using MessagePack;
using MessagePack.Formatters;

namespace Cyritor.Shared.MsgPack
{
    public sealed class MeshDtoFormatter : IMessagePackFormatter<MeshDto>
    {
        private const sbyte MeshDtoExtensionTypeCode = 40;

        public static readonly MeshDtoFormatter Instance = new MeshDtoFormatter();

        public void Serialize(ref MessagePackWriter writer, MeshDto value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            writer.WriteExtensionFormatHeader(new ExtensionHeader(MeshDtoExtensionTypeCode, 0));
            // Records the writer's byte order so a reader on a host with the other order can
            // reverse the raw floats and narrow indices.
            writer.Write(BitConverter.IsLittleEndian);

            // Normals carry their own size, so their count need not equal the vertex count.
            WriteVector3Array(ref writer, value.Vertices);
            WriteVector3Array(ref writer, value.Normals);

            // The triangle count precedes the triangles, and each triangle is its own index array.
            writer.Write(value.Triangles.Length);
            foreach (int[] triangle in value.Triangles)
            {
                // Every index array uses the vertex count to choose its width, so the reader can
                // choose the same width once it has read the vertices.
                WriteIntArray(ref writer, value.Vertices.Length, triangle);
            }

            WriteIntArray(ref writer, value.Vertices.Length, value.Wireframe);
        }

        public MeshDto Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return default;
            }

            reader.ReadExtensionFormatHeader();
            bool isLittleEndian = reader.ReadBoolean();

            int verticesSize = ReadSize(ref reader);
            // The byte count becomes an element count by dividing by the 12-byte size of Vector3,
            // so 36 bytes give 3 vertices.
            Vector3[] vertices = new Vector3[verticesSize / Marshal.SizeOf<Vector3>()];
            Span<byte> resultVertexAsBytes = MemoryMarshal.Cast<Vector3, byte>(vertices.AsSpan());
            ReadOnlySequence<byte> raw = reader.ReadRaw(verticesSize);
            // The raw bytes are copied straight into the array's memory and stay in the writer's
            // byte order until the conversion below.
            raw.CopyTo(resultVertexAsBytes);

            int normalsSize = ReadSize(ref reader);
            Vector3[] normals = new Vector3[normalsSize / Marshal.SizeOf<Vector3>()];
            Span<byte> resultNormalsAsBytes = MemoryMarshal.Cast<Vector3, byte>(normals.AsSpan());
            raw = reader.ReadRaw(normalsSize);
            raw.CopyTo(resultNormalsAsBytes);

            // ReadSize checks the triangle count against the remaining bytes, which bounds this
            // allocation because each triangle's array header takes at least one byte.
            int trianglesSize = ReadSize(ref reader);
            int[][] triangles = new int[trianglesSize][];
            for (int i = 0; i < triangles.Length; i++)
            {
                triangles[i] = ReadIntArray(ref reader, vertices.Length, isLittleEndian);
            }

            int[] wireframe = ReadIntArray(ref reader, vertices.Length, isLittleEndian);

            // convert endian if needed
            if (isLittleEndian != BitConverter.IsLittleEndian)
            {
                // Runs after the index arrays are read; the spans still view the vertex and normal
                // arrays, so reversing them converts those arrays in place.
                ConvertEndian(ref resultVertexAsBytes);
                ConvertEndian(ref resultNormalsAsBytes);
            }

            var result = new MeshDto
            {
                Vertices = vertices,
                Normals = normals,
                Triangles = triangles,
                Wireframe = wireframe
            };

            return result;
        }

        private static int ReadSize(ref MessagePackReader reader)
        {
            // Reads a MessagePack integer and rejects negatives or sizes beyond the unread part of
            // the buffer before anything is allocated from them.
            int size = reader.ReadInt32();
            EnsureAvailable(ref reader, size);
            return size;
        }

        private static void EnsureAvailable(ref MessagePackReader reader, int size)
        {
            // Example: with 20 bytes left, a size of 24 throws MessagePackSerializationException.
            if (size < 0 || size > reader.Sequence.Length - reader.Consumed)
            {
                throw new MessagePackSerializationException($"Invalid mesh data size {size}.");
            }
        }

        private static void WriteVector3Array(ref MessagePackWriter writer, Vector3[] array)
        {
            // Byte length, not element count: 3 vectors give 36.
            int arraySize = array.Length * Marshal.SizeOf<Vector3>();
            writer.Write(arraySize);

            ReadOnlySpan<byte> arrayBytes = MemoryMarshal.Cast<Vector3, byte>(array.AsSpan());
            // Writes the bytes without a MessagePack bin header; the reader pulls exactly the
            // preceding size with ReadRaw.
            writer.WriteRaw(arrayBytes);
        }

        private static void WriteIntArray(ref MessagePackWriter writer, int verticesLength, int[] array)
        {
            // write array header
            writer.WriteArrayHeader(array.Length);

            // int array size is dependent on verticesLength
            if (verticesLength <= byte.MaxValue)
            {
                // Up to 255 vertices, every index below the count fits in one byte, and the cast
                // keeps only the low byte.
                foreach (int item in array)
                {
                    Span<byte> span = writer.GetSpan(1);
                    span[0] = (byte) item;
                    writer.Advance(1);
                }
            }
            else if (verticesLength <= ushort.MaxValue)
            {
                // Up to 65535 vertices, each index takes two bytes in the writer's host order as
                // BitConverter produces them, so 300 vertices use two bytes per index.
                foreach (int item in array)
                {
                    Span<byte> span = writer.GetSpan(2);
                    var bytes = BitConverter.GetBytes((ushort) item);
                    span[0] = bytes[0];
                    span[1] = bytes[1];
                    writer.Advance(2);
                }
            }
            else
            {
                // Larger meshes write each index as a regular MessagePack integer, which the
                // reader gets back with ReadInt32.
                foreach (int item in array)
                {
                    writer.Write(item);
                }
            }
        }

        /// <summary>
        /// Fills the result through its byte view. The narrow widths set only the low-order bytes
        /// of each 4-byte int as the writer's byte order places them, and the rest stay zero from
        /// allocation.
        /// </summary>
        private static int[] ReadIntArray(ref MessagePackReader reader, int verticesLength, bool isLittleEndian)
        {
            int arraySize = reader.ReadArrayHeader();
            // The count is checked against the remaining bytes, which bounds the allocation
            // because every element takes at least one byte.
            EnsureAvailable(ref reader, arraySize);
            int[] result = new int[arraySize];
            Span<byte> resultAsBytes = MemoryMarshal.Cast<int, byte>(result.AsSpan());

            // int array size is dependent on verticesLength
            if (verticesLength <= byte.MaxValue)
            {
                // One byte goes into the low-order byte of each int slot, which is why the loop
                // steps by 4.
                for (int i = 0; i < resultAsBytes.Length; i+=4)
                {
                    // Example: index 7 from a little-endian writer lands in byte 0 of its slot,
                    // and from a big-endian writer in byte 3, the low-order end in big-endian
                    // layout.
                    resultAsBytes[i + (isLittleEndian ? 0 : 3)] = reader.ReadRaw(1).First.Span[0];
                }
            }
            else if (verticesLength <= ushort.MaxValue)
            {
                for (int i = 0; i < resultAsBytes.Length; i+=4)
                {
                    // With a little-endian writer, index 0x0102 arrives as 02, 01 and fills bytes
                    // 0 and 1. On a big-endian host the later reversal turns 02 01 00 00 into 00
                    // 00 01 02, which reads as 0x0102.
                    resultAsBytes[i + (isLittleEndian ? 0 : 2)] = reader.ReadRaw(1).First.Span[0];
                    resultAsBytes[i + (isLittleEndian ? 1 : 3)] = reader.ReadRaw(1).First.Span[0];
                    // skip the two high-order bytes for each int
                }
            }
            else
            {
                for (int i = 0; i < result.Length; i++)
                {
                    result[i] = reader.ReadInt32();
                }
            }

            // convert endian if needed; MessagePack ints are already in host order
            if (isLittleEndian != BitConverter.IsLittleEndian && verticesLength <= ushort.MaxValue)
            {
                ConvertEndian(ref resultAsBytes);
            }

            return result;
        }

        /// <summary>
        /// Reverses the bytes of each 4-byte float or int. For example, [1,2,3,4,5,6,7,8] becomes
        /// [4,3,2,1,8,7,6,5].
        /// </summary>
        private static void ConvertEndian(ref Span<byte> resultAsBytes)
        {
            // reverse the byte order of each element
            for (int start = 0; start < resultAsBytes.Length; start += 4)
            {
                // Swaps the outer pair and then the inner pair of each 4-byte group; the span
                // length is a multiple of 4 here because it views float or int arrays.
                for (int i = start, l = start + 3; i < l; i++, l--)
                {
                    (resultAsBytes[i], resultAsBytes[l]) = (resultAsBytes[l], resultAsBytes[i]);
                }
            }
        }
    }
}
