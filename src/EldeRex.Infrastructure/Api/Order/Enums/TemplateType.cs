/*
 * Template kinds whose values jump from 6 to 30, so they are not contiguous.
 */
namespace EldeRex.Infrastructure.Api.Order.Enums;

public enum TemplateType
{
	Invoice = 1,
	PrintingBill = 2,
	ZReport = 3,
	DispatchMan = 4,
	Kot = 5,
	ChangeTables = 6,
	Others = 30,
	ReturnedOrder = 31
}
