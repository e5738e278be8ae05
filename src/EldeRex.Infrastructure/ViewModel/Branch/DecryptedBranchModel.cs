namespace EldeRex.Infrastructure.ViewModel.Branch;

/// <summary>
/// A stored branch with its id decrypted.
/// </summary>
public class DecryptedBranchModel
{
    public int BranchId { get; set; }
    public string Name { get; set; } = string.Empty;
    public string Phone { get; set; } = string.Empty;
    public string Address { get; set; } = string.Empty;
}
