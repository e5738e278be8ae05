namespace EldeRex.Infrastructure.Settings;

/// <summary>
/// The hosts pinged to tell whether the internet is reachable; an empty list means no internet.
/// </summary>
public class HealthCheckOptions
{
    public string[] InternetCheckHosts { get; set; } = ["8.8.8.8", "1.1.1.1"];
}
