/*
 * Fetches a branch's secondary printers with a GET that puts the branch id in the route, and
 * returns the list read-only.
 */
using EldeRex.Infrastructure.Api.Printing.Dtos;
using EldeRex.Infrastructure.Networking;

namespace EldeRex.Infrastructure.Api.Printing;

public class BranchSecondaryPrinterApi : IBranchSecondaryPrinterApi
{
    private readonly IHttpService _httpService;
    public BranchSecondaryPrinterApi(IHttpService httpService)
    {
        _httpService = httpService;
    }
    public async Task<IReadOnlyList<BranchSecondaryPrinterDto>> GetSecondaryPrintersWithBranchDetails(int branchId, CancellationToken cancellationToken)
    {
        var route = $"api/desktop/v1.0/SecondaryPrinter/GetSecondaryPrintersWithBranchDetails/{branchId}";
        var secondaryPrinters = await _httpService.GetAsync<List<BranchSecondaryPrinterDto>>(route, cancellationToken);

        // A null result from the service passes through as null rather than becoming an empty
        // list.
        return secondaryPrinters?.AsReadOnly();
    }
}
