/*
 * Immutable, value-compared order header carrying both OldTableName and TableName; every string
 * field and CoverNumber may be null, while Id and both dates are required.
 */
namespace EldeRex.Infrastructure.Api.Order.Dtos
{
    public sealed record MovingTableOrderHeaderDto(
        string? ModuleName,
        DateTime CreationDate,
        DateTime DeliveryDateTime,
        long Id,
        string? OldTableName,
        string? TableName,
        string? InvoiceSequence,
        int? CoverNumber
    );
}
