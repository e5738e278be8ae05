/*
 * Holds a branch with an encrypted id and a name that must be set at creation; phone and address
 * default to empty strings.
 */
using EldeRex.Domain.Entities.Common;

namespace EldeRex.Domain.Entities
{
    public sealed class Branch : BaseEntity
    {
        public required string EncryptedBranchId { get; set; }
        public required string Name { get; set; }
        public string Phone { get; set; } = "";
        public string Address { get; set; } = "";
    }
}
