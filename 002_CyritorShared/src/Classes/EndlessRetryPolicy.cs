/*
 * Gives a SignalR client connection a reconnect delay that never becomes null, so reconnecting
 * never stops.
 */
using System;
using Microsoft.AspNetCore.SignalR.Client;

namespace Cyritor.Shared.Classes
{
    public class EndlessRetryPolicy : IRetryPolicy
    {
        public TimeSpan? NextRetryDelay(RetryContext retryContext)
        {
            // Previous retry count 0 retries at once, 1 waits 2 s, 2 waits 10 s, and every later
            // attempt waits 30 s.
            return retryContext.PreviousRetryCount switch
            {
                0 => TimeSpan.FromSeconds(0),
                1 => TimeSpan.FromSeconds(2),
                2 => TimeSpan.FromSeconds(10),
                _ => TimeSpan.FromSeconds(30)
            };
        }
    }
}
