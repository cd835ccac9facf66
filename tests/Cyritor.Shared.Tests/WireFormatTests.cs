/*
 * Round-trips the shared DTOs and the vector, matrix and mesh types through the MessagePack
 * options in MsgPack.MsgPack, and through the HTTP media-type formatters. RoundTrip serializes and
 * deserializes with the same options. SerializeOnBigEndianHost builds mesh bytes by hand, so the
 * mesh formatter is checked against a fixed byte layout as well as against its own output. Each
 * test builds a value, sends it through one path and compares the fields that come back.
 */
using System;
using System.Buffers;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Numerics;
using System.Threading.Tasks;
using Cyritor.Shared;
using Cyritor.Shared.Ifc;
using Cyritor.Shared.Issues;
using Cyritor.Shared.MsgPack;
using Cyritor.Shared.PersistDto;
using Cyritor.Shared.Services;
using Cyritor.Shared.SmartView;
using MessagePack;
using Xunit;

namespace Cyritor.Shared.Tests
{
    public class WireFormatTests
    {
        private static T RoundTrip<T>(T value, MessagePackSerializerOptions options = null)
        {
            // With no options given, the default MsgPack.MsgPack.Options are used for both
            // directions, so any mismatch shows up as a changed value.
            options ??= MsgPack.MsgPack.Options;
            return MessagePackSerializer.Deserialize<T>(MessagePackSerializer.Serialize(value, options), options);
        }

        /// <summary>
        /// The bytes that MeshDtoFormatter writes on a big-endian host.
        /// </summary>
        private static byte[] SerializeOnBigEndianHost(MeshDto mesh)
        {
            var buffer = new ArrayBufferWriter<byte>();
            var writer = new MessagePackWriter(buffer);
            // The header and the false flag after it are written in the form MeshDtoFormatter
            // expects before the vertex data.
            writer.WriteExtensionFormatHeader(new ExtensionHeader(40, 0));
            writer.Write(false);
            foreach (var block in new[] { mesh.Vertices, mesh.Normals })
            {
                // Each block starts with its byte count, three four-byte floats per vector, so 3
                // vertices give 36.
                writer.Write(block.Length * 12);
                foreach (var value in block.SelectMany(v => new[] { v.X, v.Y, v.Z }))
                {
                    var bytes = new byte[4];
                    // The floats are written big-endian whatever the host's byte order, so the
                    // reader must swap them on a little-endian host.
                    BinaryPrimitives.WriteSingleBigEndian(bytes, value);
                    writer.WriteRaw(bytes);
                }
            }

            // Only the triangle count is written; the wireframe array is appended after the
            // triangles and has no count of its own.
            writer.Write(mesh.Triangles.Length);
            foreach (var indices in mesh.Triangles.Append(mesh.Wireframe))
            {
                writer.WriteArrayHeader(indices.Length);
                foreach (var index in indices)
                {
                    // The index width follows the vertex count. Above 65535 each index is a
                    // MessagePack integer, above 255 it is two raw bytes with the high byte first,
                    // and otherwise it is one byte. With 300 vertices, index 299 is written as
                    // 0x01, 0x2B.
                    if (mesh.Vertices.Length > ushort.MaxValue)
                        writer.Write(index);
                    else if (mesh.Vertices.Length > byte.MaxValue)
                        writer.WriteRaw(new[] { (byte)(index >> 8), (byte)index });
                    else
                        writer.WriteRaw(new[] { (byte)index });
                }
            }

            // Flush moves the writer's buffered bytes into the buffer, and WrittenSpan would miss
            // them without it.
            writer.Flush();
            return buffer.WrittenSpan.ToArray();
        }

        [Theory]
        [InlineData(3)]
        [InlineData(300)]
        [InlineData(70000)]
        public void MeshDto_RoundTrip_KeepsIndicesForEachIndexWidth(int vertexCount)
        {
            // The triangles use vertexCount - 1, so the largest index needs the full width; the
            // three counts cover the one-byte, two-byte and integer cases.
            var vertices = Enumerable.Range(0, vertexCount).Select(i => new Vector3(i, -i, i * 0.5f)).ToArray();
            var mesh = new MeshDto
            {
                Vertices = vertices,
                Normals = vertices.Select(v => Vector3.UnitZ).ToArray(),
                Triangles = new[] { new[] { 0, 1, vertexCount - 1 }, new[] { vertexCount - 1, 2, 1 } },
                Wireframe = new[] { 0, vertexCount - 1 },
            };

            // Both the formatter's own output and the hand-built big-endian bytes must decode to
            // the same mesh.
            foreach (var result in new[] { RoundTrip(mesh), MessagePackSerializer.Deserialize<MeshDto>(SerializeOnBigEndianHost(mesh), MsgPack.MsgPack.UncompressedOptions) })
            {
                Assert.Equal(mesh.Vertices, result.Vertices);
                Assert.Equal(mesh.Normals, result.Normals);
                Assert.Equal(mesh.Triangles, result.Triangles);
                Assert.Equal(mesh.Wireframe, result.Wireframe);
            }
        }

