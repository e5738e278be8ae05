/*
 * Gives every entity an integer Id, which defaults to zero.
 */
namespace EldeRex.Domain.Entities.Common
{
    public abstract class BaseEntity
    {
        public int Id { get; set; }
    }
}
