/*
 * Holds one server URL, kept only in encrypted form.
 */
using EldeRex.Domain.Entities.Common;

namespace EldeRex.Domain.Entities
{
    public class TenantServer : BaseEntity
    {
        public required string EncryptedServerUrl { get; set; }
    }
}
