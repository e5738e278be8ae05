/*
 * Updates a printing order through the desktop API with a PUT that carries the order id and the
 * computer's name and user name, and returns the integer the server replies with.
 */
using EldeRex.Infrastructure.Api.Printing.Dtos;
using EldeRex.Infrastructure.Networking;

namespace EldeRex.Infrastructure.Api.Printing;

public class PrintingJobApi : IPrintingJobApi
{
    private readonly IHttpService _httpService;

    public PrintingJobApi(IHttpService httpService)
    {
        _httpService = httpService;
    }

    public async Task<int> UpdatePrintingOrder(long printingOrderId, string computerUserName, string computerName)
    {
        var route = "api/desktop/v1.0/PrintingOrder";
        return await _httpService.PutAsync<UpdatePrintingOrderDto, int>(
            route,
            new UpdatePrintingOrderDto(printingOrderId, computerName, computerUserName),
            default);
    }
}
