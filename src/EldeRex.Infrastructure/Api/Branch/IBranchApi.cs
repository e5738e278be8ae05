/*
 * Contract for fetching one branch by id within a tenant; the result may be null.
 */
using EldeRex.Infrastructure.Api.Branch.Dtos;
using System.Threading;

namespace EldeRex.Infrastructure.Api.Branch;

public interface IBranchApi
{
	//#region Methods
	Task<BranchDto?> GetBranchById(int branchId, int tenantId, CancellationToken cancellationToken);
	//#endregion
}
