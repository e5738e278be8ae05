using EldeRex.Infrastructure.Api.Tenant.Dtos;

namespace EldeRex.Infrastructure.Api.Tenant;

//#region Interface

public interface ITenantServerApi
{
	//#region Methods

	Task<ServerHealthDto?> TenantServerHealthCheck(CancellationToken cancellationToken);

	//#endregion
}

//#endregion
