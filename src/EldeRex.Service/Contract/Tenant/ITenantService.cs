using EldeRex.Domain.Entities;

namespace EldeRex.Service.Contract.Tenant
{
    /// <summary>
    /// Interface for tenant service providing business logic for data manipulation.
    /// </summary>
    public interface ITenantService
    {
        /// <summary>
        /// Retrieves a tenant by its unique identifier
        /// </summary>
        /// <returns>The tenant instance if found; otherwise, null</returns>
        Task<Domain.Entities.Tenant?> GetTenantAsync();
        /// <summary>
        /// Creates a new tenant or updates an existing one.
        /// </summary>
        /// <param name="tenant">The tenant to create or update.</param>
        /// <returns>The updated tenant instance.</returns>
        Task<Domain.Entities.Tenant> CreateUpdateTenantAsync(Domain.Entities.Tenant tenant);
        /// <summary>
        /// Retrieves the logo URL of the tenant.
        /// </summary>
        /// <returns>A string containing the URL of the tenant's logo.</returns>
        Task<string> GetTenantLogo();
    }
}
