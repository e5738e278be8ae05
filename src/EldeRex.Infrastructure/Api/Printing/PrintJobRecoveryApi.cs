/*
 * Asks the desktop API to recover print jobs that were not sent, posting the branch and device ids
 * and returning the server's result.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EldeRex.Infrastructure.Api.Printing.Dtos;
using EldeRex.Infrastructure.Networking;

namespace EldeRex.Infrastructure.Api.Printing
{
    internal class PrintJobRecoveryApi : IPrintJobRecoveryApi
    {
        private readonly IHttpService _httpService;

        public PrintJobRecoveryApi(IHttpService httpService)
        {
            _httpService = httpService;
        }

        public async Task<PrintJobRecoveryResultDto> RecoverUnsentPrintJobsAsync(int branchId, string deviceId)
        {
            var route = "api/desktop/v1.0/PrintJobRecovery/RecoverUnsentPrintJobs";

            // Both ids go into one DTO so they travel together as the POST body.
            var request = new RecoverUnsentPrintJobsParamDto(branchId, deviceId);

            return await _httpService
                .PostAsync<RecoverUnsentPrintJobsParamDto, PrintJobRecoveryResultDto>(
                    route,
                    request,
                    default(CancellationToken));
        }
    }
}
