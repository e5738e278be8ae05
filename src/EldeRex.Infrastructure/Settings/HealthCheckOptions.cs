namespace EldeRex.Infrastructure.Settings;

/// <summary>
/// The hosts pinged to tell whether the internet is reachable; an empty list means no internet.
/// Left unset, the defaults are pinged (configuration binding would add to a list set here).
/// </summary>
public class HealthCheckOptions
{
    public static readonly string[] DefaultInternetCheckHosts = ["8.8.8.8", "1.1.1.1"];

    public string[]? InternetCheckHosts { get; set; }
}