        [Fact]
        public void VectorFormatters_RoundTrip_AndRejectNil()
        {
            var matrix = new Matrix4x4(1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16);
            Assert.Equal(new Vector3(1.5f, -2, 3), RoundTrip(new Vector3(1.5f, -2, 3)));
            Assert.Equal(new VectorD3(1234567.89, -2, 1e-9), RoundTrip(new VectorD3(1234567.89, -2, 1e-9)));
            Assert.Equal(matrix, RoundTrip(matrix));

            // A lone nil byte stands where a struct is expected. Each formatter must reject it,
            // and the serializer wraps that InvalidOperationException.
            var nil = new byte[] { MessagePackCode.Nil };
            var options = MsgPack.MsgPack.UncompressedOptions;
            Assert.IsType<InvalidOperationException>(Assert.Throws<MessagePackSerializationException>(() => MessagePackSerializer.Deserialize<Vector3>(nil, options)).InnerException);
            Assert.IsType<InvalidOperationException>(Assert.Throws<MessagePackSerializationException>(() => MessagePackSerializer.Deserialize<VectorD3>(nil, options)).InnerException);
            Assert.IsType<InvalidOperationException>(Assert.Throws<MessagePackSerializationException>(() => MessagePackSerializer.Deserialize<Matrix4x4>(nil, options)).InnerException);
        }

        [Fact]
        public void IfcPropertyDto_Union_KeepsTheSubtype()
        {
            // Serializing as the base type IfcPropertyDto makes the union tag carry the subtype,
            // and the cast fails if it is lost.
            var text = (IfcStringPropertyDto)RoundTrip<IfcPropertyDto>(new IfcStringPropertyDto { Name = "Height", Value = "3.5", Unit = "m" });
            var relation = (IfcRelationPropertyDto)RoundTrip<IfcPropertyDto>(new IfcRelationPropertyDto { Name = "Walls", GlobalIds = new[] { "g1", "g2" } });

            Assert.Equal(("Height", "3.5", "m"), (text.Name, text.Value, text.Unit));
            Assert.Equal("Walls", relation.Name);
            Assert.Equal(new[] { "g1", "g2" }, relation.GlobalIds);
        }

        [Fact]
        public void KeyedDtos_RoundTrip()
        {
            // Nested collections, booleans and the generic PropertyUpdate wrapper must survive the
            // keyed layout.
            var company = RoundTrip(new CompanyDto { Id = "c1", Name = "Bau AG", UserPreviews = new[] { new CollaboratorDto { Id = "u1" } }, UserLimit = 5 });
            var create = RoundTrip(new CreateSmartViewDto { Name = "EG", ModelFileIds = new[] { "m1" }, ProjectId = "p1", IsPrivate = true });
            var update = RoundTrip(new UpdateSmartViewDto { Id = "s1", Name = "OG" });
            var entry = RoundTrip(new PersistPropertyListEntryDto { Id = "e1", Values = new Classes.PropertyUpdate<List<string>> { Value = new List<string> { "x" } } });

            Assert.Equal(("c1", "Bau AG", "u1", 5), (company.Id, company.Name, company.UserPreviews.Single().Id, company.UserLimit));
            Assert.Equal(("EG", "m1", "p1", true), (create.Name, create.ModelFileIds.Single(), create.ProjectId, create.IsPrivate));
            Assert.Equal(("s1", "OG"), (update.Id, update.Name));
            Assert.Equal(("e1", "x"), (entry.Id, entry.Values.Value.Single()));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public async Task MessagePackFormatters_WriteAndReadThroughHttpContent(bool compressed)
        {
            // The same test runs for both formatters, which differ in media type and in the
            // options used for the body.
            MediaTypeFormatter formatter = compressed ? new MessagePackFormatterCompressed() : new MessagePackFormatter();
            var issue = new IssueDto { Id = "i1", Title = "Leak", Hint = new Vector3(1, 2, 3), Tags = new[] { "a" } };

            var content = new ObjectContent<IssueDto>(issue, formatter);
            var bytes = await content.ReadAsByteArrayAsync();
            // Reading uses the whole BaseApiService.MediaTypeFormatters list, so the formatter is
            // chosen from the content type header.
            var result = await content.ReadAsAsync<IssueDto>(BaseApiService.MediaTypeFormatters);

            Assert.Equal(compressed ? MsgPack.MsgPack.MediaTypeCompressed : MsgPack.MsgPack.MediaType, content.Headers.ContentType.MediaType);
            // The raw body decodes only with the options that match its compression.
            Assert.Equal(issue.Hint, MessagePackSerializer.Deserialize<IssueDto>(bytes, compressed ? MsgPack.MsgPack.CompressedOptions : MsgPack.MsgPack.UncompressedOptions).Hint);
            Assert.Equal((issue.Id, issue.Title, issue.Hint, "a"), (result.Id, result.Title, result.Hint, result.Tags.Single()));
        }
    }
}
