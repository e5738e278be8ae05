namespace EldeRex.Infrastructure.ViewModel.Health;
#region Health Status Enums

/// <summary>
/// Ordered from best to worst, so comparisons by value rank severity.
/// </summary>
public enum HealthStatus
{
	Healthy,    // Everything working
	Degraded,   // Working but slow
	Unhealthy,  // Not working
	Critical    // System-level failure
}

#endregion
