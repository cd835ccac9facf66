/*
 * Lets System.Net.Http formatting read and write the application/msgpack media type with
 * MessagePack. It uses the shared uncompressed options so the custom formatters apply. It claims
 * every type for reading and writing, so content negotiation picks it by media type alone.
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
    public class MessagePackFormatter : MediaTypeFormatter
    {
        public static string MediaType => "application/msgpack";

        public MessagePackFormatter()
        {
            // Registers the media type that content negotiation matches against Content-Type or
            // Accept headers.
            SupportedMediaTypes.Add(new MediaTypeHeaderValue(MediaType));
        }

        public override async Task<object> ReadFromStreamAsync(
            System.Type type,
            Stream readStream,
            System.Net.Http.HttpContent content,
            IFormatterLogger formatterLogger,
            CancellationToken cancellationToken)
        {
            // type comes from the caller, so the non-generic API picks the formatter for that
            // runtime type.
            return await MessagePackSerializer.DeserializeAsync(type, readStream, MsgPack.UncompressedOptions, cancellationToken);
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
                MsgPack.UncompressedOptions,
                cancellationToken);
        }

        public override bool CanReadType(System.Type type) => true;

        public override bool CanWriteType(System.Type type) => true;
    }
}
