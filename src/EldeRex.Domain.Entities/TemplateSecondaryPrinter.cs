/*
 * Ties a branch template to a branch secondary printer and a system module, along with its
 * categories.
 */
using System.Collections.Generic;
using EldeRex.Domain.Entities.Common;

namespace EldeRex.Domain.Entities
{
    public class TemplateSecondaryPrinter : BaseEntity
    {
        public int BranchTemplateId { get; set; }
        public int BranchSecondaryPrinterId { get; set; }
        public int SystemModuleId { get; set; }

        /// <summary>
        /// Starts empty, so categories can be added without a null check.
        /// </summary>
        public List<TemplatePrinterCategory> TemplatePrinterCategories { get; set; } = new List<TemplatePrinterCategory>();
    }
}
