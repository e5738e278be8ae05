/*
 * Combines internet, server and printer checks from an IHealthMonitor into one SystemHealthStatus
 * and keeps a bounded history of check results for reporting. GetFullSystemHealthAsync calls
 * GetSystemHealthAsync first and then GetPrintersHealthAsync. When a printer fails, it downgrades
 * the overall state and rebuilds the message. Server results and the first failing printer result
 * go into one shared list under a lock, and GetRecentChecks and GetHealthMetrics read that same
 * list under the same lock, so readers and writers on different threads never see it half-updated.
 */
using EldeRex.Infrastructure.ViewModel.Health;
using EldeRex.Infrastructure.ViewModel;
using Microsoft.Extensions.Logging;

namespace EldeRex.Infrastructure.Health
{
    /// <summary>
    /// Aggregates health information from multiple sources
    /// </summary>
    public class HealthAggregator : IHealthAggregator
    {
        private readonly ILogger<HealthAggregator> _logger;
        private readonly IHealthMonitor _healthMonitor;
        /// <summary>
        /// Oldest-first history shared by every caller of this instance; it is only read or changed
        /// while holding _lock.
        /// </summary>
        private readonly List<HealthCheckResult> _recentChecks;
        private readonly object _lock = new();

        /// <summary>
        /// Cap on the stored history: once it is exceeded, the oldest entry is discarded, so the
        /// list never holds more than 100 results.
        /// </summary>
        private const int MaxRecentChecks = 100; // Keep last 100 checks

        public HealthAggregator(
            ILogger<HealthAggregator> logger,
            IHealthMonitor healthMonitor)
        {
            _logger = logger;
            _healthMonitor = healthMonitor;
            _recentChecks = new List<HealthCheckResult>();
        }

        public async Task<SystemHealthStatus> GetSystemHealthAsync(
    string serverUrl = null,
    CancellationToken ct = default)
        {
            var status = new SystemHealthStatus
            {
                HasInternetConnection = await _healthMonitor.CheckInternetConnectivityAsync()
            };

            // Without internet the server is not queried and nothing is added to the history; the
            // result is Critical with its own offline message.
            if (!status.HasInternetConnection)
            {
                status.OverallHealth = HealthStatus.Critical;
                status.Message = "No internet connectivity detected";
                return status;
            }

            // Only check server health if provided
            if (!string.IsNullOrEmpty(serverUrl))
            {
                // Every server result is recorded, healthy or not, so it feeds the success rate
                // computed in GetHealthMetrics.
                var serverHealth = await _healthMonitor.CheckServerHealthAsync(serverUrl, ct);
                status.ServerHealth = serverHealth;
                AddRecentCheck(serverHealth);
            }

            // Determine overall system health
            status.OverallHealth = DetermineSystemHealth(status);
            status.Message = GenerateHealthMessage(status);

            return status;
        }

        public async Task<(List<PrinterStatusInfoModel> Printers, HealthCheckResult? FirstFailure)> GetPrintersHealthAsync(
    string[] printers)
        {
            // Null or empty input returns an empty list and no failure without calling the
            // monitor.
            if (printers == null || printers.Length == 0)
            {
                return (new List<PrinterStatusInfoModel>(), null);
            }

            var printerInfos = await _healthMonitor.CheckPrintersHealthAsync(printers, default);

            // Find first failure if any
            var firstFailure = printerInfos
                .FirstOrDefault(p => !p.HealthCheckResult.IsHealthy)?
                .HealthCheckResult;

            // Add to recent checks if failure occurred
            if (firstFailure != null)
            {
                // Only the first unhealthy printer reaches the history; healthy printer results
                // and any later failures in the same call are not recorded.
                AddRecentCheck(firstFailure);
            }

            return (printerInfos, firstFailure);
        }

        public async Task<(List<PrinterStatusInfoModel> Printers, SystemHealthStatus SystemStatus)> GetFullSystemHealthAsync(
    string serverUrl = null,
    CancellationToken ct = default,
    string[] printers = null)
        {
            // Check system (internet, server)
            var systemStatus = await GetSystemHealthAsync(serverUrl, ct);

            // Check printers if provided
            var printerInfos = new List<PrinterStatusInfoModel>();
            // Printers are checked even when the system step came back Critical because there was
            // no internet.
            if (printers != null && printers.Length > 0)
            {
                (printerInfos, var printersFailure) = await GetPrintersHealthAsync(printers);
                // Storing the failure lets GenerateHealthMessage add a "Printer issue: service →
                // message" entry; when offline, the rebuilt message becomes the generic
                // no-internet text instead.
                systemStatus.PrintersHealth = printersFailure;

                // Update overall health if printers have issues
                if (printersFailure != null && !printersFailure.IsHealthy)
                {
                    // A printer failure never improves the state: Critical stays Critical,
                    // anything else becomes Degraded, e.g. a healthy server plus a failing printer
                    // yields Degraded.
                    systemStatus.OverallHealth = systemStatus.OverallHealth == HealthStatus.Critical
                        ? HealthStatus.Critical
                        : HealthStatus.Degraded;
                }

                // Update message
                systemStatus.Message = GenerateHealthMessage(systemStatus);
            }

            return (printerInfos, systemStatus);
        }

