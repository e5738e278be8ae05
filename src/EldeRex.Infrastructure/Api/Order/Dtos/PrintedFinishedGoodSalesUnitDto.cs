/*
 * Wraps exactly one measurement unit record under the JSON property measurementUnit.
 */
using System.Text.Json.Serialization;

namespace EldeRex.Infrastructure.Api.Order.Dtos
{
    public sealed record PrintedFinishedGoodSalesUnitDto(
        [property: JsonPropertyName("measurementUnit")]
        PrintedMeasurementUnitDto MeasurementUnit);
}
