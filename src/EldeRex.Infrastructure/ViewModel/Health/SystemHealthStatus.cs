namespace EldeRex.Infrastructure.ViewModel.Health;

/// <summary>
/// Overall health with the checks it was made from; a check that did not run stays null.
/// </summary>
public class SystemHealthStatus
{
    public HealthStatus OverallHealth { get; set; }
    public string Message { get; set; } = string.Empty;
    public bool HasInternetConnection { get; set; }
    public HealthCheckResult? ServerHealth { get; set; }
    public HealthCheckResult? RabbitMqHealth { get; set; }
    public HealthCheckResult? PrintersHealth { get; set; }
}
