using System;
using System.Diagnostics.CodeAnalysis;
using Cyritor.Shared.Interfaces.Wrapper;

namespace Cyritor.Shared.Wrapper
{
/// <summary>
/// Excluded from code coverage, as it is just a wrapper for calling a static method, with no testable behavior
/// </summary>
[ExcludeFromCodeCoverage]
public class DateTimeWrapper : IDateTimeWrapper
{
/// <summary>
/// <inheritdoc cref="IDateTimeWrapper.UtcNow"/>
/// </summary>
public DateTime UtcNow
{
// Returns the clock at each read, so two reads within one operation can differ; capture once when
// a single instant is needed.
get { return DateTime.UtcNow; }
}
}
}
