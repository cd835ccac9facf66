using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using MessagePack;

namespace Cyritor.Shared.Interfaces.Wrapper
{
    public interface IMessagePackSerializerWrapper
    {
        ValueTask<object> DeserializeAsync(Type type, Stream stream, MessagePackSerializerOptions options = null,
            CancellationToken cancellationToken = default);

        Task SerializeAsync(Type type, Stream stream, object value,
            MessagePackSerializerOptions options = null,
            CancellationToken cancellationToken = default);

        ValueTask<T> DeserializeAsync<T>(Stream stream, MessagePackSerializerOptions options,
            CancellationToken cancellationToken = default);
    }
}
