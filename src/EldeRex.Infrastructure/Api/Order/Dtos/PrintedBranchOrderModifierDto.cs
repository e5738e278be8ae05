/*
 * Immutable record for one modifier line read from JSON, with its modify reasons and item modifier
 * details nested as further records. Each constructor parameter binds to the camelCase JSON
 * property named on it, and only CreationDateTime accepts null.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace EldeRex.Infrastructure.Api.Order.Dtos
{
    public sealed record PrintedBranchOrderModifierDto(
        [property: JsonPropertyName("branchOrderModifierModifyReasons")]
        List<PrintedBranchOrderModifierModifyReasonDto> BranchOrderModifierModifyReasons,

        [property: JsonPropertyName("itemModifierDetails")]
        PrintedItemModifierDetailsDto ItemModifierDetails,

        [property: JsonPropertyName("creationDateTime")]
        DateTime? CreationDateTime,

        [property: JsonPropertyName("price")]
        decimal Price,

        [property: JsonPropertyName("deleted")]
        bool Deleted,

        [property: JsonPropertyName("quantity")]
        decimal Quantity);
}
