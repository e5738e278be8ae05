using System.Net;

namespace EldeRex.Service.Exceptions
{
    /// <summary>
    /// Carries status, reason, body and URI of a failed backend call for reporting.
    /// </summary>
    public sealed class ApiHttpException : HttpRequestException
    {
        public HttpStatusCode StatusCode { get; }
        public string Reason { get; }
        public string ResponseBody { get; }
        public Uri RequestUri { get; }
    }
}
