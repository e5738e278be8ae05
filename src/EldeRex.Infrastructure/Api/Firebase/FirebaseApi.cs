/*
 * Fetches server base information by sending a GET to the configured Firebase URL and returning
 * the response as a string.
 */
using EldeRex.Infrastructure.Networking;
using EldeRex.Infrastructure.Settings;
using Microsoft.Extensions.Options;
using System.Net.Http.Json;
using System.Text.Json;

namespace EldeRex.Infrastructure.Api.Firebase;

public class FirebaseApi : IFirebaseApi
{
   private readonly IHttpService _httpService;
   private readonly IOptions<FirebaseOptions> _options;

   public FirebaseApi(IHttpService httpService, IOptions<FirebaseOptions> options)
   {
      _httpService = httpService;
      _options = options;
   }

   public async Task<string> GetBaseSeverInfo()
   {
      // A default token is passed, so callers cannot cancel this request.
      return await _httpService.GetAsync<string>(_options.Value.FirebaseUrl, default(CancellationToken));
   }

}
