namespace EldeRex.Infrastructure.ViewModel.Health;

/// <summary>
/// Counts over the recorded checks of the last 24 hours; SuccessRate is a percentage.
/// </summary>
public class HealthMetrics
{
    public int TotalChecks { get; set; }
    public int SuccessfulChecks { get; set; }
    public int FailedChecks { get; set; }
    public TimeSpan AverageResponseTime { get; set; }
    public double SuccessRate { get; set; }
}
