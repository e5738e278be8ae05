using EldeRex.Infrastructure.ViewModel.Health;

namespace EldeRex.Infrastructure.ViewModel;

/// <summary>
/// One printer's status as read from the system, with the health result made from it.
/// </summary>
public class PrinterStatusInfoModel
{
    public string PrinterName { get; set; } = string.Empty;
    public bool IsOffline { get; set; }
    public string Text { get; set; } = string.Empty;
    public string? PortName { get; set; }
    public string SourceDetail { get; set; } = string.Empty;
    public HealthCheckResult HealthCheckResult { get; set; } = new();
}
