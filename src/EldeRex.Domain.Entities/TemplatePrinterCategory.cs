/*
 * Links a template secondary printer to one company category by id.
 */
using EldeRex.Domain.Entities.Common;

namespace EldeRex.Domain.Entities
{
    public class TemplatePrinterCategory : BaseEntity
    {
        public int TemplateSecondaryPrinterId { get; set; }
        public int CompanyCategoryId { get; set; }
    }
}
