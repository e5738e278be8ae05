/*
 * Builds order, template and print-job DTOs with small factories, maps them through the registered
 * AutoMapper in two steps, and checks the receipt that comes out. The first step maps an (order,
 * template, job, printer id) tuple to PrintedBranchOrderHeaderModel. The second maps that model
 * together with the same job to ReceiptReportModel, so the job feeds both steps. Each test builds
 * its own back end, which xUnit disposes after the test through IDisposable. The tests cover line
 * order, number formatting, Arabic output, modifier lines, category filtering per printer, the
 * lines an add or change job prints, and which templates drop deleted or returned lines.
 */
using AutoMapper;
using EldeRex.Domain.Entities;
using EldeRex.Infrastructure.Api.Order.Dtos;
using EldeRex.Infrastructure.Messaging.Dtos;
using EldeRex.Infrastructure.ViewModel.Order;
using EldeRex.Infrastructure.ViewModel.Receipt;
using Xunit;

namespace EldeRex.Tests;

/// <summary>
/// Receipt data for a print job: order, template, job and printer id to ReceiptReportModel,
/// through the mapper that the registration configures with the project's profiles.
/// </summary>
public class ReceiptTests : IDisposable
{
    /// <summary>
    /// Fixed job time. Items or modifiers created at this instant are the ones the add and change
    /// jobs treat as new.
    /// </summary>
    private static readonly DateTime JobTime = new(2025, 3, 4, 18, 30, 0);
    /// <summary>
    /// Default creation time for items, 20 minutes before the job, so an item counts as old unless
    /// a test passes JobTime.
    /// </summary>
    private static readonly DateTime Earlier = JobTime.AddMinutes(-20);
    private readonly BackEnd _backEnd = new();
    /// <summary>
    /// Resolved from the back end on each access rather than cached.
    /// </summary>
    private IMapper Mapper => _backEnd.Get<IMapper>();

    public void Dispose() => _backEnd.Dispose();

    /// <summary>
    /// Unit price is always 1.250 and the line total is quantity times that, so quantity 2 gives
    /// 2.500. By default the item is in category 10, created at Earlier, and neither deleted nor
    /// returned.
    /// </summary>
    private static PrintedOrderItemDto Item(string name, decimal quantity, int order = 1, int category = 10, DateTime? created = null,
        bool deleted = false, bool returned = false, List<PrintedOrderDetailsModifyReasonDto>? reasons = null,
        List<PrintedBranchOrderModifierDto>? modifiers = null, string nameAr = "", string note = "")
        => new(new PrintedItemDto(name, nameAr, category), modifiers ?? [], reasons ?? [], created ?? Earlier, quantity, 1.250m,
            order, note, quantity * 1.250m, null, deleted, returned, null, null!);

    /// <summary>
    /// Defaults give subtotal 5, total 5.5, table "T3", module name "Takeaway", customer "Sara",
    /// cover 2, one cash payment of 10, and delivery at 19:05 on the job's day. The category-filter
    /// test relies on module 1.
    /// </summary>
    private static PrintedBranchOrderHeaderDto Order(List<PrintedOrderItemDto> items, decimal subTotal = 5m, decimal total = 5.5m,
        string? deliveryDate = "2025-03-04T19:05:00", int module = 1)
        => new(1, subTotal, "INV-7", null, null, null, total, null, null, null, null, false, "Takeaway", null, null, deliveryDate,
            items, null, [new CashDrawerPaymentDto(1, "Cash", 10m, null, Infrastructure.Api.Order.Enums.PaymentWay.Cash, 1)],
            4m, null, "T3", "Sara", null, null, null, null, null, null, null, 2, false, module);

    /// <summary>
    /// Type 1 by default, with no secondary printers unless a list is passed.
    /// </summary>
    private static BranchTemplate Template(int type = 1, bool printOnlyNewItems = false, bool showModifiers = false, List<TemplateSecondaryPrinter>? printers = null)
        => new() { Name = "Invoice", TemplateType = type, PrintOnlyNewItems = printOnlyNewItems, ShowModifiersItemsAndNotes = showModifiers, TemplateSecondaryPrinters = printers ?? [] };

    /// <summary>
    /// Language defaults to "en", the time is JobTime and the cashier is "cashier1". The test
    /// asserts that the 4.5 here comes out as the receipt's ChangeValue.
    /// </summary>
    private static PrintJobDto Job(string lang = "en") => new(5, 1, lang, 2, JobTime, 4.5m, "cashier1");

