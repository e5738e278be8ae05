using EldeRex.Domain.Entities;

namespace EldeRex.Service.Contract.Template
{
    /// <summary>
    /// Interface for branch templates service providing business logic for data manipulation.
    /// </summary>
    public interface IBranchTemplateService
    {
        /// <summary>
        /// Creates or updates tempaltes in bulk.
        /// </summary>
        /// <param name="templates">The list of templates to create or update.</param>
        /// <returns>The list of updated template entities.</returns>
        Task<List<BranchTemplate>> CreateUpdateTemplatesAsync(List<BranchTemplate> templates);

        /// <summary>
        /// Retrieves a single template by its primary-key ID.
        /// </summary>
        /// <param name="id">Primary-key identifier of the template.</param>
        /// <returns>The matching template entity, or null if not found.</returns>
        Task<BranchTemplate> GetTemplateAsync(int id);

        /// <summary>
        /// Retrieves all templates in storage order.
        /// </summary>
        /// <returns>A list of template entities.</returns>
        Task<List<BranchTemplate>> GetTemplatesAsync();

        /// <summary>
        /// Checks if any template exist in the system.
        /// </summary>
        /// <returns>True if at least one template exist, otherwise false.</returns>
        Task<bool> HasTemplatesAsync();
    }
}
