/*
 * Exposes the print agent's database context as an interface, with one DbSet per stored entity
 * plus ChangeTracker, Entry, Database and SaveChangesAsync. Callers can query, track and persist
 * entities through it without depending on a concrete context class.
 */
using System.Threading;
using System.Threading.Tasks;
using EldeRex.Domain.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace EldeRex.Persistence
{
    public interface ILanleriaPrintAgentDbContext
    {
        DbSet<TenantDevice> TenantDevices { get; set; }
        DbSet<Tenant> Tenants { get; set; }
        DbSet<Branch> Branches { get; set; }
        DbSet<TenantServer> TenantServers { get; set; }
        DbSet<PhysicalSecondaryPrinter> PhysicalSecondaryPrinters { get; set; }
        DbSet<BranchTemplate> BranchTemplates { get; set; }
        DbSet<TemplateSecondaryPrinter> TemplateSecondaryPrinters { get; set; }
        DbSet<TemplatePrinterCategory> TemplatePrinterCategories { get; set; }
        DbSet<PrintSetting> PrintSettings { get; set; }
        ChangeTracker ChangeTracker { get; }
        /// <summary>
        /// Adds, edits and removes made on the sets reach the database only when this is awaited.
        /// </summary>
        Task<int> SaveChangesAsync(CancellationToken cancellationToken = default);
        EntityEntry<TEntity> Entry<TEntity>(TEntity entity) where TEntity : class;
        DatabaseFacade Database { get; }
    }
}
