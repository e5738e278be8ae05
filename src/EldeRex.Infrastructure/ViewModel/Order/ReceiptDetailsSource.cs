/*
 * Models where receipt data comes from as one of three sealed record cases, each carrying its own
 * details type: moved order, normal order or cash drawer.
 */
using EldeRex.Infrastructure.Api.CashDrawer.Dtos;
using EldeRex.Infrastructure.Api.Order.Dtos;

namespace EldeRex.Infrastructure.ViewModel.Order;

public abstract record ReceiptDetailsSource
{
    public sealed record MovedOrder(MovingTableOrderHeaderDto Details) : ReceiptDetailsSource;

    public sealed record NormalOrder(PrintedBranchOrderHeaderModel Details) : ReceiptDetailsSource;

    public sealed record CashDrawer(CashDrawerDto Details) : ReceiptDetailsSource;
}
