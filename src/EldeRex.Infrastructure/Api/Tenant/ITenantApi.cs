/*
 * Finds a tenant by branch code and downloads its logo, defaulting to 256 by 256 and PNG,
 * returning a string.
 */
using EldeRex.Infrastructure.Api.Tenant.Dtos;

namespace EldeRex.Infrastructure.Api.Tenant;

public interface ITenantApi
{
	//#region Methods

	Task<TenantDto?> GetTenant(string branchCode, CancellationToken cancellationToken);

	Task<string> DownloadTenantLogoAsync(
	TenantDto tenant,
	CancellationToken cancellationToken,
	int maxWidth = 256,
	int maxHeight = 256,
	bool saveAsPng = true);
	//#endregion
}
