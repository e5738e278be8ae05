namespace EldeRex.Infrastructure.ViewModel.Receipt;

/// <summary>
/// What a receipt or a table-move slip prints; totals of zero stay null and print blank.
/// </summary>
public class ReceiptReportModel
{
    public string? InvoiceNumber { get; set; }
    public string? CashierName { get; set; }
    public string? DeliveryDate { get; set; }
    public string? DeliveryTime { get; set; }
    public string? ModuleName { get; set; }
    public string? TableName { get; set; }
    public string? OldTableName { get; set; }
    public string? CustomerName { get; set; }
    public int? CoverNumber { get; set; }
    public List<ReceiptItemModel> OrderDetails { get; set; } = [];
    public string? SubTotalPrice { get; set; }
    public string? TotalPrice { get; set; }
    public List<ReceiptCashDrawerPaymentModel> CashDrawerPayments { get; set; } = [];
    public decimal? ChangeValue { get; set; }
}
