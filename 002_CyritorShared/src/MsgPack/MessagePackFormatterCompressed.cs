/*
 * Same as the plain MessagePack media type formatter, but for application/msgpackcompressed. It
 * writes and reads with the options that add Lz4BlockArray compression on top of the shared
 * resolver, so both ends have to use this media type.
 */
using System.IO;
using System.Net;
using System.Net.Http.Formatting;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using MessagePack;

namespace Cyritor.Shared.MsgPack
{
    public class MessagePackFormatterCompressed : MediaTypeFormatter
    {
        public static string MediaType => "application/msgpackcompressed";

        public MessagePackFormatterCompressed()
        {
            SupportedMediaTypes.Add(new MediaTypeHeaderValue(MediaType));
        }

        public override async Task<object> ReadFromStreamAsync(
            System.Type type,
            Stream readStream,
            System.Net.Http.HttpContent content,
            IFormatterLogger formatterLogger,
            CancellationToken cancellationToken)
        {
            // CompressedOptions add Lz4BlockArray compression to the same resolver chain, so the
            // custom formatters still apply.
            return await MessagePackSerializer.DeserializeAsync(type, readStream, MsgPack.CompressedOptions, cancellationToken);
        }

        public override Task WriteToStreamAsync(
            System.Type type,
            object value,
            Stream writeStream,
            System.Net.Http.HttpContent content,
            TransportContext transportContext,
            CancellationToken cancellationToken)
        {
            return MessagePackSerializer.SerializeAsync(type,
                writeStream,
                value,
                MsgPack.CompressedOptions,
                cancellationToken);
        }

        /// <summary>
        /// Accepts every type, so selection depends only on the media type.
        /// </summary>
        public override bool CanReadType(System.Type type) => true;

        public override bool CanWriteType(System.Type type) => true;
    }
}
