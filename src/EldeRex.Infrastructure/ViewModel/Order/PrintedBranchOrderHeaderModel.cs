using EldeRex.Infrastructure.Api.Order.Dtos;

namespace EldeRex.Infrastructure.ViewModel.Order;

/// <summary>
/// An order prepared for one print job: the header fields a receipt prints and the lines chosen
/// for the job's printer.
/// </summary>
public class PrintedBranchOrderHeaderModel
{
    public string? InvoiceSequence { get; set; }
    public decimal SubTotalPrice { get; set; }
    public decimal TotalPrice { get; set; }
    public DateTime DeliveryDateTime { get; set; }
    public decimal? ChangeValue { get; set; }
    public string? TableName { get; set; }
    public string? ModuleName { get; set; }
    public string? CustomerName { get; set; }
    public int? CoverNumber { get; set; }
    public List<CashDrawerPaymentDto> CashDrawerPayments { get; set; } = [];
    public List<ReceiptOrderItemModel> OrderDetails { get; set; } = [];
}
