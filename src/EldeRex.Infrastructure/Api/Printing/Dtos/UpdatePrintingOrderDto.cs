/*
 * Identifies a printing order by its long Id, with optional computer and user names.
 */
namespace EldeRex.Infrastructure.Api.Printing.Dtos
{
    public sealed record UpdatePrintingOrderDto(
        long PrintingOrderId,
        string? ComputerName,
        string? ComputerUserName);
}
