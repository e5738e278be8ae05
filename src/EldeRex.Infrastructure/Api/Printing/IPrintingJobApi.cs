/*
 * Updates a printing order with computer and user names, returning an int.
 */
namespace EldeRex.Infrastructure.Api.Printing;

public interface IPrintingJobApi
{
	//#region Methods

	Task<int> UpdatePrintingOrder(long printingOrderId, string computerUserName, string computerName);

	//#endregion
}
