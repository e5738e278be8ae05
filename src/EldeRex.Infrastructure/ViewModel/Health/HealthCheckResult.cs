namespace EldeRex.Infrastructure.ViewModel.Health;

/// <summary>
/// The outcome of one check; CheckedAt is the UTC time the result was made.
/// </summary>
public class HealthCheckResult
{
    public bool IsHealthy { get; set; }
    public string Service { get; set; } = string.Empty;
    public TimeSpan ResponseTime { get; set; }
    public string Message { get; set; } = string.Empty;
    public Exception? Exception { get; set; }
    public DateTime CheckedAt { get; set; } = DateTime.UtcNow;
}
