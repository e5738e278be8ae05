/*
 * Maps a named physical printer on a device to a branch secondary printer, with its own printer id
 * alongside the inherited Id.
 */
using EldeRex.Domain.Entities.Common;

namespace EldeRex.Domain.Entities
{
    public sealed class PhysicalSecondaryPrinter : BaseEntity
    {
        public int PhysicalSecondaryPrinterId { get; set; }
        public int BranchSecondaryPrinterId { get; set; }
        public required string PhysicalPrinterName { get; set; }
        public required string DeviceId { get; set; }
    }
}
