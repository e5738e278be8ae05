/*
 * Contract for loading order headers, either for a moved table by printing order id or for a print
 * job and template type.
 */
using EldeRex.Infrastructure.Api.Order.Dtos;
using EldeRex.Infrastructure.Messaging.Dtos;

namespace EldeRex.Infrastructure.Api.Order;

public interface IOrderApi
{
	//#region Methods
	Task<MovingTableOrderHeaderDto?> GetMovedTableOrderDetails(long printingOrderId, CancellationToken cancellationToken);
	Task<PrintedBranchOrderHeaderDto?> GetOrderDetails(PrintJobDto printingOrderParam, int templateType, CancellationToken cancellationToken);

	//#endregion
}