    private ReceiptReportModel Receipt(PrintedBranchOrderHeaderDto order, BranchTemplate template, PrintJobDto job, int printerId = 7)
    {
        // The tuple is the mapping's source type, so the element order and types must match the
        // registered map.
        var model = Mapper.Map<PrintedBranchOrderHeaderModel>((order, template, job, printerId));
        return Mapper.Map<ReceiptReportModel>((model, job));
    }

    private static List<string> Names(ReceiptReportModel receipt) => receipt.OrderDetails.Select(d => d.Name).ToList();

    [Fact]
    public void AnInvoiceCarriesTheOrderTheJobAndItsLinesSortedByOrder()
    {
        // Tea has order 2 and Cake has order 1, so sorting by order puts Cake first.
        var receipt = Receipt(Order([Item("Tea", 2, order: 2), Item("Cake", 1, order: 1)]), Template(), Job());

        Assert.Equal(["Cake", "Tea"], Names(receipt));
        Assert.Equal("2", receipt.OrderDetails[1].Quantity);
        // The unit price 1.250 prints as "1.25", and the totals 5 and 5.5 print without trailing
        // zeros.
        Assert.Equal("1.25", receipt.OrderDetails[1].Price);
        Assert.Equal("INV-7", receipt.InvoiceNumber);
        Assert.Equal("5", receipt.SubTotalPrice);
        Assert.Equal("5.5", receipt.TotalPrice);
        Assert.Equal("cashier1", receipt.CashierName);
        // In English, 2025-03-04T19:05:00 prints as day, full month name and year.
        Assert.Equal("04-March-2025", receipt.DeliveryDate);
        Assert.Equal(("T3", "Takeaway", "Sara", 2), (receipt.TableName, receipt.ModuleName, receipt.CustomerName, receipt.CoverNumber));
        Assert.Equal("Cash", receipt.CashDrawerPayments.Single().Label);
        Assert.Equal("10", receipt.CashDrawerPayments.Single().Amount);
        Assert.Equal(4.5m, receipt.ChangeValue);
    }

    [Fact]
    public void OnlyTheInvoiceTemplateTakesTheJobsChange()
    {
        // Type 2 gives a null ChangeValue even though the job carries 4.5.
        Assert.Null(Receipt(Order([Item("Tea", 1)]), Template(type: 2), Job()).ChangeValue);
    }

    [Fact]
    public void TotalsOfZeroPrintBlankAndAnOrderWithoutDeliveryDateStillMaps()
    {
        // Zero totals map to null instead of "0", and a null delivery date does not stop the lines
        // from mapping.
        var receipt = Receipt(Order([Item("Tea", 1)], subTotal: 0, total: 0, deliveryDate: null), Template(), Job());

        Assert.Null(receipt.SubTotalPrice);
        Assert.Null(receipt.TotalPrice);
        Assert.Equal(["Tea"], Names(receipt));
    }

    [Fact]
    public void ArabicJobsGetArabicNamesDateAndTime()
    {
        // Tea has an Arabic name and uses it. Cake's Arabic name is empty, so it falls back to
        // "Cake".
        var receipt = Receipt(Order([Item("Tea", 1, nameAr: "شاي"), Item("Cake", 1)]), Template(), Job("ar"));

        Assert.Equal(["شاي", "Cake"], Names(receipt));
        Assert.Contains("مارس", receipt.DeliveryDate);
        // 19:05 prints in 12-hour form with the Arabic evening marker.
        Assert.Equal("7:05 م", receipt.DeliveryTime);
    }

    [Fact]
    public void ModifiersAndTheNoteFollowTheItemNameWhenTheTemplateShowsThem()
    {
        // The two modifiers differ only in the fifth argument, false for Sugar and true for Milk.
        // Only Sugar appears in the expected name.
        var modifiers = new List<PrintedBranchOrderModifierDto>
        {
            new([], new PrintedItemModifierDetailsDto("Sugar"), Earlier, 0, false, 1),
            new([], new PrintedItemModifierDetailsDto("Milk"), Earlier, 0, true, 1),
        };
        var receipt = Receipt(Order([Item("Tea", 1, modifiers: modifiers, note: "hot")]), Template(showModifiers: true), Job());

        // The name, each shown modifier and the note are joined with Environment.NewLine into one
        // line's Name.
        Assert.Equal($"Tea{Environment.NewLine}Sugar{Environment.NewLine}hot", receipt.OrderDetails.Single().Name);
    }

