/*
 * Holds a single server record. Saving inserts the given record into an empty table; otherwise
 * only its encrypted server URL is copied onto the first row. GetTenantServerAsync returns that
 * first row untracked.
 */
using EldeRex.Domain.Entities;
using EldeRex.Persistence;
using EldeRex.Service.Contract.Tenant;
using Microsoft.EntityFrameworkCore;

namespace EldeRex.Service.Implementation.Tenant
{
    public class TenantServerService : ITenantServerService
    {
        private readonly ILanleriaPrintAgentDbContext _context;

        public TenantServerService(ILanleriaPrintAgentDbContext context)
        {
            _context = context;
        }
        public async Task<TenantServer> CreateOrUpdateTenantServerAsync(TenantServer tenantServer)
        {
            bool hasAnyServers = await _context.TenantServers.AsNoTracking().AnyAsync();
            if (!hasAnyServers)
            {
                _context.TenantServers.Add(tenantServer);
            }
            else
            {
                var existingServer = await _context.TenantServers.FirstAsync();
                // EncryptedServerUrl is the only field updated, and anything else on the argument
                // is ignored once a row exists.
                existingServer.EncryptedServerUrl = tenantServer.EncryptedServerUrl;
                _context.TenantServers.Update(existingServer);
            }

            await _context.SaveChangesAsync();
            // Returns the argument, not the stored row.
            return tenantServer;
        }
        public async Task<TenantServer?> GetTenantServerAsync()
        {
            return await _context.TenantServers.AsNoTracking().FirstOrDefaultAsync();
        }
    }
}
