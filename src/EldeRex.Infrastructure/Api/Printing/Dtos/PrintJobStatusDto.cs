/*
 * Holds one print job's Id, status text and error message as an immutable record.
 */
namespace EldeRex.Infrastructure.Api.Printing.Dtos
{
    public record PrintJobStatusDto(
            int Id,
            string Status,
            string ErrorMessage
        );
}
