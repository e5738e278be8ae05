/*
 * Drives the registered IHealthAggregator against a BackEnd in which StandInPrinters replaces the
 * printer status reader and the FakeHandler answers every request with a healthy server body. The
 * public constructor keeps BackEnd's default settings, which give one internet check host on this
 * machine. The private constructor lets a test add registrations after the printer reader, as the
 * offline test does to empty the host list. Tests then change Http.Reply or the printer names to
 * push the overall status to Healthy, Degraded or Critical, and read the checks and metrics the
 * aggregator recorded.
 */
using System.Net;
using EldeRex.Infrastructure.Health;
using EldeRex.Infrastructure.Networking;
using EldeRex.Infrastructure.Settings;
using EldeRex.Infrastructure.ViewModel;
using EldeRex.Infrastructure.ViewModel.Health;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace EldeRex.Tests;

/// <summary>
/// System health from the registered aggregator: internet by pinging this machine, the server
/// through TenantServerApi on the fake handler, printers through a stand-in reader.
/// </summary>
public class HealthTests : IDisposable
{
    private const string Healthy = """{"status":"Healthy","totalDuration":"00:00:00.0100000"}""";
    private readonly BackEnd _backEnd;

    public HealthTests() : this(null) { }

    private HealthTests(Action<IServiceCollection>? configure)
    {
        // The configure callback runs after the printer registration, so a test's registrations
        // come last.
        _backEnd = new BackEnd(services =>
        {
            services.AddSingleton<IPrinterStatusReader, StandInPrinters>();
            configure?.Invoke(services);
        });
        _backEnd.Get<IHttpService>().SetBaseUrl("http://server.test/");
        _backEnd.Http.Reply = _ => FakeHandler.Json(Healthy);
    }

    public void Dispose() => _backEnd.Dispose();

    /// <summary>
    /// Resolved on every access; the tests expect checks recorded through one access to be visible
    /// through the next.
    /// </summary>
    private IHealthAggregator Aggregator => _backEnd.Get<IHealthAggregator>();

    /// <summary>
    /// A printer is a device: names starting with "Off" read as offline.
    /// </summary>
    private sealed class StandInPrinters : IPrinterStatusReader
    {
        public PrinterStatusInfoModel GetStatus(string printerName, int pingTimeoutMs = 500)
        {
            // "Bar" reads as Ready and "Off-Kitchen" as offline.
            var offline = printerName.StartsWith("Off");
            return new PrinterStatusInfoModel { PrinterName = printerName, IsOffline = offline, Text = offline ? "Offline" : "Ready", PortName = "USB001" };
        }
    }

    [Fact]
    public async Task AHealthyServerMakesTheSystemHealthyAndAnyOtherAnswerDegraded()
    {
        var healthy = await Aggregator.GetSystemHealthAsync("http://server.test/");
        Assert.Equal((HealthStatus.Healthy, "All systems operational", true), (healthy.OverallHealth, healthy.Message, healthy.HasInternetConnection));

        // Any server status other than Healthy makes the system Degraded with a server message.
        _backEnd.Http.Reply = _ => FakeHandler.Json("""{"status":"Unhealthy","totalDuration":"00:00:01"}""");
        var unhealthy = await Aggregator.GetSystemHealthAsync("http://server.test/");
        Assert.Equal((HealthStatus.Degraded, "Server connection issue"), (unhealthy.OverallHealth, unhealthy.Message));

        // A 503 without a body still degrades the system, and the server check's message carries
        // the status code.
        _backEnd.Http.Reply = _ => new HttpResponseMessage(HttpStatusCode.ServiceUnavailable);
        var failed = await Aggregator.GetSystemHealthAsync("http://server.test/");
        Assert.Equal(HealthStatus.Degraded, failed.OverallHealth);
        Assert.Contains("503", failed.ServerHealth!.Message);
    }

    [Fact]
    public async Task WithoutInternetTheSystemIsCriticalAndTheServerIsNotAsked()
    {
        // A separate instance with no internet hosts; using disposes its own BackEnd.
        using var offline = new HealthTests(services => services.Configure<HealthCheckOptions>(o => o.InternetCheckHosts = []));

        var (printers, status) = await offline.Aggregator.GetFullSystemHealthAsync("http://server.test/", default, ["Off-Kitchen"]);

        Assert.Equal((HealthStatus.Critical, "No internet connection available"), (status.OverallHealth, status.Message));
        Assert.True(printers.Single().IsOffline);
        // No recorded request proves the server check is skipped when there is no internet.
        Assert.Empty(offline._backEnd.Http.Requests);
    }

    [Fact]
    public async Task AnOfflinePrinterDegradesAHealthySystemAndIsRecorded()
    {
        var (printers, status) = await Aggregator.GetFullSystemHealthAsync("http://server.test/", default, ["Bar", "Off-Kitchen"]);

        Assert.Equal(HealthStatus.Degraded, status.OverallHealth);
        Assert.Equal("Printer issue: Printer: Off-Kitchen USB001 → Offline", status.Message);
        Assert.Equal([false, true], printers.Select(p => p.IsOffline));
        // Only the server check and the offline printer are recorded, in that order; the healthy
        // "Bar" adds no entry.
        Assert.Equal(["Server", "Printer: Off-Kitchen USB001"], Aggregator.GetRecentChecks().Select(c => c.Service));
    }

    [Fact]
    public async Task RecentChecksAndMetricsCountWhatWasRecorded()
    {
        await Aggregator.GetSystemHealthAsync("http://server.test/");
        await Aggregator.GetSystemHealthAsync("http://server.test/");
        await Aggregator.GetPrintersHealthAsync(["Bar"]);
        await Aggregator.GetPrintersHealthAsync(["Off-Kitchen"]);

        var metrics = Aggregator.GetHealthMetrics();
        // Two successful server checks and one failed "Off-Kitchen" check give 3, 2 and 1, while
        // "Bar" is not counted; the rate is 2/3 × 100 ≈ 66.67, compared to six decimals.
        Assert.Equal((3, 2, 1), (metrics.TotalChecks, metrics.SuccessfulChecks, metrics.FailedChecks));
        Assert.Equal(200d / 3, metrics.SuccessRate, 6);
        Assert.Equal(2, Aggregator.GetRecentChecks(2).Count);
        // The latest two checks come oldest first, so index 1 is the failed printer check.
        Assert.False(Aggregator.GetRecentChecks(2)[1].IsHealthy);
    }
}
