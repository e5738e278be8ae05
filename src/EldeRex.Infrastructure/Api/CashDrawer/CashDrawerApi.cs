/*
 * Fetches cash drawer details for a print job by sending a GET to a path built from the job's
 * drawer id and language, deserialized as CashDrawerDto.
 */
using EldeRex.Infrastructure.Api.CashDrawer.Dtos;
using EldeRex.Infrastructure.Messaging.Dtos;
using EldeRex.Infrastructure.Networking;

namespace EldeRex.Infrastructure.Api.CashDrawer;

public class CashDrawerApi : ICashDrawerApi
{
   private readonly IHttpService _httpService;

   public CashDrawerApi(IHttpService httpService)
   {
      _httpService = httpService;
   }

   public async Task<CashDrawerDto> GetCashDrawerDetails(PrintJobDto job, CancellationToken cancellationToken)
   {
      // A null or empty Lang becomes "en", so the language path segment is never empty.
      var lang = string.IsNullOrEmpty(job.Lang) ? "en" : job.Lang;
      var url = $"api/desktop/v1.0/CashDrawer/GetCashDrawerDetails/{job.CashDrawerId}/{lang}";
      return await _httpService.GetAsync<CashDrawerDto>(url, cancellationToken);
   }
}
