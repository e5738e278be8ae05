/*
 * Payment methods with fixed numeric values from one to five.
 */
namespace EldeRex.Infrastructure.Api.Order.Enums;

public enum PaymentWay
{
	Cash = 1,
	Visa = 2,
	MasterCard = 3,
	Knet = 4,
	Postpaid = 5
}
