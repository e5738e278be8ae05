/*
 * Immutable result holding an unprinted job count with a status and message.
 */
namespace EldeRex.Infrastructure.Api.Printing.Dtos
{
    public record PrintJobRecoveryResultDto(
        int TotalUnprinted,
        MessageStatus Status,
        string Message);
}
