/*
 * Retrieves one branch over HTTP, sending the tenant as a header and returning the deserialized
 * BranchDto, which may be null.
 */
using EldeRex.Infrastructure.Networking;
using EldeRex.Infrastructure.Api.Branch.Dtos;
using System.Threading;

namespace EldeRex.Infrastructure.Api.Branch;

public class BranchApi : IBranchApi
{
	//#region Private Members
	private IHttpService _httpService;
	//#endregion

	//#region Constants
	private const string BaseUrl = "api/desktop/v1.0/Branch";
	//#endregion

	//#region Constructors
	public BranchApi(IHttpService httpService)
	{
		_httpService = httpService;
	}
	//#endregion

	//#region Public Methods

	public async Task<BranchDto?> GetBranchById(int branchId, int tenantId, CancellationToken cancellationToken)
	{
		// Branch id 7 gives the relative route api/desktop/v1.0/Branch/GetBranchById/7.
		var url = $"{BaseUrl}/GetBranchById/{branchId}";

		// The header is set before the GET request is issued.
		_httpService.SetHeader("x-company-id", $"{tenantId}");

		return await _httpService.GetAsync<BranchDto>(url, cancellationToken);
	}

	//#endregion
}
