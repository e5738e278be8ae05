using System;

namespace EldeRex.Infrastructure.Api.Template.Dtos;

/// <summary>
/// Data Transfer Object representing the association between a category
/// and a template secondary printer.
/// </summary>
public record TemplatePrinterCategoryDto(
    /// <summary>
    /// Unique identifier of the category-printer association.
    /// </summary>
    int Id,

    /// <summary>
    /// Identifier of the template secondary printer.
    /// </summary>
    int TemplateSecondaryPrinterId,

    /// <summary>
    /// Identifier of the company category.
    /// </summary>
    int CompanyCategoryId
);
