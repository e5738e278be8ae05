/*
 * Contract that gathers system and printer health, separately or together, and exposes recent
 * check results and summary metrics.
 */
using EldeRex.Infrastructure.ViewModel;
using EldeRex.Infrastructure.ViewModel.Health;

namespace EldeRex.Infrastructure.Health;

public interface IHealthAggregator
{
	//#region Methods

	Task<SystemHealthStatus> GetSystemHealthAsync(string? serverUrl = null, CancellationToken ct = default);

	/// <summary>
	/// Returns printer statuses paired with a single check result that may be null.
	/// </summary>
	Task<(List<PrinterStatusInfoModel> Printers, HealthCheckResult? FirstFailure)>
		GetPrintersHealthAsync(string[] printers);

	Task<(List<PrinterStatusInfoModel> Printers, SystemHealthStatus SystemStatus)>
		GetFullSystemHealthAsync(string? serverUrl = null,
			CancellationToken ct = default, string[]? printers = null);

	/// <summary>
	/// The count defaults to ten.
	/// </summary>
	List<HealthCheckResult> GetRecentChecks(int count = 10);

	HealthMetrics GetHealthMetrics();

	//#endregion
}
