/*
 * Wraps an IHttpClientFactory into a small JSON-over-HTTP client with a per-instance base URL and
 * header set. SetBaseUrl, SetHeader and RemoveHeader only change that stored state, and
 * CreateClient copies it onto a fresh named client at the start of every request. Each public verb
 * method runs its request inside ExecuteAsync. A non-success status becomes an ApiHttpException
 * carrying the response body, while a success reply is read as bytes or parsed with one shared set
 * of JSON options. Apart from cancellation, other failures are turned into ApiHttpException with
 * status 0.
 */
using EldeRex.Service.Exceptions;
using System.Net;
using System.Net.Http.Json;
using System.Net.Sockets;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace EldeRex.Infrastructure.Networking
{
    /// <summary>
    /// Base URL and headers are copied when a client is created, so a change affects only requests
    /// started after it.
    /// </summary>
    public class HttpService(IHttpClientFactory factory) : IHttpService
    {
        private IHttpClientFactory _factory = factory;
        /// <summary>
        /// Empty means no base address is set, so request URIs must then be absolute.
        /// </summary>
        private string _baseUrl = string.Empty;

        /// <summary>
        /// Uses the default case-sensitive comparer, so "Accept" and "accept" are stored as two
        /// separate entries.
        /// </summary>
        private readonly Dictionary<string, string> _headers = [];

        public void SetBaseUrl(string baseUrl)
        {
            _baseUrl = baseUrl.EndsWith("/") ? baseUrl : baseUrl + "/";
        }

        public void SetHeader(string key, string value)
        {
            // The indexer overwrites, so setting the same key again replaces its value instead of
            // adding a second one.
            _headers[key] = value;
        }

        public void RemoveHeader(string key)
        {
            // Removing a key that is not present does nothing.
            if (_headers.ContainsKey(key))
            {
                _headers.Remove(key);
            }
        }

        /// <summary>
        /// Any header already on the named client under the same name is removed first, so the
        /// value stored here is the one sent. TryAddWithoutValidation skips format checks on the
        /// value, and its false result is ignored.
        /// </summary>
        private HttpClient CreateClient(string clientName = "ApiClient")
        {
            var client = _factory.CreateClient(clientName);
            if (!string.IsNullOrEmpty(_baseUrl))
            {
                client.BaseAddress = new Uri(_baseUrl);
            }

            foreach (var header in _headers)
            {
                if (client.DefaultRequestHeaders.Contains(header.Key))
                {
                    client.DefaultRequestHeaders.Remove(header.Key);
                }
                client.DefaultRequestHeaders.TryAddWithoutValidation(header.Key, header.Value);
            }

            return client;
        }

        private Uri? BuildRequestUri(string relativeOrAbsolute)
        {
            // Try build a full URL for better diagnostics
            var baseAddr = CreateClient().BaseAddress;
            if (baseAddr is not null)
            {
                // When relativeOrAbsolute is itself absolute, this constructor returns it
                // unchanged and ignores the base.
                return new Uri(baseAddr, relativeOrAbsolute);
            }
            // With no base address, a relative path cannot be resolved and yields null.
            return Uri.TryCreate(relativeOrAbsolute, UriKind.Absolute, out var abs) ? abs : null;
        }

        /// <summary>
        /// Any failure while reading, including cancellation, turns into the placeholder text, so
        /// the error path always has a body string to report.
        /// </summary>
        private static async Task<string> SafeReadBodyAsync(HttpResponseMessage response, CancellationToken ct)
        {
            try
            {
                // Always dispose the stream
                await using var stream = await response.Content.ReadAsStreamAsync(ct).ConfigureAwait(false);
                using var reader = new StreamReader(stream);
                return await reader.ReadToEndAsync(ct).ConfigureAwait(false);
            }
            catch
            {
                return "<unreadable body>";
            }
        }

        /// <summary>
        /// Static and shared by every instance, both for writing payloads and reading replies. For
        /// example, OrderId is written as "orderId", "ORDERID" still reads back, and "42" reads
        /// into an int.
        /// </summary>
        private static readonly JsonSerializerOptions _jsonOptions = new()
        {
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
            PropertyNameCaseInsensitive = true,
            WriteIndented = false,
            Converters = { new DateTimeConverter() },
            // Configure number handling to accept both strings and numbers
            NumberHandling = JsonNumberHandling.AllowReadingFromString
        };

        /// <summary>
        /// Only IOException triggers the second attempt. JsonException and other errors go straight
        /// to ExecuteAsync, which maps them to status 0.
        /// </summary>
        private static async Task<T> DeserializeWithRetry<T>(
            HttpContent content,
            JsonSerializerOptions opts,
            CancellationToken ct)
        {
            // Try once, then retry with small delay
            try
            {
                await using var stream = await content.ReadAsStreamAsync(ct).ConfigureAwait(false);
                return await JsonSerializer.DeserializeAsync<T>(stream, opts, ct).ConfigureAwait(false);
            }
            catch (IOException)
            {
                // Retry once with delay
                await Task.Delay(200, ct).ConfigureAwait(false);
                await using var retryStream = await content.ReadAsStreamAsync(ct).ConfigureAwait(false);
                return await JsonSerializer.DeserializeAsync<T>(retryStream, opts, ct).ConfigureAwait(false)!;
            }
        }

        // --- Centralized execution & error mapping ---
        private async Task<T> ExecuteAsync<T>(Func<Task<T>> action, string uri)
        {
            // Every failure leaves this method as an ApiHttpException, except cancellation, so
            // callers handle one error type: a non-success reply keeps its status, any other
            // failure has status 0.
            try
            {
                // Awaiting inside the try means exceptions thrown after the first await are also
                // caught here.
                return await action().ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
                // This must come before the general catch. HttpClient timeouts surface as
                // TaskCanceledException, a subclass, so they also leave as cancellation rather
                // than as ApiHttpException.
                throw; // preserve cancellation semantics
            }
            catch (ApiHttpException)
            {
                // A non-success reply already carries its own status, reason and body.
                throw;
            }
            catch (HttpRequestException hre) when (hre.InnerException is SocketException se)
            {
                // Light-weight transport details
                var req = BuildRequestUri(uri);
                // Status 0 is not a defined HTTP code, and it marks that no response was received.
                throw new ApiHttpException(
                    (HttpStatusCode)0,
                    "Network error",
                    $"Socket error ({se.SocketErrorCode}): {se.Message}",
                    req);
            }
            catch (SocketException se)
            {
                // Handles a SocketException thrown directly rather than wrapped in
                // HttpRequestException.
                var req = BuildRequestUri(uri);
                throw new ApiHttpException(
                    (HttpStatusCode)0,
                    "Network error",
                    $"Socket error ({se.SocketErrorCode}): {se.Message}",
                    req);
            }
            catch (Exception ex)
            {
                // Catch-all to ensure uniform contract from this service
                var req = BuildRequestUri(uri);
                // Only the message is kept, not the exception itself. For example, a 200 reply
                // with malformed JSON surfaces here as status 0 "Unexpected error".
                throw new ApiHttpException(
                    (HttpStatusCode)0,
                    "Unexpected error",
                    ex.Message,
                    req);
            }
        }

        // ---------- Public API with proper error handling ----------
        public async Task<T> GetAsync<T>(string uri, CancellationToken ct = default)
        {
            return await ExecuteAsync(async () =>
            {
                using var client = CreateClient();
                // ResponseHeadersRead returns once the headers arrive, and the body is streamed
                // later. The using keeps the response open until deserialization inside this
                // lambda finishes.
                using var response = await client.GetAsync(uri, HttpCompletionOption.ResponseHeadersRead, ct);

                if (!response.IsSuccessStatusCode)
                {
                    var body = await SafeReadBodyAsync(response, ct);
                    // The response's request URI is the resolved absolute address, not the
                    // caller's relative string.
                    throw new ApiHttpException(response.StatusCode, response.ReasonPhrase, body, response.RequestMessage?.RequestUri);
                }

                return await DeserializeWithRetry<T>(response.Content, _jsonOptions, ct);
            }, uri);
        }

        public async Task<byte[]> GetBytesAsync(string uri, CancellationToken ct = default)
        {
            return await ExecuteAsync(async () =>
            {
                using var client = CreateClient();
                using var response = await client.GetAsync(uri, HttpCompletionOption.ResponseHeadersRead, ct);

                if (!response.IsSuccessStatusCode)
                {
                    var body = await SafeReadBodyAsync(response, ct);
                    throw new ApiHttpException(response.StatusCode, response.ReasonPhrase, body, response.RequestMessage?.RequestUri);
                }

                // The whole body is buffered into memory before returning.
                return await response.Content.ReadAsByteArrayAsync(ct).ConfigureAwait(false);
            }, uri);
        }

        public async Task<TOut> PostAsync<TIn, TOut>(string uri, TIn payload, CancellationToken ct = default)
        {
            return await ExecuteAsync(async () =>
            {
                using var client = CreateClient();
                // The payload is serialized with the same options, so its property names are
                // camelCase.
                using var response = await client.PostAsJsonAsync(uri, payload, _jsonOptions, ct);

                if (!response.IsSuccessStatusCode)
                {
                    var body = await SafeReadBodyAsync(response, ct);
                    throw new ApiHttpException(response.StatusCode, response.ReasonPhrase, body, response.RequestMessage?.RequestUri);
                }

                return await DeserializeWithRetry<TOut>(response.Content, _jsonOptions, ct);
            }, uri);
        }

        public async Task<TOut> PutAsync<TIn, TOut>(string uri, TIn payload, CancellationToken ct = default)
        {
            return await ExecuteAsync(async () =>
            {
                using var client = CreateClient();
                using var response = await client.PutAsJsonAsync(uri, payload, _jsonOptions, ct);

                if (!response.IsSuccessStatusCode)
                {
                    var body = await SafeReadBodyAsync(response, ct);
                    throw new ApiHttpException(response.StatusCode, response.ReasonPhrase, body, response.RequestMessage?.RequestUri);
                }

                return await DeserializeWithRetry<TOut>(response.Content, _jsonOptions, ct);
            }, uri);
        }

        public async Task<bool> DeleteAsync(string uri, CancellationToken ct = default)
        {
            return await ExecuteAsync(async () =>
            {
                using var client = CreateClient();
                // The body of a success reply is never read.
                using var response = await client.DeleteAsync(uri, ct);

                if (!response.IsSuccessStatusCode)
                {
                    var body = await SafeReadBodyAsync(response, ct);
                    throw new ApiHttpException(response.StatusCode, response.ReasonPhrase, body, response.RequestMessage?.RequestUri);
                }

                // Returns true or throws, so callers never receive false.
                return true;
            }, uri);
        }
    }
}
