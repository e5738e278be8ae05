/*
 * Holds one branch's print template settings as a positional record: label texts for receipt
 * sections and payment methods, boolean flags that switch sections on or off, integer codes for
 * the template and printer driver type, and a list of secondary printer entries.
 */
using System.Collections.Generic;

namespace EldeRex.Infrastructure.Api.Template.Dtos;

/// <summary>
/// Record equality compares each member by value, but TemplateSecondaryPrinters is a List, so two
/// instances are equal only when they hold the same list object, not merely lists with equal
/// contents.
/// </summary>
public record BranchTemplateDto(
    int Id,
    int CompanyBranchId,
    string Name,
    string TitleLabel,
    string InvoiceNumberLabel,
    string CustomerLabel,
    string ServedByLabel,
    bool ShowLogo,
    bool ShowModifiedItems,
    bool ShowModifiersItemsAndNotes,
    bool ShowOrderNote,
    bool ShowDeliveryAddress,
    bool PrintLarger,
    bool ShowPrice,
    bool PrintOnlyNewItems,
    bool ShowDeliveryCharge,
    bool ShowBreakdown,
    string ItemLabel,
    string QuantityLabel,
    string PriceLabel,
    string SubTotalLabel,
    string TaxLabel,
    string ToPayLabel,
    string DeliveryChargeLabel,
    string CashLabel,
    string ChangeLabel,
    bool ShowHeader,
    string HeaderLabel,
    bool ShowFooter,
    string FooterLabel,
    string OrderNoteLabel,
    string ServiceLabel,
    int TemplateType,
    string KNetLabel,
    string MasterCardLabel,
    string VisaLabel,
    string TableNameLabel,
    int PrinterDriverType,
    List<TemplateSecondaryPrinterDto> TemplateSecondaryPrinters,
    bool ShowQRCode,
    string DriverLabel,
    bool ShowDriver,
    bool IsNotCachedButOtherTemplatesCached
);
