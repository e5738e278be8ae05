/*
 * Holds the agent's local tables and adjusts the model that convention alone would give. Every
 * BranchTemplate label, the tenant's Logo and TenantLogoPath, and the device's DeviceConfigJson
 * become optional columns. Server URLs are forced to be unique.
 */
using EldeRex.Domain.Entities;
using Microsoft.EntityFrameworkCore;

namespace EldeRex.Persistence
{
    /// <summary>
    /// The agent's local SQLite store; its model matches the migrations' snapshot.
    /// </summary>
    public class LanleriaPrintAgentDbContext : DbContext, ILanleriaPrintAgentDbContext
    {
        public LanleriaPrintAgentDbContext(DbContextOptions<LanleriaPrintAgentDbContext> options) : base(options)
        {
        }

        public DbSet<TenantDevice> TenantDevices { get; set; }
        public DbSet<Tenant> Tenants { get; set; }
        public DbSet<Branch> Branches { get; set; }
        public DbSet<TenantServer> TenantServers { get; set; }
        public DbSet<PhysicalSecondaryPrinter> PhysicalSecondaryPrinters { get; set; }
        public DbSet<BranchTemplate> BranchTemplates { get; set; }
        public DbSet<TemplateSecondaryPrinter> TemplateSecondaryPrinters { get; set; }
        public DbSet<TemplatePrinterCategory> TemplatePrinterCategories { get; set; }
        public DbSet<PrintSetting> PrintSettings { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Every template label may be null; only the template's Name is required.
            foreach (var label in typeof(BranchTemplate).GetProperties().Where(p => p.Name.EndsWith("Label")))
            {
                // The string overload is needed because the property name is only known through
                // reflection here.
                modelBuilder.Entity<BranchTemplate>().Property(label.Name).IsRequired(false);
            }
            modelBuilder.Entity<Tenant>().Property(t => t.Logo).IsRequired(false);
            modelBuilder.Entity<Tenant>().Property(t => t.TenantLogoPath).IsRequired(false);
            modelBuilder.Entity<TenantDevice>().Property(d => d.DeviceConfigJson).IsRequired(false);
            // The database rejects a second row with an identical EncryptedServerUrl.
            modelBuilder.Entity<TenantServer>().HasIndex(s => s.EncryptedServerUrl).IsUnique();
        }
    }
}
