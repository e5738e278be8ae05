/*
 * Configures AutoMapper conversions from order, payment and print-job data into receipt models.
 * Money amounts become strings with at most three decimals. The tuple map joins a branch order
 * header with a print job: IncludeMembers reuses the header map, then it adds the cashier name and
 * a delivery date and time formatted for the job's language.
 */
using AutoMapper;
using EldeRex.Infrastructure.Api.Order.Dtos;
using EldeRex.Infrastructure.Messaging.Dtos;
using EldeRex.Infrastructure.ViewModel.Order;
using EldeRex.Infrastructure.ViewModel.Receipt;
using System.Globalization;
using System.Linq;

namespace EldeRex.Infrastructure.Mapping
{
    public class ReceipProfile : Profile
    {
        public ReceipProfile()
        {
            // Created once per profile and captured by the date lambdas below, so Arabic month
            // names and AM/PM markers come from the ar-AE culture.
            CultureInfo arCulture = new CultureInfo("ar-AE");
            CreateMap<CashDrawerPaymentDto, ReceiptCashDrawerPaymentModel>()
                .ForMember(d => d.Amount, m => m.MapFrom(s => s.Total.ToString("0.###")))
                .ForMember(d => d.Label, m => m.MapFrom(s => s.PaymentName));

            CreateMap<ReceiptOrderItemModel, ReceiptItemModel>()
                .ForMember(d => d.Name, m => m.MapFrom(s => s.ItemName))
                .ForMember(d => d.Quantity, m => m.MapFrom(s => s.Quantity))
                .ForMember(d => d.Price, m => m.MapFrom(s => s.Price));

            CreateMap<PrintedOrderItemDto, ReceiptItemModel>()
                .ForMember(d => d.Name, m => m.MapFrom(s => s.Item.Name))
                .ForMember(d => d.Quantity, m => m.MapFrom(s => s.Quantity))
                .ForMember(d => d.Price, m => m.MapFrom(s => s.Price));

            CreateMap<MovingTableOrderHeaderDto, ReceiptReportModel>()
                .ForMember(d => d.InvoiceNumber, m => m.MapFrom(s => s.InvoiceSequence));

            // Line items are sorted by Order. Totals of zero or less map to null rather than "0",
            // and positive ones keep up to three decimals, so 12.50 becomes "12.5".
            CreateMap<PrintedBranchOrderHeaderModel, ReceiptReportModel>()
                .ForMember(d => d.OrderDetails, m => m.MapFrom(s => s.OrderDetails.OrderBy(s => s.Order)))
                .ForMember(d => d.InvoiceNumber, m => m.MapFrom(s => s.InvoiceSequence))
                .ForMember(d => d.SubTotalPrice, m => m.MapFrom(s => s.SubTotalPrice > 0 ? s.SubTotalPrice.ToString("0.###"): null))
                .ForMember(d => d.TotalPrice, m => m.MapFrom(s => s.TotalPrice > 0 ? s.TotalPrice.ToString("0.###") : null));

            // Any Lang other than exactly "ar" formats with the current culture, so 14:05 gives
            // "2:05 PM" under en-US.
            CreateMap<(PrintedBranchOrderHeaderModel, PrintJobDto), ReceiptReportModel>()
                .IncludeMembers(s => s.Item1)
                .ForMember(d => d.CashierName, m => m.MapFrom(s => s.Item2.CreatedStaffUserName))
                .ForMember(d => d.DeliveryDate, m => m.MapFrom(s => s.Item2.Lang == "ar" ? s.Item1.DeliveryDateTime.ToString("dd-MMMM-yyyy", arCulture) : s.Item1.DeliveryDateTime.ToString("dd-MMMM-yyyy")))
                .ForMember(d => d.DeliveryTime, m => m.MapFrom(s => s.Item2.Lang == "ar" ? s.Item1.DeliveryDateTime.ToString("h:mm tt", arCulture) : s.Item1.DeliveryDateTime.ToString("h:mm tt")));
        }
    }
}
