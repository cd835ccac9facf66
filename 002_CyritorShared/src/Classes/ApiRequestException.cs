/*
 * Exception for a failed API request that carries an HTTP status code in a public field. None of
 * the constructors set that field, so it stays 0 unless it is assigned after construction. The
 * protected constructor exists for serialization.
 */
using System;
using System.Net;
using System.Runtime.Serialization;

namespace Cyritor.Shared.Classes
{
    [Serializable]
    public class ApiRequestException : Exception
    {
        public HttpStatusCode StatusCode;

        public ApiRequestException()
        {
        }

        public ApiRequestException(string message)
            : base(message)
        {
        }

        public ApiRequestException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected ApiRequestException(SerializationInfo serializationInfo, StreamingContext streamingContext) :
            base(serializationInfo, streamingContext)
        {
        }
    }
}
