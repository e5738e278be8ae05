namespace EldeRex.Infrastructure.Settings;

/// <summary>
/// The address that answers with the central server's base URL.
/// </summary>
public class FirebaseOptions
{
    public string FirebaseUrl { get; set; } = string.Empty;
}
