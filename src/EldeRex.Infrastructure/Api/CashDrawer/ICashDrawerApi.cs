/*
 * Contract that looks up cash drawer details from a print job; the result may be null.
 */
using EldeRex.Infrastructure.Api.CashDrawer.Dtos;
using EldeRex.Infrastructure.Messaging.Dtos;

namespace EldeRex.Infrastructure.Api.CashDrawer;

public interface ICashDrawerApi
{
	//#region Methods

	Task<CashDrawerDto?> GetCashDrawerDetails(PrintJobDto job, CancellationToken cancellationToken);

	//#endregion
}
