/*
 * Order modification kinds, with explicit values starting at one.
 */
namespace EldeRex.Infrastructure.Api.Order.Enums;

public enum ModifyStatus
{
	Create = 1,
	Delete = 2,
	Increment = 3,
	Decrement = 4,
	Refund = 5,
	DecrementRefund = 6
}
