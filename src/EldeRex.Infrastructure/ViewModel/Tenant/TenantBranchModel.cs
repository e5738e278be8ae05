namespace EldeRex.Infrastructure.ViewModel.Tenant;

/// <summary>
/// The decrypted tenant and branch ids that the server's routes take.
/// </summary>
public class TenantBranchModel
{
    public int TenantId { get; set; }
    public int BranchId { get; set; }
}
