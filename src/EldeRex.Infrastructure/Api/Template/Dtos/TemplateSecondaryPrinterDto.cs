using System;
using System.Collections.Generic;

namespace EldeRex.Infrastructure.Api.Template.Dtos;

/// <summary>
/// Data Transfer Object representing the assignment of a branch secondary printer
/// to a template along with its category associations.
/// </summary>
public record TemplateSecondaryPrinterDto(
    /// <summary>
    /// Unique identifier of the template printer assignment.
    /// </summary>
    int Id,

    /// <summary>
    /// Identifier of the associated branch template.
    /// </summary>
    int BranchTemplateId,

    /// <summary>
    /// Identifier of the branch secondary printer.
    /// </summary>
    int BranchSecondaryPrinterId,

    /// <summary>
    /// Identifier of the system module associated with the template.
    /// </summary>
    int SystemModuleId,

    /// <summary>
    /// List of categories associated with this printer.
    /// </summary>
    List<TemplatePrinterCategoryDto> TemplatePrinterCategories
);
