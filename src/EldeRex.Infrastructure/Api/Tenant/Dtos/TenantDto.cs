/*
 * Holds one tenant's branch, company, connection, display and cash-drawer settings as an immutable
 * value with no logic.
 */
namespace EldeRex.Infrastructure.Api.Tenant.Dtos;

/// <summary>
/// Being a positional record, equality compares all eleven values.
/// </summary>
public sealed record TenantDto(
    string EncryptedBranchId,
    string EncryptedCompanyId,
    string EncryptedLanleriaConnectionString,
    string Name,
    string Logo,
    string EncryptedFirstHostIP,
    string StaticAssetsFolderName,
    bool ShowAlertInNewOrder,
    bool AllowMultipleCashDrawers,
    string TenantKey,
    string BranchCode);
