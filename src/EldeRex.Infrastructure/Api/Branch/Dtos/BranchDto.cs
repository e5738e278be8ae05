namespace EldeRex.Infrastructure.Api.Branch.Dtos;

/// <summary>
/// A branch as the central server returns it; the id stays encrypted, as it is stored.
/// </summary>
public sealed record BranchDto(
    string EncryptedBranchId,
    string Name,
    string Phone,
    string Address);
