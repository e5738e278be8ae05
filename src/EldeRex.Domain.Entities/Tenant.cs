/*
 * Stores a tenant's encrypted company id, connection string and host IP, along with its name,
 * asset folder, key, branch code and order and cash-drawer options.
 */
using EldeRex.Domain.Entities.Common;

namespace EldeRex.Domain.Entities
{
    public class Tenant : BaseEntity
    {
        public required string EncryptedCompanyId { get; set; }
        public required string EncryptedLanleriaConnectionString { get; set; }
        public required string Name { get; set; }
        /// <summary>
        /// Neither Logo nor TenantLogoPath is required or initialized, so either one may be null.
        /// </summary>
        public string Logo { get; set; }
        public required string EncryptedFirstHostIP { get; set; }
        public required string StaticAssetsFolderName { get; set; }
        public bool ShowAlertInNewOrder { get; set; }
        public bool AllowMultipleCashDrawers { get; set; }
        public required string TenantKey { get; set; }
        public required string BranchCode { get; set; }
        public string TenantLogoPath { get; set; }
    }
}
