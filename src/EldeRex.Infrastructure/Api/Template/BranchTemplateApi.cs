/*
 * Fetches branch template records over HTTP by building relative URLs under one route prefix and
 * passing each GET and its deserialization to the injected HTTP service. One method fetches a
 * single template by id; the other lists a branch's templates.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EldeRex.Infrastructure.Api.Template.Dtos;
using EldeRex.Infrastructure.Networking;

namespace EldeRex.Infrastructure.Api.Template;

public class BranchTemplateApi : IBranchTemplateApi
{
    private readonly IHttpService _httpService;
    private const string BaseUrl = "api/desktop/v1.0/BranchTemplate";

    public BranchTemplateApi(IHttpService httpService)
    {
        _httpService = httpService;
    }
    
    public async Task<BranchTemplateDto> GetBranchTemplate(int branchTemplateId, CancellationToken cancellationToken)
    {
        var url = $"{BaseUrl}/GetTemplateById/{branchTemplateId}";
            
        return await _httpService.GetAsync<BranchTemplateDto>(url, cancellationToken);
    }

    public async Task<IReadOnlyList<BranchTemplateDto>> GetBranchTemplates(int branchId, CancellationToken cancellationToken)
    {
        var url = $"{BaseUrl}/GetAllTemplatesByBranchId/{branchId}";
            
        // A null response becomes an empty list, so callers of this method never receive null,
        // even for a branch with no templates.
        return await _httpService.GetAsync<List<BranchTemplateDto>>(url, cancellationToken) ?? [];        
    }

}
