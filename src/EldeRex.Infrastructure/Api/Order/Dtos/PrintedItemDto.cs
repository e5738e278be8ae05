/*
 * Immutable item record bound from JSON. NameAr is declared nullable, and CompanyCategoryId is
 * read as an integer.
 */
using System.Text.Json.Serialization;

namespace EldeRex.Infrastructure.Api.Order.Dtos
{
    public sealed record PrintedItemDto(
        [property: JsonPropertyName("name")]
        string Name,

        [property: JsonPropertyName("nameAr")]
        string? NameAr,

        [property: JsonPropertyName("companyCategoryId")]
        int CompanyCategoryId);
}
