/*
 * Holds one optional item name, read from the JSON property itemName.
 */
using System.Text.Json.Serialization;

namespace EldeRex.Infrastructure.Api.Order.Dtos
{
    public sealed record PrintedItemModifierDetailsDto(
        [property: JsonPropertyName("itemName")]
        string? ItemName);
}
