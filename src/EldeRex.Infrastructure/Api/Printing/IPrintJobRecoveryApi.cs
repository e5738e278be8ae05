/*
 * Contract for recovering unsent print jobs for a branch and device, with no cancellation token.
 */
using EldeRex.Infrastructure.Api.Printing.Dtos;

namespace EldeRex.Infrastructure.Api.Printing;

public interface IPrintJobRecoveryApi
{
	//#region Methods

	Task<PrintJobRecoveryResultDto> RecoverUnsentPrintJobsAsync(int branchId, string deviceId);

	//#endregion
}
