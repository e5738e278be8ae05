/*
 * Keeps the device record as a single row. Reads return the first row untracked. Saving inserts
 * the given device into an empty table, or copies its four fields onto the existing row.
 */
using EldeRex.Domain.Entities;
using EldeRex.Persistence;
using EldeRex.Service.Contract.Tenant;
using Microsoft.EntityFrameworkCore;


namespace EldeRex.Service.Implementation.Tenant
{
    public class TenantDeviceService : ITenantDeviceService
    {
        private readonly ILanleriaPrintAgentDbContext _context;

        public TenantDeviceService(ILanleriaPrintAgentDbContext context)
        {
            _context = context;
        }



        public async Task<TenantDevice?> GetTenantDeviceAsync()
        {
            return await _context.TenantDevices.AsNoTracking().FirstOrDefaultAsync();
        }
        public async Task<TenantDevice> CreateUpdateTenantDeviceAsync(TenantDevice tenantDevice)
        {
            bool hasAnyDevices = await _context.TenantDevices.AsNoTracking().AnyAsync();
            if (!hasAnyDevices)
            {
                _context.TenantDevices.Add(tenantDevice);
            }
            else
            {
                // The first row is loaded tracked, so SaveChanges writes the copied fields; any
                // other field keeps its stored value.
                var existingDevice = await _context.TenantDevices.FirstAsync();
                existingDevice.IsActive = tenantDevice.IsActive;
                existingDevice.DeviceConfigJson = tenantDevice.DeviceConfigJson;
                existingDevice.DeviceName = tenantDevice.DeviceName;
                existingDevice.DeviceId = tenantDevice.DeviceId;
                _context.TenantDevices.Update(existingDevice);
            }

            await _context.SaveChangesAsync();
            // Returns the argument, not the stored row.
            return tenantDevice;

        }
    }
}
