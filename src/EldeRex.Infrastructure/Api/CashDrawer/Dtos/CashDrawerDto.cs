/*
 * Carries one cash drawer session's summary as an immutable positional record: branch, opening and
 * closing times and users, invoice sequence range, and cash added, removed and left as strings.
 * Payments and nullable service, discount and voided totals are grouped separately for takeaway,
 * dine-in and call center, followed by overall totals, counts, a note and returned-order figures.
 */
using EldeRex.Infrastructure.Api.Order.Dtos;
using System;
using System.Collections.Generic;

namespace EldeRex.Infrastructure.Api.CashDrawer.Dtos
{
    /// <summary>
    /// Being a record, equality compares every member by value, but the List members compare by
    /// reference, so two instances with identical payment contents in different lists are unequal.
    /// </summary>
    public sealed record CashDrawerDto(
        string BranchName,
        string RemainingCashLeftedFromPreviousCashDrawer,
        DateTime OpeningDateTime,
        DateTime ClosingDateTime,
        string OpeningUserName,
        string ClosingUserName,
        string FromInvoiceSequence,
        string ToInvoiceSequence,
        string CashAdded,
        string CashRemoved,
        string CashLeft,
        List<CashDrawerPaymentDto> TakeawayCashDrawerPayments,
        decimal? TakeawayTotalService,
        decimal? TakeawayTotalDiscount,
        decimal? TakeawayTotalVoided,
        List<CashDrawerPaymentDto> DineInDrawerPayments,
        decimal? DineInTotalService,
        decimal? DineInTotalDiscount,
        decimal? DineInTotalVoided,
        int? DineInTotalCovers,
        List<CashDrawerPaymentDto> CallCenterDrawerPayments,
        decimal? CallCenterTotalService,
        decimal? CallCenterTotalDiscount,
        decimal? CallCenterTotalVoided,
        decimal? CallCenterTotalDeliveryCharge,
        List<CashDrawerPaymentDto> TotalDrawerPayments,
        decimal? TotalCash,
        decimal? ActualTotalCash,
        decimal? TotalService,
        decimal? TotalDiscount,
        decimal? TotalVoided,
        decimal? TotalSales,
        decimal? TotalDifference,
        int? TotalCountedOrder,
        int? TotalCountedVoidOrder,
        int? TotalCountedPiadOrder,
        string? Note,
        decimal? TotalReturnedCash,
        decimal? TotalReturnedOrders,
        int? ReturnedOrdersCount
    );
}
