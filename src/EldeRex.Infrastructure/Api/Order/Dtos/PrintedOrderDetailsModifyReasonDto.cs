/*
 * Immutable record of one change to an order detail, read from JSON. It pairs each new value with
 * its previous one, Quantity with OldQuantity and Subtotal with OldSubtotal, so readers can
 * compare before and after.
 */
using System;
using System.Text.Json.Serialization;
using EldeRex.Infrastructure.Api.Order.Enums;

namespace EldeRex.Infrastructure.Api.Order.Dtos
{
    public sealed record PrintedOrderDetailsModifyReasonDto(
        [property: JsonPropertyName("description")]
        string Description,

        [property: JsonPropertyName("descriptionReason")]
        string DescriptionReason,

        [property: JsonPropertyName("creationDateTime")]
        DateTime CreationDateTime,

        [property: JsonPropertyName("modifyStatus")]
        ModifyStatus? ModifyStatus,

        [property: JsonPropertyName("quantity")]
        decimal Quantity,

        [property: JsonPropertyName("oldQuantity")]
        decimal OldQuantity,

        [property: JsonPropertyName("subtotal")]
        decimal Subtotal,

        [property: JsonPropertyName("oldSubtotal")]
        decimal OldSubtotal);
}