    [Fact]
    public void ItemsAreFilteredByTheCategoriesOfThePrinterAndTheOrdersModule()
    {
        // Printer 7 has category 10 under module 1 and category 20 under module 2. Printer 8 has
        // category 20 under module 1. Printer 9 has no entry at all.
        var printers = new List<TemplateSecondaryPrinter>
        {
            new() { BranchSecondaryPrinterId = 7, SystemModuleId = 1, TemplatePrinterCategories = [new() { CompanyCategoryId = 10 }] },
            new() { BranchSecondaryPrinterId = 7, SystemModuleId = 2, TemplatePrinterCategories = [new() { CompanyCategoryId = 20 }] },
            new() { BranchSecondaryPrinterId = 8, SystemModuleId = 1, TemplatePrinterCategories = [new() { CompanyCategoryId = 20 }] },
        };
        var order = Order([Item("Tea", 1, category: 10), Item("Pizza", 1, category: 20)]);

        // The order's module is 1, so printer 7 uses only its module-1 entry and gets Tea. Printer
        // 8 gets Pizza. Printer 9 has no entry and gets every item unfiltered.
        Assert.Equal(["Tea"], Names(Receipt(order, Template(printers: printers), Job(), printerId: 7)));
        Assert.Equal(["Pizza"], Names(Receipt(order, Template(printers: printers), Job(), printerId: 8)));
        Assert.Equal(["Tea", "Pizza"], Names(Receipt(order, Template(printers: printers), Job(), printerId: 9)));
    }

    [Fact]
    public void AnAddJobPrintsOnlyTheLinesItAdded()
    {
        // Tea was created before the job and Cake at JobTime. Type 5 with PrintOnlyNewItems keeps
        // only Cake, at its full quantity 2.
        var order = Order([Item("Tea", 1, created: Earlier), Item("Cake", 2, order: 2, created: JobTime)]);

        var receipt = Receipt(order, Template(type: 5, printOnlyNewItems: true), Job());

        Assert.Equal(["Cake"], Names(receipt));
        Assert.Equal("2", receipt.OrderDetails.Single().Quantity);
    }

    [Fact]
    public void AnAddJobThatOnlyAddsModifiersPrintsTheirLines()
    {
        // Tea itself is old, but its Sugar modifier was created at JobTime, which is enough to
        // print Tea. Cake is old with no new modifier, so it is dropped.
        var sugar = new PrintedBranchOrderModifierDto([], new PrintedItemModifierDetailsDto("Sugar"), JobTime, 0, false, 1);
        var order = Order([Item("Tea", 1, modifiers: [sugar]), Item("Cake", 2, order: 2)]);

        Assert.Equal(["Tea"], Names(Receipt(order, Template(type: 5, printOnlyNewItems: true), Job())));
    }

    [Fact]
    public void AChangeJobPrintsWhatItRemovedAsNegativeQuantities()
    {
        // The Decrement reason at JobTime carries 1 and 3, and the expected -2 is their
        // difference.
        var reason = new PrintedOrderDetailsModifyReasonDto("", "", JobTime, Infrastructure.Api.Order.Enums.ModifyStatus.Decrement, 1, 3, 0, 0);
        // This modifier has a modify reason stamped at JobTime, and its line prints the whole item
        // quantity 4 as -4.
        var modifierChange = new PrintedBranchOrderModifierDto(
            [new PrintedBranchOrderModifierModifyReasonDto(JobTime, "", "")], new PrintedItemModifierDetailsDto("Sugar"), Earlier, 0, true, 1);
        var order = Order([
            Item("Tea", 1, reasons: [reason]),
            Item("Cake", 4, order: 2, modifiers: [modifierChange]),
            Item("Juice", 1, order: 3),
        ]);

        var receipt = Receipt(order, Template(type: 5, printOnlyNewItems: true), Job());

        // Juice has no change at JobTime, so it is left out.
        Assert.Equal(["Tea", "Cake"], Names(receipt));
        Assert.Equal(["-2", "-4"], receipt.OrderDetails.Select(d => d.Quantity));
    }

    [Fact]
    public void InvoiceLikeTemplatesDropDeletedAndReturnedLinesOthersKeepThem()
    {
        var order = Order([Item("Tea", 1), Item("Cake", 1, order: 2, deleted: true), Item("Juice", 1, order: 3, returned: true)]);

        // Templates of types 1, 2 and 31 keep only Tea. Type 5 keeps the deleted and returned
        // lines too.
        foreach (var type in new[] { 1, 2, 31 })
        {
            Assert.Equal(["Tea"], Names(Receipt(order, Template(type: type), Job())));
        }
        Assert.Equal(["Tea", "Cake", "Juice"], Names(Receipt(order, Template(type: 5), Job())));
    }
}
