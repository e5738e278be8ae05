/*
 * Keeps the tenant as a single row, inserted when the table is empty and otherwise updated by
 * copying each listed field onto the first row. GetTenantLogo builds on that read and returns a
 * logo path only when it points at a file that exists on disk.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EldeRex.Domain.Entities;
using EldeRex.Persistence;
using EldeRex.Service.Contract.Tenant;
using Microsoft.EntityFrameworkCore;

namespace EldeRex.Service.Implementation.Tenant
{
    public class TenantService : ITenantService
    {
        private readonly ILanleriaPrintAgentDbContext _context;

        public TenantService(ILanleriaPrintAgentDbContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Domain.Entities.Tenant is written out in full because, inside the
        /// EldeRex.Service.Implementation.Tenant namespace, the bare name Tenant resolves to that
        /// namespace.
        /// </summary>
        public async Task<Domain.Entities.Tenant?> GetTenantAsync()
        {
            return await _context.Tenants.AsNoTracking().FirstOrDefaultAsync();
        }
        public async Task<Domain.Entities.Tenant> CreateUpdateTenantAsync(Domain.Entities.Tenant tenant)
        {
            bool hasAnyTenants = await _context.Tenants.AsNoTracking().AnyAsync();
            if (!hasAnyTenants)
            {
                _context.Tenants.Add(tenant);
            }
            else
            {
                // Fields not copied below keep their stored values, so a new Tenant property must
                // be added to this list to be saved on update.
                var existingTenant = await _context.Tenants.FirstAsync();
                existingTenant.EncryptedLanleriaConnectionString = tenant.EncryptedLanleriaConnectionString;
                existingTenant.Name = tenant.Name;
                existingTenant.Logo = tenant.Logo;
                existingTenant.EncryptedFirstHostIP = tenant.EncryptedFirstHostIP;
                existingTenant.StaticAssetsFolderName = tenant.StaticAssetsFolderName;
                existingTenant.ShowAlertInNewOrder = tenant.ShowAlertInNewOrder;
                existingTenant.AllowMultipleCashDrawers = tenant.AllowMultipleCashDrawers;
                existingTenant.BranchCode = tenant.BranchCode;
                existingTenant.TenantKey = tenant.TenantKey;
                existingTenant.EncryptedCompanyId = tenant.EncryptedCompanyId;
                existingTenant.TenantLogoPath = tenant.TenantLogoPath;
                _context.Tenants.Update(existingTenant);
            }

            await _context.SaveChangesAsync();
            // Returns the argument, not the stored row.
            return tenant;

        }

        public async Task<string?> GetTenantLogo()
        {
            var tenant = await GetTenantAsync();

            // Return the logo path if it exists and the file is actually there
            if (!string.IsNullOrEmpty(tenant?.TenantLogoPath) && File.Exists(tenant.TenantLogoPath))
            {
                return tenant.TenantLogoPath;
            }

            return null; // If no logo found
        }
    }
}
