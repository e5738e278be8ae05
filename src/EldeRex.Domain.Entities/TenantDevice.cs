/*
 * Records a named device by id, whether it is active, and optional configuration held as JSON
 * text.
 */
using EldeRex.Domain.Entities.Common;

namespace EldeRex.Domain.Entities
{
    public class TenantDevice : BaseEntity
    {
        public required string DeviceName { get; set; }
        public required string DeviceId { get; set; }
        public bool IsActive { get; set; }
        public string DeviceConfigJson { get; set; }
    }
}
