/*
 * Contract for individual health probes: server health at a URL, the status of named printers, and
 * internet connectivity as a bool.
 */
using EldeRex.Infrastructure.ViewModel;
using EldeRex.Infrastructure.ViewModel.Health;

namespace EldeRex.Infrastructure.Health;

public interface IHealthMonitor
{
	Task<HealthCheckResult> CheckServerHealthAsync(string serverUrl, CancellationToken ct = default);
	Task<List<PrinterStatusInfoModel>> CheckPrintersHealthAsync(string[] printers,
		CancellationToken ct = default);

	Task<bool> CheckInternetConnectivityAsync();
}
