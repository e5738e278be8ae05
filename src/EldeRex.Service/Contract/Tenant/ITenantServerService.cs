using EldeRex.Domain.Entities;

namespace EldeRex.Service.Contract.Tenant
{
    /// <summary>
    /// Interface for tenant server service providing business logic for data manipulation.
    /// </summary>
    public interface ITenantServerService
    {
        /// <summary>
        /// Creates a new tenant server or updates an existing one.
        /// </summary>
        /// <param name="tenantServer">The tenant server to create or update.</param>
        /// <returns>The updated tenant server instance</returns>
        Task<TenantServer> CreateOrUpdateTenantServerAsync(TenantServer tenantServer);
        /// <summary>
        /// Retrieves the current tenant server.
        /// </summary>
        /// <returns>The current tenant server.</returns>
        Task<TenantServer> GetTenantServerAsync();
    }
}
