using System;

namespace Cyritor.Shared.Interfaces.Wrapper
{
    public interface IDateTimeWrapper
    {
        /// <summary>
        /// The current time in UTC.
        /// </summary>
        DateTime UtcNow { get; }
    }
}
