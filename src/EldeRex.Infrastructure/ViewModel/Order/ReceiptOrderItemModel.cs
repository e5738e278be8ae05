using EldeRex.Infrastructure.Api.Order.Dtos;
using EldeRex.Infrastructure.Messaging.Dtos;

namespace EldeRex.Infrastructure.ViewModel.Order;

/// <summary>
/// One receipt line of an order item for a print job. A line printed as deleted shows as its
/// quantity what this job removed, with a leading "-".
/// </summary>
public class ReceiptOrderItemModel
{
    public string ItemName { get; }
    public string Quantity { get; }
    public string Price { get; }
    public int Order { get; }

    public ReceiptOrderItemModel(PrintedOrderItemDto item, PrintJobDto printJob, bool showModifiersItemsAndNotes, int templateType, bool printOnlyNewItems = false, bool isDeleted = false)
    {
        var lines = new List<string?>
        {
            printJob.Lang == "ar" && !string.IsNullOrEmpty(item.Item.NameAr) ? item.Item.NameAr : item.Item.Name
        };
        if (showModifiersItemsAndNotes)
        {
            lines.AddRange(item.BranchOrderModifiers.Where(m => !m.Deleted).Select(m => m.ItemModifierDetails?.ItemName));
            lines.Add(item.Note);
        }
        ItemName = string.Join(Environment.NewLine, lines.Where(l => !string.IsNullOrEmpty(l)));

        var quantity = item.Quantity;
        if (isDeleted)
        {
            // Only the line's own modify reasons of this job tell how much was removed.
            var reasons = item.OrderDetailsModifyReasons.Where(r => r.CreationDateTime == printJob.CreationDate).ToList();
            quantity = -(reasons.Count > 0 ? reasons.Sum(r => r.OldQuantity - r.Quantity) : item.Quantity);
        }
        Quantity = quantity.ToString("0.###");
        Price = item.Price.ToString("0.###");
        Order = item.Order;
    }
}
