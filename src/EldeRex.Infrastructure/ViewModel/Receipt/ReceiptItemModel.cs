namespace EldeRex.Infrastructure.ViewModel.Receipt;

/// <summary>
/// One printed receipt line; quantity and price are already formatted.
/// </summary>
public class ReceiptItemModel
{
    public string Name { get; set; } = string.Empty;
    public string Quantity { get; set; } = string.Empty;
    public string Price { get; set; } = string.Empty;
}
