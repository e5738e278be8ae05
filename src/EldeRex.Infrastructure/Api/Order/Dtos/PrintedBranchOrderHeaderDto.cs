/*
 * Holds one order's header as a positional record: totals, optional discount, service and tax
 * values and ratios, customer and delivery text, plus item and cash drawer payment lists.
 */
using System.Collections.Generic;

namespace EldeRex.Infrastructure.Api.Order.Dtos;

/// <summary>
/// Record equality compares both List members by reference, not contents; dates are plain strings,
/// so nothing here parses or checks them.
/// </summary>
public sealed record PrintedBranchOrderHeaderDto(
    long Id,
    decimal SubTotalPrice,
    string? InvoiceSequence,
    decimal? DiscountValue,
    decimal? DiscountRatio,
    decimal? ServiceValue,
    decimal TotalPrice,
    decimal? ServiceRatio,
    decimal? TaxValue,
    decimal? TaxRatio,
    string? Note,
    bool Void,
    string? ModuleName,
    string? OrderStatus,
    string? CreationDate,
    string? DeliveryDateTime,
    List<PrintedOrderItemDto> PrintedOrderItems,
    decimal? TotalCash,
    List<CashDrawerPaymentDto> CashDrawerPayments,
    decimal? ChangeValue,
    decimal? DeliveryChargeValue,
    string? TableName,
    string? CustomerName,
    string? CustomerPhone,
    string? CustomerAddress,
    string? DescriptionReason,
    string? Description,
    string? Lang,
    string? CustomerAddressNotes,
    string? DriverName,
    int? CoverNumber,
    bool IsReturned,
    int SystemModuleId);
