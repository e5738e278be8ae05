/*
 * Immutable parameters naming a branch by integer Id and a device by string.
 */
namespace EldeRex.Infrastructure.Api.Printing.Dtos
{
    public record RecoverUnsentPrintJobsParamDto(
        int BranchId, 
        string DeviceId);
}
