/*
 * Sends this machine's name with the tenant key and branch id to the server's device registration
 * route and returns the answer, or null if none came.
 */
using EldeRex.Infrastructure.Api.Tenant.Dtos;
using EldeRex.Infrastructure.Networking;

namespace EldeRex.Infrastructure.Api.Tenant;

/// <summary>
/// Registers this device with the central server, which answers with its queue configuration.
/// </summary>
public class TenantDeviceApi : ITenantDeviceApi
{
	private readonly IHttpService _httpService;
	private const string BaseUrl = "api/desktop/v1.0/TenantDevice";

	public TenantDeviceApi(IHttpService httpService)
	{
		_httpService = httpService;
	}

	public async Task<TenantDeviceDto?> RegisterTenantDevice(string tenantKey, int branchId, CancellationToken cancellationToken)
	{
		// Environment.MachineName is used as the device name, so re-registering from the same
		// machine sends the same name.
		var payload = new { TenantKey = tenantKey, BranchId = branchId, DeviceName = Environment.MachineName };
		return await _httpService.PostAsync<object, TenantDeviceDto>($"{BaseUrl}/RegisterTenantDevice", payload, cancellationToken);
	}
}
