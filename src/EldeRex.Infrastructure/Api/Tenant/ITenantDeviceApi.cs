/*
 * Contract for registering a device for a tenant key and branch; the result may be null.
 */
using EldeRex.Infrastructure.Api.Tenant.Dtos;

namespace EldeRex.Infrastructure.Api.Tenant;

public interface ITenantDeviceApi
{
	//#region Methods

	Task<TenantDeviceDto?> RegisterTenantDevice(string tenantKey, int branchId, CancellationToken cancellationToken);

	//#endregion
}
