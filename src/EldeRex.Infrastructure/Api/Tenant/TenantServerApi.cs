using EldeRex.Infrastructure.Api.Tenant.Dtos;
using EldeRex.Infrastructure.Networking;

namespace EldeRex.Infrastructure.Api.Tenant;

/// <summary>
/// Asks the central server's health route for its status and total duration.
/// </summary>
public class TenantServerApi : ITenantServerApi
{
	private readonly IHttpService _httpService;

	public TenantServerApi(IHttpService httpService)
	{
		_httpService = httpService;
	}

	public async Task<ServerHealthDto?> TenantServerHealthCheck(CancellationToken cancellationToken)
	{
		return await _httpService.GetAsync<ServerHealthDto>("health", cancellationToken);
	}
}
