/*
 * Posts a request model to the desktop API to add physical secondary printers, and returns the
 * printers the server sends back as a read-only list.
 */
using EldeRex.Infrastructure.Api.Printing.Dtos;
using EldeRex.Infrastructure.Networking;

namespace EldeRex.Infrastructure.Api.Printing;

public class PhysicalSecondaryPrinterApi : IPhysicalSecondaryPrinterApi
{
    private readonly IHttpService _httpService;

    public PhysicalSecondaryPrinterApi(IHttpService httpService)
    {
        _httpService = httpService;
    }

    public async Task<IReadOnlyList<PhysicalSecondaryPrinterDto>> AddPhysicalSecondaryPrinters(
        AddingPhysicalSecondaryPrintersParamModel physicalSecondaryPrintersParam,
        CancellationToken cancellationToken)
    {
        var route = "api/desktop/v1.0/PhysicalSecondaryPrinter";
        var secondaryPrinters = await _httpService
            .PostAsync<AddingPhysicalSecondaryPrintersParamModel, List<PhysicalSecondaryPrinterDto>>(route, physicalSecondaryPrintersParam, cancellationToken);

        // The null-conditional turns a null response into a null return, so callers must check for
        // null rather than expect an empty list.
        return secondaryPrinters?.AsReadOnly();
    }
}
