/*
 * Contract for adding physical secondary printers from a parameter model, returning the resulting
 * printers as a read-only list.
 */
using EldeRex.Infrastructure.Api.Printing.Dtos;

namespace EldeRex.Infrastructure.Api.Printing;

public interface IPhysicalSecondaryPrinterApi
{
	//#region Public Methods
	Task<IReadOnlyList<PhysicalSecondaryPrinterDto>> AddPhysicalSecondaryPrinters(AddingPhysicalSecondaryPrintersParamModel physicalSecondaryPrintersParam, CancellationToken cancellationToken);
	//#endregion
}
