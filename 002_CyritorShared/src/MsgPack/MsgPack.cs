/*
 * Holds the shared MessagePack serializer options: a resolver that tries the custom formatters
 * before the standard ones, and an uncompressed and an Lz4BlockArray-compressed variant built from
 * it. It also holds the media type names that match each variant.
 */
using MessagePack;
using MessagePack.Resolvers;

namespace Cyritor.Shared.MsgPack
{
    public static class MsgPack
    {
        public const string MediaType = "application/msgpack";
        public const string MediaTypeCompressed = "application/msgpackcompressed";

        public static bool UseCompression { get; set; } = true;

        /// <summary>
        /// Order matters: CyritorMessagePackResolver returns null for types it does not map, and
        /// the composite then asks StandardResolver.
        /// </summary>
        private static readonly IFormatterResolver s_resolver = CompositeResolver.Create(
            CyritorMessagePackResolver.Instance, // my formatters
            StandardResolver.Instance
        );

        private static readonly MessagePackSerializerOptions s_uncompressedOptions =
            MessagePackSerializerOptions.Standard.WithResolver(s_resolver);

        private static readonly MessagePackSerializerOptions s_compressedOptions =
            s_uncompressedOptions.WithCompression(MessagePackCompression.Lz4BlockArray);

        public static MessagePackSerializerOptions UncompressedOptions => s_uncompressedOptions;
        public static MessagePackSerializerOptions CompressedOptions => s_compressedOptions;

        /// <summary>
        /// Static initializers run in textual order, so UseCompression already holds true here, and
        /// both this field and UsedMediaType start as the compressed choices.
        /// </summary>
        public static MessagePackSerializerOptions Options = UseCompression ? s_compressedOptions : s_uncompressedOptions;

        public static string UsedMediaType = UseCompression ? MediaTypeCompressed : MediaType;
    }
}
