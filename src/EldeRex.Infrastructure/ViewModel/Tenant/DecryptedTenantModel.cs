namespace EldeRex.Infrastructure.ViewModel.Tenant;

/// <summary>
/// A stored tenant with its company id, connection string and host address decrypted.
/// </summary>
public class DecryptedTenantModel
{
    public int CompanyId { get; set; }
    public string? LanleriaConnectionString { get; set; }
    public string? FirstHostIP { get; set; }
    public string Name { get; set; } = string.Empty;
    public string? Logo { get; set; }
    public string StaticAssetsFolderName { get; set; } = string.Empty;
    public bool ShowAlertInNewOrder { get; set; }
    public bool AllowMultipleCashDrawers { get; set; }
    public string TenantKey { get; set; } = string.Empty;
    public string BranchCode { get; set; } = string.Empty;
    public string? TenantLogoPath { get; set; }
}
