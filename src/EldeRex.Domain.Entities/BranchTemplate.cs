/*
 * Describes how a branch's printed receipt or ticket is laid out. Text labels name each printed
 * section, boolean switches choose which parts appear, and integer fields hold the template type
 * and printer driver type. The list of secondary printer entries links the template to further
 * printers, and each entry carries its own category list.
 */
using System.Collections.Generic;
using EldeRex.Domain.Entities.Common;

namespace EldeRex.Domain.Entities
{
    public sealed class BranchTemplate : BaseEntity
    {
        /// <summary>
        /// Links the template to a company branch by integer id; no navigation object is held here.
        /// </summary>
        public int CompanyBranchId { get; set; }
        /// <summary>
        /// None of the string labels are required or initialized, so each one is null until it is
        /// assigned.
        /// </summary>
        public string Name { get; set; }
        public string TitleLabel { get; set; }
        public string InvoiceNumberLabel { get; set; }
        public string CustomerLabel { get; set; }
        public string ServedByLabel { get; set; }
        public bool ShowLogo { get; set; }
        public bool ShowModifiedItems { get; set; }
        public bool ShowModifiersItemsAndNotes { get; set; }
        public bool ShowOrderNote { get; set; }
        public bool ShowDeliveryAddress { get; set; }
        public bool PrintLarger { get; set; }
        public bool ShowPrice { get; set; }
        public bool PrintOnlyNewItems { get; set; }
        public bool ShowDeliveryCharge { get; set; }
        public bool ShowBreakdown { get; set; }
        public string ItemLabel { get; set; }
        public string QuantityLabel { get; set; }
        public string PriceLabel { get; set; }
        public string SubTotalLabel { get; set; }
        public string TaxLabel { get; set; }
        public string ToPayLabel { get; set; }
        public string DeliveryChargeLabel { get; set; }
        public string CashLabel { get; set; }
        public string ChangeLabel { get; set; }
        /// <summary>
        /// Nullable, unlike ShowFooter, so a header setting can be absent instead of defaulting to
        /// false.
        /// </summary>
        public bool? ShowHeader { get; set; }
        public string HeaderLabel { get; set; }
        public bool ShowFooter { get; set; }
        public string FooterLabel { get; set; }
        public string OrderNoteLabel { get; set; }
        public string ServiceLabel { get; set; }
        /// <summary>
        /// Both this and PrinterDriverType are plain integers; this class gives no meaning to
        /// particular values.
        /// </summary>
        public int TemplateType { get; set; }
        public string KNetLabel { get; set; }
        public string MasterCardLabel { get; set; }
        public string VisaLabel { get; set; }
        public string TableNameLabel { get; set; }
        public int PrinterDriverType { get; set; }
        /// <summary>
        /// Has no initializer, unlike the category list on TemplateSecondaryPrinter, so it is null
        /// until it is assigned.
        /// </summary>
        public List<TemplateSecondaryPrinter> TemplateSecondaryPrinters { get; set; }
        public bool ShowQRCode { get; set; }
        public string DriverLabel { get; set; }
        public bool ShowDriver { get; set; }
        public bool IsNotCachedButOtherTemplatesCached { get; set; }
    }
}
