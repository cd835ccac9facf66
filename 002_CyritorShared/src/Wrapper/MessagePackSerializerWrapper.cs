/*
 * Forwards stream-based asynchronous MessagePack serialization and deserialization to the static
 * serializer behind an interface, returning its tasks unawaited so errors surface when the caller
 * awaits.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using MessagePack;
using Cyritor.Shared.Interfaces.Wrapper;

namespace Cyritor.Shared.Wrapper
{
[ExcludeFromCodeCoverage]
public class MessagePackSerializerWrapper : IMessagePackSerializerWrapper
{
/// <summary>
/// A null options value makes the library fall back to its default options.
/// </summary>
public ValueTask<object> DeserializeAsync(Type type, Stream stream, MessagePackSerializerOptions options = null,
CancellationToken cancellationToken = default)
{
return MessagePackSerializer.DeserializeAsync(type, stream, options, cancellationToken);
}

public Task SerializeAsync(Type type, Stream stream, object value,
MessagePackSerializerOptions options = null,
CancellationToken cancellationToken = new CancellationToken())
{
return MessagePackSerializer.SerializeAsync(type, stream, value, options, cancellationToken);
}

/// <summary>
/// Unlike the other overloads, options has no default here, so every caller must pass it, even as
/// null.
/// </summary>
public ValueTask<T> DeserializeAsync<T>(Stream stream, MessagePackSerializerOptions options,
CancellationToken cancellationToken = default)
{
return MessagePackSerializer.DeserializeAsync<T>(stream, options, cancellationToken);
}
}
}
