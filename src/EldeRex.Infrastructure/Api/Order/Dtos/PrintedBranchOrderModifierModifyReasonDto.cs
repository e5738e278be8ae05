/*
 * Immutable record for one modifier reason read from JSON. CreationDateTime is a non-nullable
 * DateTime, so a JSON null there fails deserialization.
 */
using System;
using System.Text.Json.Serialization;

namespace EldeRex.Infrastructure.Api.Order.Dtos
{
    public sealed record PrintedBranchOrderModifierModifyReasonDto(
        [property: JsonPropertyName("creationDateTime")]
        DateTime CreationDateTime,

        [property: JsonPropertyName("description")]
        string Description,

        [property: JsonPropertyName("descriptionReason")]
        string DescriptionReason);
}
