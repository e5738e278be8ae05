/*
 * Carries the status code, reason, response body and request URI of a failed HTTP call as an
 * HttpRequestException, so handlers catching the base type still see the status.
 */
using System.Net;

namespace EldeRex.Service.Exceptions
{
    public sealed class ApiHttpException : HttpRequestException
    {
        public HttpStatusCode StatusCode { get; }
        public string Reason { get; }
        public string ResponseBody { get; }
        public Uri RequestUri { get; }

        public ApiHttpException(HttpStatusCode statusCode, string reason, string responseBody, Uri requestUri)
            : base($"HTTP {(int)statusCode} {reason} for {requestUri}", null, statusCode)
        {
            StatusCode = statusCode;
            Reason = reason;
            ResponseBody = responseBody;
            RequestUri = requestUri;
        }
    }
}
