/*
 * Request body for adding physical secondary printers; every required member must be set when it
 * is constructed.
 */
namespace EldeRex.Infrastructure.Api.Printing.Dtos;

public class AddingPhysicalSecondaryPrintersParamModel
{
    public required Dictionary<int, string> AssignedPhysicalSecondaryPrinters { get; set; }
    public required int BranchId { get; set; }
    public required string DeviceId { get; set; }
}
