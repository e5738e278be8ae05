/*
 * Measurement unit record bound from JSON, with Name declared non-nullable and NameAr declared
 * nullable.
 */
using System.Text.Json.Serialization;

namespace EldeRex.Infrastructure.Api.Order.Dtos
{
    public sealed record PrintedMeasurementUnitDto(
        [property: JsonPropertyName("name")]
        string Name,

        [property: JsonPropertyName("nameAr")]
        string? NameAr);
}
