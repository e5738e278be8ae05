using EldeRex.Domain.Entities;

namespace EldeRex.Service.Contract.Tenant
{
    /// <summary>
    /// Interface for tenant device service providing business logic for data manipulation.
    /// </summary>
    public interface ITenantDeviceService
    {
        /// <summary>
        /// Retrieves the device associated with the tenant.
        /// </summary>
        /// <returns>The device instance if found; otherwise, null.</returns>
        Task<TenantDevice> GetTenantDeviceAsync();

        /// <summary>
        /// Creates or updates a device.
        /// </summary>
        /// <param name="tenantDevice">The device to create or update.</param>
        /// <returns>The updated device instance</returns>
        Task<TenantDevice> CreateUpdateTenantDeviceAsync(TenantDevice tenantDevice);
    }
}
