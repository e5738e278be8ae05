/*
 * Carries one cash drawer payment as an immutable record compared by value; ActualTotal may be
 * null while Total cannot.
 */
using EldeRex.Infrastructure.Api.Order.Enums;

namespace EldeRex.Infrastructure.Api.Order.Dtos
{
    public sealed record CashDrawerPaymentDto(
        int PaymentId,
        string PaymentName,
        decimal Total,
        decimal? ActualTotal,
        PaymentWay PaymentType,
        int ProcessType);
}
