/*
 * Runs three independent health checks. The server check calls the tenant server health API, the
 * internet check pings a configured list of hosts, and the printer check queries each printer
 * through the injected status reader. Each check catches its own exceptions and reports failure as
 * a returned value rather than throwing. Apart from the injected services, nothing is shared
 * between calls, so the checks can run in any order.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.NetworkInformation;
using EldeRex.Infrastructure.Api.Tenant;
using EldeRex.Infrastructure.Settings;
using EldeRex.Infrastructure.ViewModel;
using EldeRex.Infrastructure.ViewModel.Health;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace EldeRex.Infrastructure.Health;
public class HealthMonitor(ILogger<HealthMonitor> logger, IPrinterStatusReader printerStatusReader, ITenantServerApi tenantServerApi, IOptions<HealthCheckOptions> healthCheckOptions) : IHealthMonitor
    {
        private readonly ILogger<HealthMonitor> _logger = logger;
        /// <summary>
        /// This timeout applies to each host ping, so with N hosts all failing the check can take
        /// up to N times five seconds.
        /// </summary>
        private const int PingTimeoutMs = 5000;
        private readonly IPrinterStatusReader _printerStatusReader = printerStatusReader;
        private const int HttpTimeoutSeconds = 10;
        private readonly ITenantServerApi _tenantServerApi = tenantServerApi;
        /// <summary>
        /// The serverUrl argument is only used in the error log. The actual request goes to
        /// whatever endpoint the tenant API is bound to.
        /// </summary>
        public async Task<HealthCheckResult> CheckServerHealthAsync(string serverUrl, CancellationToken ct = default)
        {
            var stopwatch = Stopwatch.StartNew();

            try
            {
                // The stopwatch covers just this call, so ResponseTime measures the API round
                // trip.
                var summary = await _tenantServerApi.TenantServerHealthCheck(ct).ConfigureAwait(false);
                stopwatch.Stop();

                // Only an exact, case-sensitive "Healthy" counts as healthy. A null summary or any
                // other status falls through to the unhealthy result, with an empty status shown
                // in the message when the summary is null.
                if (summary?.Status == "Healthy")
                {
                    return new HealthCheckResult
                    {
                        IsHealthy = true,
                        Service = "Server",
                        ResponseTime = stopwatch.Elapsed,
                        Message = $"Server is reachable and healthy with total duration : {summary?.TotalDuration}"
                    };
                }

                return new HealthCheckResult
                {
                    IsHealthy = false,
                    Service = "Server",
                    ResponseTime = stopwatch.Elapsed,
                    Message = $"Server returned status : {summary?.Status}"
                };
            }
            catch (Exception ex)
            {
                // Any exception, including a cancellation through ct, is turned into an unhealthy
                // result that carries the exception instead of propagating it.
                stopwatch.Stop();
                _logger.LogError(ex, "Server health check failed for {ServerUrl}", serverUrl);

                return new HealthCheckResult
                {
                    IsHealthy = false,
                    Service = "Server",
                    ResponseTime = stopwatch.Elapsed,
                    Message = $"Server health check failed: {ex.Message}",
                    Exception = ex
                };
            }
        }

        public async Task<bool> CheckInternetConnectivityAsync()
        {
            try
            {
                using var ping = new Ping();
                // A null host list in the options falls back to the built-in defaults. An empty
                // list skips the loop and ends in the warning and false.
                var testHosts = healthCheckOptions.Value.InternetCheckHosts ?? HealthCheckOptions.DefaultInternetCheckHosts;

                // Hosts are tried one at a time in order, reusing a single Ping instance. The
                // first successful reply returns true and the remaining hosts are not tried.
                foreach (var host in testHosts)
                {
                    try
                    {
                        var reply = await ping.SendPingAsync(host, PingTimeoutMs);
                        if (reply.Status == IPStatus.Success)
                        {
                            _logger.LogDebug("Internet connectivity confirmed via {Host}", host);
                            return true;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failing host is only logged at debug level and the loop moves on to
                        // the next host, so one bad host name does not end the check.
                        _logger.LogDebug(ex, "Ping failed for {Host}", host);
                    }
                }

                _logger.LogWarning("No internet connectivity detected");
                return false;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error checking internet connectivity");
                return false;
            }
        }

        /// <summary>
        /// The work is synchronous and wrapped in Task.FromResult. The returned list keeps the
        /// order of the input names.
        /// </summary>
        public Task<List<PrinterStatusInfoModel>> CheckPrintersHealthAsync(string[] printers, CancellationToken ct = default)
        {
            var sw = Stopwatch.StartNew();
            var results = new List<PrinterStatusInfoModel>();

            try
            {
                foreach (var printerName in printers)
                {
                    var res = _printerStatusReader.GetStatus(printerName);
                    // Health is the inverse of the reader's IsOffline flag. Warnings that do not
                    // set offline, such as paper out, therefore still show as healthy, with the
                    // reasons visible in Message.
                    res.HealthCheckResult = new HealthCheckResult
                    {
                        IsHealthy = !res.IsOffline,
                        Service = $"Printer: {printerName} {res?.PortName}",
                        ResponseTime = TimeSpan.Zero,
                        Message = res?.Text ?? string.Empty
                    };
                    results.Add(res);
                }
                return Task.FromResult(results);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Printer health check failed");
                // If one printer throws, the list returned holds only the printers processed
                // before it.
                return Task.FromResult(results);
            }
            finally
            {
                sw.Stop();
                // The logged count is the number of printers requested, not the number of results,
                // so after a failure the two can differ.
                _logger.LogInformation("Checked {Count} printers in {Elapsed} ms", printers.Length, sw.ElapsedMilliseconds);
            }
        }
    }
