/*
 * Immutable positional record carrying one order line: its item, modifier and reason lists,
 * amounts and sales unit.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace EldeRex.Infrastructure.Api.Order.Dtos;

/// <summary>
/// Record equality compares the two lists by reference, not by contents.
/// </summary>
public sealed record PrintedOrderItemDto(PrintedItemDto Item,
    List<PrintedBranchOrderModifierDto> BranchOrderModifiers,
    List<PrintedOrderDetailsModifyReasonDto> OrderDetailsModifyReasons,
    DateTime? CreationDateTime, decimal Quantity, decimal Price,
    int Order, string Note, decimal Subtotal, int? FinishedGoodSalesUnitId, bool Deleted,
    bool  IsReturned, decimal? DiscountValue, PrintedFinishedGoodSalesUnitDto FinishedGoodSalesUnit);
