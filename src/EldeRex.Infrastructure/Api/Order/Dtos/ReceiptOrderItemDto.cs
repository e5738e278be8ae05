/*
 * Holds one receipt line with quantity and price already as strings.
 */
namespace EldeRex.Infrastructure.Api.Order.Dtos;

public sealed record ReceiptOrderItemDto(string ItemName, string Quantity, string Price, int Order);
