/*
 * Wraps an inner HTTP handler so that a send which throws HttpRequestException is retried up to
 * three times after the first try. A response with an error status code does not throw, so it is
 * returned without retry.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Polly;

namespace Cyritor.Shared.Classes
{
    public class HttpRetryMessageHandler : DelegatingHandler
    {
        public HttpRetryMessageHandler(HttpMessageHandler handler) : base(handler) {}

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // Waits grow as 3^attempt seconds: 3 s, 9 s, then 27 s, which is at least 39 s before
            // the last exception propagates. The policy is rebuilt on each call.
            var policy = Policy
                .Handle<HttpRequestException>()
                .WaitAndRetryAsync(3, 
                    retryAttempt => TimeSpan.FromSeconds(Math.Pow(3, retryAttempt)));

            return policy.ExecuteAsync(() => base.SendAsync(request, cancellationToken));
        }
    }
}
