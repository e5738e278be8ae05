using EldeRex.Domain.Entities;

namespace EldeRex.Service.Contract.Printer
{
    /// <summary>
    /// Interface for physical secondary printer service providing business logic for data manipulation.
    /// </summary>
    public interface IPhysicalSecondaryPrinterService
    {
        /// <summary>
        /// Creates or updates physical secondary printers in bulk.
        /// </summary>
        /// <param name="physicalSecondaryPrinters">The list of printers to create or update.</param>
        /// <returns>The list of updated printer entities.</returns>
        Task<List<PhysicalSecondaryPrinter>> CreateUpdatePhysicalSecondaryPrintersAsync(List<PhysicalSecondaryPrinter> physicalSecondaryPrinters);

        /// <summary>
        /// Retrieves a single <see cref="PhysicalSecondaryPrinter"/> by its primary-key ID.
        /// </summary>
        /// <param name="id">Primary-key identifier of the printer.</param>
        /// <returns>The matching printer entity, or null if not found.</returns>
        Task<PhysicalSecondaryPrinter> GetPhysicalSecondaryPrinterAsync(int id);

        /// <summary>
        /// Retrieves all physical secondary printers in storage order.
        /// </summary>
        /// <returns>A list of printer entities.</returns>
        Task<List<PhysicalSecondaryPrinter>> GetPhysicalSecondaryPrintersAsync();

        /// <summary>
        /// Checks if any printers exist in the system.
        /// </summary>
        /// <returns>True if at least one printer exists, otherwise false.</returns>
        Task<bool> HasPhysicalSecondaryPrintersAsync();
    }
}
