/*
 * Printer driver kinds: Epson is 1 and Others is 30.
 */
namespace EldeRex.Infrastructure.Api.Template.Enums;

public enum PrinterDriverTypes
{
	Epson = 1,
	Others = 30
}
