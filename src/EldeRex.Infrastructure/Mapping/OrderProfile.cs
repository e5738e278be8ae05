/*
 * Maps order print data into receipt models. A tuple of order header DTO, branch template, print
 * job and secondary printer id becomes a header model. The header members come from the DTO, and
 * ChangeValue is kept only for invoice templates. OrderDetails is filled afterwards by the private
 * helper, which picks order lines by the template's printer categories and, when only new items
 * print, by matching line, modifier or modify-reason timestamps to the print job's creation time.
 */
using AutoMapper;
using EldeRex.Domain.Entities;
using EldeRex.Infrastructure.Api.Order.Dtos;
using EldeRex.Infrastructure.Api.Order.Enums;
using EldeRex.Infrastructure.Messaging.Dtos;
using EldeRex.Infrastructure.ViewModel.Order;

namespace EldeRex.Infrastructure.Mapping;
public class OrderProfile: Profile
{
    public OrderProfile()
    {
        CreateMap<PrintedBranchOrderHeaderDto, PrintedBranchOrderHeaderModel>();

        CreateMap<ReceiptOrderItemModel, ReceiptOrderItemDto>();

        // Item4 is the secondary printer id handed to the helper; AfterMap runs after member
        // mapping, so OrderDetails is set by the helper and not by IncludeMembers.
        CreateMap<(PrintedBranchOrderHeaderDto, BranchTemplate, PrintJobDto, int), PrintedBranchOrderHeaderModel>()
            .IncludeMembers(s => s.Item1)
            .ForMember(d => d.ChangeValue, opt => opt.MapFrom(s => s.Item2.TemplateType == (int)TemplateType.Invoice ? s.Item3.Change : null))
            .AfterMap((src, dest) => dest.OrderDetails = MappingPrintedOrderItemsToReportItems(src.Item1, src.Item2, src.Item3, src.Item4));
    }

    private static List<ReceiptOrderItemModel> MappingPrintedOrderItemsToReportItems(PrintedBranchOrderHeaderDto order, BranchTemplate template, PrintJobDto printJob, int branchSecondaryPrinterId)
    {
        // Categories come from every secondary printer entry that matches both the printer id and
        // the order's system module; a null entry list gives an empty list.
        var cats = template.TemplateSecondaryPrinters?
            .Where(s => s.BranchSecondaryPrinterId == branchSecondaryPrinterId
                        && s.SystemModuleId == order.SystemModuleId)
            .SelectMany(x => x.TemplatePrinterCategories)
            .ToList()
            ?? new List<TemplatePrinterCategory>();

        // An empty category list means no filter, so IsInCat passes every line; with categories 3
        // and 7 listed, a line in category 5 is dropped.
        var hasCatFilter = cats.Any();

        bool IsInCat(int companyCategoryId) =>
            !hasCatFilter || cats.Any(s => s.CompanyCategoryId == companyCategoryId);

        // A line is added by this job when it, or one of its modifiers, is stamped with the job's
        // creation time.
        bool IsAddedByJob(PrintedOrderItemDto item) =>
            item.CreationDateTime == printJob.CreationDate
            || item.BranchOrderModifiers.Any(k => k.CreationDateTime == printJob.CreationDate);

        if (template.PrintOnlyNewItems)
        {
            // Any line added by this job marks an add job; otherwise the job is treated as a
            // change or removal.
            if (order.PrintedOrderItems.Any(IsAddedByJob))
            {
                // Only the lines added by this job print.
                return order.PrintedOrderItems
                    .Where(x => IsInCat(x.Item.CompanyCategoryId) && IsAddedByJob(x))
                    .Select(x => new ReceiptOrderItemModel(
                        x,
                        printJob,
                        template.ShowModifiersItemsAndNotes,
                        template.TemplateType))
                    .ToList();
            }

            // Change or removal job: a line prints when its own modify reasons, or those of any of
            // its modifiers, carry the job's creation time, and it is built with isDeleted true.
            return order.PrintedOrderItems
                .Where(x => x.OrderDetailsModifyReasons.Any(p => p.CreationDateTime == printJob.CreationDate)
                            || x.BranchOrderModifiers.Any(o => o.BranchOrderModifierModifyReasons.Any(n => n.CreationDateTime == printJob.CreationDate)))
                .Where(x => IsInCat(x.Item.CompanyCategoryId))
                .Select(r => new ReceiptOrderItemModel(
                    r,
                    printJob,
                    template.ShowModifiersItemsAndNotes,
                    template.TemplateType,
                    template.PrintOnlyNewItems,
                    isDeleted: true))
                .ToList();
        }

        // Invoices, printed bills and returned orders drop deleted and returned lines; other types
        // keep them.
        var invoiceLike = template.TemplateType is (int)TemplateType.Invoice or (int)TemplateType.PrintingBill or (int)TemplateType.ReturnedOrder;
        // Full print: every line in the printer's categories, built with isDeleted false.
        return order.PrintedOrderItems
            .Where(x => IsInCat(x.Item.CompanyCategoryId))
            .Where(s => invoiceLike ? !s.Deleted && !s.IsReturned : true)
            .Select(x => new ReceiptOrderItemModel(
                x,
                printJob,
                template.ShowModifiersItemsAndNotes,
                template.TemplateType,
                template.PrintOnlyNewItems,
                isDeleted: false))
            .ToList();
    }
}