        private void AddRecentCheck(HealthCheckResult result)
        {
            lock (_lock)
            {
                _recentChecks.Add(result);

                // Keep only recent checks
                if (_recentChecks.Count > MaxRecentChecks)
                {
                    // Adding the 101st result removes index 0, keeping the newest 100 in their
                    // original order.
                    _recentChecks.RemoveAt(0);
                }
            }
        }

        public List<HealthCheckResult> GetRecentChecks(int count = 10)
        {
            lock (_lock)
            {
                // Returns a new list with up to count of the newest entries, oldest first; a count
                // of zero or less gives an empty list.
                return _recentChecks.TakeLast(count).ToList();
            }
        }

        public HealthMetrics GetHealthMetrics()
        {
            lock (_lock)
            {
                if (_recentChecks.Count == 0)
                    return new HealthMetrics();

                // Keeps only stored results checked within the last 24 hours of UTC time, so older
                // entries still in the list are left out of every figure below.
                var recentChecks = _recentChecks
                    .Where(c => c.CheckedAt > DateTime.UtcNow.AddHours(-24))
                    .ToList();

                // Example: two results in the window, one healthy at 100 ms and one failing at 300
                // ms, give TotalChecks 2, SuccessfulChecks 1, FailedChecks 1, AverageResponseTime
                // 200 ms and SuccessRate 50; an empty window gives zeros.
                return new HealthMetrics
                {
                    TotalChecks = recentChecks.Count,
                    SuccessfulChecks = recentChecks.Count(c => c.IsHealthy),
                    FailedChecks = recentChecks.Count(c => !c.IsHealthy),
                    AverageResponseTime = recentChecks.Any()
                        ? TimeSpan.FromMilliseconds(recentChecks.Average(c => c.ResponseTime.TotalMilliseconds))
                        : TimeSpan.Zero,
                    SuccessRate = recentChecks.Any()
                        ? (double)recentChecks.Count(c => c.IsHealthy) / recentChecks.Count * 100
                        : 0
                };
            }
        }

        /// <summary>
        /// Rates only the RabbitMQ and server results that are set; with neither set the system
        /// counts as Healthy, and with any of them unhealthy as Degraded.
        /// </summary>
        private HealthStatus DetermineSystemHealth(SystemHealthStatus status)
        {
            if (!status.HasInternetConnection)
                return HealthStatus.Critical;

            var checks = new[]
            {
            status.RabbitMqHealth,
            status.ServerHealth
        }.Where(h => h != null).ToList();

            if (!checks.Any())
                return HealthStatus.Healthy;

            if (checks.All(c => c.IsHealthy))
                return HealthStatus.Healthy;

            if (checks.Any(c => !c.IsHealthy))
                return HealthStatus.Degraded;

            return HealthStatus.Unhealthy;
        }

        /// <summary>
        /// Lists each unhealthy component in the order RabbitMQ, printers, server, joined with ",
        /// ", e.g. "Printer issue: X → offline, Server connection issue"; with no issues it reports
        /// all systems operational.
        /// </summary>
        private string GenerateHealthMessage(SystemHealthStatus status)
        {
            if (!status.HasInternetConnection)
                return "No internet connection available";

            var issues = new List<string>();

            if (status.RabbitMqHealth != null && !status.RabbitMqHealth.IsHealthy)
                issues.Add("RabbitMQ connection issue");

            if (status.PrintersHealth != null && !status.PrintersHealth.IsHealthy)
                issues.Add($"Printer issue: {status.PrintersHealth.Service} → {status.PrintersHealth.Message}");

            if (status.ServerHealth != null && !status.ServerHealth.IsHealthy)
                issues.Add("Server connection issue");

            if (!issues.Any())
                return "All systems operational";

            return string.Join(", ", issues);
        }
    }
}
