/*
 * Contract for listing a branch's secondary printers together with branch details, as a read-only
 * list.
 */
using EldeRex.Infrastructure.Api.Printing.Dtos;

namespace EldeRex.Infrastructure.Api.Printing;

public interface IBranchSecondaryPrinterApi
{
	//#region Public Methods

	Task<IReadOnlyList<BranchSecondaryPrinterDto>> GetSecondaryPrintersWithBranchDetails(int branchId, CancellationToken cancellationToken);

	//#endregion
}
