/*
 * Builds relative REST paths for two order lookups and hands each GET, with its cancellation
 * token, to the injected HTTP service, returning the deserialized DTO.
 */
using EldeRex.Infrastructure.Api.Order.Dtos;
using EldeRex.Infrastructure.Messaging.Dtos;
using EldeRex.Infrastructure.Networking;


namespace EldeRex.Infrastructure.Api.Order;

public class OrderApi : IOrderApi
{
    IHttpService httpService;

    public OrderApi(IHttpService httpService)
    {
        this.httpService = httpService;
    }

    public async Task<PrintedBranchOrderHeaderDto> GetOrderDetails(PrintJobDto printingOrderParam, int templateType, CancellationToken cancellationToken)
    {
        // A null or empty Lang falls back to "en", so the path segment is never blank; e.g. Lang
        // "" with header 42 and template 1 gives .../42/en/1.
        string lang = (string.IsNullOrEmpty(printingOrderParam.Lang)) ? "en" : printingOrderParam.Lang;

        string restUrl = $"api/desktop/v1.0/Order/GetOrderDetails/{printingOrderParam.BranchOrderHeaderId}/{lang}/{templateType}";

        return await httpService.GetAsync<PrintedBranchOrderHeaderDto>(restUrl, cancellationToken);
    }
    
    public async Task<MovingTableOrderHeaderDto> GetMovedTableOrderDetails(long printingOrderId, CancellationToken cancellationToken)
    {
        string restUrl = $"api/desktop/v1.0/Order/GetMovingTableOrderDetailsAsync/{printingOrderId}";

        return await httpService.GetAsync<MovingTableOrderHeaderDto>(restUrl, cancellationToken);
    }
}
