namespace EldeRex.Infrastructure.ViewModel.Receipt;

/// <summary>
/// One payment line of a receipt, its amount already formatted.
/// </summary>
public class ReceiptCashDrawerPaymentModel
{
    public string Label { get; set; } = string.Empty;
    public string Amount { get; set; } = string.Empty;
}
