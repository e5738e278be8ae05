/*
 * Checks that each central-server API class, resolved from the BackEnd registration, builds the
 * expected request (method, URL, body, headers) and turns the FakeHandler's canned reply into the
 * expected DTO or exception. Each test sets Http.Reply, calls one or a few API methods, and then
 * reads back Http.Requests: through Sent when exactly one call is expected, or by index in call
 * order when there are several. xUnit creates a new instance for every test, so each test gets its
 * own BackEnd, temporary database and request log, which Dispose releases.
 */
using System.Net;
using System.Net.Sockets;
using EldeRex.Infrastructure.Api.Branch;
using EldeRex.Infrastructure.Api.CashDrawer;
using EldeRex.Infrastructure.Api.Firebase;
using EldeRex.Infrastructure.Api.Order;
using EldeRex.Infrastructure.Api.Order.Dtos;
using EldeRex.Infrastructure.Api.Printing;
using EldeRex.Infrastructure.Api.Printing.Dtos;
using EldeRex.Infrastructure.Api.Template;
using EldeRex.Infrastructure.Api.Tenant;
using EldeRex.Infrastructure.Api.Tenant.Dtos;
using EldeRex.Infrastructure.Messaging.Dtos;
using EldeRex.Infrastructure.Networking;
using EldeRex.Service.Exceptions;
using SkiaSharp;
using Xunit;

namespace EldeRex.Tests;

/// <summary>
/// The central server's API classes through the registration, with a fake handler in place of
/// the server.
/// </summary>
public class ApiTests : IDisposable
{
    /// <summary>
    /// Passing settings replaces BackEnd's default settings entirely, so only the Firebase URL is
    /// configured here; the Firebase test asserts that its request goes to exactly this URL.
    /// </summary>
    private readonly BackEnd _backEnd = new(settings: new() { ["Firebase:FirebaseUrl"] = "https://config.test/server.json" });
    private FakeHandler Http => _backEnd.Http;

    /// <summary>
    /// Runs before every test, so relative routes resolve under this base; the assertions below
    /// show the base's path segment kept in front of each route.
    /// </summary>
    public ApiTests() => _backEnd.Get<IHttpService>().SetBaseUrl("http://server.test/base");

    public void Dispose() => _backEnd.Dispose();

    private (HttpMethod Method, string Url, string Body, Dictionary<string, string> Headers) Sent
    {
        // Single() throws unless exactly one request was recorded, so any test reading Sent also
        // asserts a single HTTP call; AbsoluteUri gives the escaped form, as with the %20 in the
        // branch code test.
        get { var r = Http.Requests.Single(); return (r.Method, r.Uri.AbsoluteUri, r.Body, r.Headers); }
    }

    /// <summary>
    /// The shared job's numbers show up in the routes: 22 becomes the order header id and 7 the
    /// cash drawer id, and the job's own Lang yields "en" in the cash drawer route.
    /// </summary>
    private static readonly PrintJobDto Job = new(11, 22, null, 7, DateTime.UtcNow, null, "cashier");

    [Fact]
    public async Task HttpServiceReadsJsonWithTheProjectsDateFormat()
    {
        // The reply mixes formats: creationDate separates date and time with a space,
        // deliveryDateTime uses the T form, and id is a quoted string; the asserts show the space
        // form parsed and "5" read as the integer 5.
        Http.Reply = _ => FakeHandler.Json("""{"moduleName":"Dine in","creationDate":"2025-03-04 18:30:00","deliveryDateTime":"2025-03-04T19:00:00","id":"5"}""");

        var order = await _backEnd.Get<IHttpService>().GetAsync<MovingTableOrderHeaderDto>("x");

        Assert.Equal(new DateTime(2025, 3, 4, 18, 30, 0), order!.CreationDate);
        Assert.Equal(5, order.Id);
    }

    [Fact]
    public async Task HttpServiceThrowsOneErrorTypeForRepliesAndRefusedConnections()
    {
        var http = _backEnd.Get<IHttpService>();
        Http.Reply = _ => new HttpResponseMessage(HttpStatusCode.NotFound) { ReasonPhrase = "Not Found", Content = new StringContent("no such order") };

        // A 404 with a body becomes ApiHttpException carrying the status, reason phrase, body text
        // and full request URI, base included.
        var notFound = await Assert.ThrowsAsync<ApiHttpException>(() => http.GetAsync<string>("orders/1"));
        Assert.Equal((HttpStatusCode.NotFound, "Not Found", "no such order"), (notFound.StatusCode, notFound.Reason, notFound.ResponseBody));
        Assert.Equal("http://server.test/base/orders/1", notFound.RequestUri.ToString());

        // A refused connection arrives as HttpRequestException wrapping a SocketException; the
        // same exception type is expected, with StatusCode 0 because no response exists.
        Http.Reply = _ => throw new HttpRequestException("refused", new SocketException((int)SocketError.ConnectionRefused));
        var refused = await Assert.ThrowsAsync<ApiHttpException>(() => http.DeleteAsync("orders/1"));
        Assert.Equal((HttpStatusCode)0, refused.StatusCode);
        Assert.Equal("http://server.test/base/orders/1", refused.RequestUri.ToString());
    }

    [Fact]
    public async Task HttpServiceAppliesBaseUrlAndHeadersToLaterCalls()
    {
        var http = _backEnd.Get<IHttpService>();
        http.SetHeader("x-company-id", "1");
        // The second SetHeader must replace the first: FakeHandler joins repeated values with
        // commas, so appending would record "1,3" instead of "3".
        http.SetHeader("x-company-id", "3");
        http.SetBaseUrl("http://other.test");
        await http.GetAsync<string>("a");
        // Removal only affects requests made after it; the first request still carried the header.
        http.RemoveHeader("x-company-id");
        await http.GetAsync<string>("b");

        Assert.Equal("http://other.test/a", Http.Requests[0].Uri.ToString());
        Assert.Equal("3", Http.Requests[0].Headers["x-company-id"]);
        Assert.False(Http.Requests[1].Headers.ContainsKey("x-company-id"));
    }

    [Fact]
    public async Task FirebaseGivesTheServersBaseAddressFromTheConfiguredUrl()
    {
        // The reply is a JSON string literal, so the address comes back without its quotes.
        Http.Reply = _ => FakeHandler.Json("\"http://127.0.0.1:5080/\"");

        Assert.Equal("http://127.0.0.1:5080/", await _backEnd.Get<IFirebaseApi>().GetBaseSeverInfo());
        // The Firebase call uses the configured absolute URL, not the base URL set in the
        // constructor.
        Assert.Equal("https://config.test/server.json", Sent.Url);
    }

    [Fact]
    public async Task TenantIsFoundByBranchCode()
    {
        Http.Reply = _ => FakeHandler.Json("""{"encryptedBranchId":"b","name":"Cafe","tenantKey":"k","branchCode":"B 1"}""");

        var tenant = await _backEnd.Get<ITenantApi>().GetTenant("B 1", default);

        Assert.Equal(("Cafe", "k"), (tenant!.Name, tenant.TenantKey));
        Assert.Equal("http://server.test/base/api/desktop/v1.0/Tenant/GetTenantByBranchCode/B%201", Sent.Url);
    }

    [Fact]
    public async Task TheLogoIsSavedAsAPngThatFitsTheBox()
    {
        // A 600×300 image is saved as a 256×128 PNG: scaling by 256/600 keeps the 2:1 ratio
        // (600→256, 300→128).
        using var wide = new SKBitmap(600, 300);
        using var jpeg = wide.Encode(SKEncodedImageFormat.Jpeg, 90);
        Http.Reply = _ => new HttpResponseMessage(HttpStatusCode.OK) { Content = new ByteArrayContent(jpeg.ToArray()) };
        var tenant = new TenantDto("b", "c", "cs", "Cafe", "assets/logo.jpg", "ip", "assets", false, false, "k", "B1");

        var path = await _backEnd.Get<ITenantApi>().DownloadTenantLogoAsync(tenant, default);

        // SKCodec reads the saved bytes, so the PNG check tests the real encoding and not the file
        // extension.
        using var saved = SKCodec.Create(path);
        Assert.Equal(SKEncodedImageFormat.Png, saved.EncodedFormat);
        Assert.Equal((256, 128), (saved.Info.Width, saved.Info.Height));
        Assert.Equal("http://server.test/base/assets/logo.jpg", Sent.Url);
    }

    [Fact]
    public async Task DeviceRegistrationSendsTheTenantAndBranch()
    {
        // deviceConfigJson is a JSON string holding JSON, and it is kept as the raw text "{}".
        Http.Reply = _ => FakeHandler.Json("""{"deviceName":"PC","deviceId":"d-1","isActive":true,"deviceConfigJson":"{}"}""");

        var device = await _backEnd.Get<ITenantDeviceApi>().RegisterTenantDevice("key", 4, default);

        Assert.Equal(new TenantDeviceDto("PC", "d-1", true, "{}"), device);
        Assert.Equal(HttpMethod.Post, Sent.Method);
        Assert.EndsWith("api/desktop/v1.0/TenantDevice/RegisterTenantDevice", Sent.Url);
        // The substring fixes both the field order (tenantKey before branchId) and branchId being
        // sent as a number.
        Assert.Contains("\"tenantKey\":\"key\",\"branchId\":4", Sent.Body);
    }

    [Fact]
    public async Task ServerHealthIsReadFromTheHealthRoute()
    {
        Http.Reply = _ => FakeHandler.Json("""{"status":"Healthy","totalDuration":"00:00:00.0150000"}""");

        var health = await _backEnd.Get<ITenantServerApi>().TenantServerHealthCheck(default);

        // totalDuration "00:00:00.0150000" must parse to a 15 ms TimeSpan for the record equality
        // to hold.
        Assert.Equal(new ServerHealthDto("Healthy", TimeSpan.FromMilliseconds(15)), health);
        Assert.Equal("http://server.test/base/health", Sent.Url);
    }

    [Fact]
    public async Task BranchIsAskedForWithTheTenantInAHeader()
    {
        Http.Reply = _ => FakeHandler.Json("""{"encryptedBranchId":"e","name":"Main","phone":"1","address":"Street"}""");

        var branch = await _backEnd.Get<IBranchApi>().GetBranchById(4, 9, default);

        Assert.Equal("Main", branch!.Name);
        Assert.EndsWith("api/desktop/v1.0/Branch/GetBranchById/4", Sent.Url);
        // Of GetBranchById(4, 9), 4 goes into the path and 9 into the x-company-id header.
        Assert.Equal("9", Sent.Headers["x-company-id"]);
    }

    [Fact]
    public async Task TemplatesAreAskedForOneOrAllOfABranch()
    {
        var api = _backEnd.Get<IBranchTemplateApi>();
        // One reply function serves both calls by checking whether the path contains "GetAll".
        Http.Reply = r => FakeHandler.Json(r.RequestUri!.AbsolutePath.Contains("GetAll") ? """[{"id":3,"name":"Kot","templateSecondaryPrinters":[]}]""" : """{"id":3,"name":"Kot"}""");

        Assert.Equal("Kot", (await api.GetBranchTemplate(3, default))!.Name);
        Assert.Equal([3], (await api.GetBranchTemplates(4, default)).Select(t => t.Id));
        Assert.EndsWith("BranchTemplate/GetTemplateById/3", Http.Requests[0].Uri.ToString());
        Assert.EndsWith("BranchTemplate/GetAllTemplatesByBranchId/4", Http.Requests[1].Uri.ToString());
    }

    [Fact]
    public async Task SecondaryPrintersAreListedAndPhysicalOnesRegistered()
    {
        // Replies are told apart by method: GET lists secondary printers, and anything else
        // answers the physical-printer registration.
        Http.Reply = r => FakeHandler.Json(r.Method == HttpMethod.Get
            ? """[{"id":7,"branchName":"Main","name":"Kitchen","companyId":1}]"""
            : """[{"id":70,"branchSecondaryPrinterId":7,"physicalPrinterName":"EPSON","deviceId":"d-1"}]""");

        var printers = await _backEnd.Get<IBranchSecondaryPrinterApi>().GetSecondaryPrintersWithBranchDetails(4, default);
        var registered = await _backEnd.Get<IPhysicalSecondaryPrinterApi>().AddPhysicalSecondaryPrinters(
            new() { AssignedPhysicalSecondaryPrinters = new() { [7] = "EPSON" }, BranchId = 4, DeviceId = "d-1" }, default);

        Assert.Equal("Kitchen", printers.Single().Name);
        Assert.Equal(new PhysicalSecondaryPrinterDto(70, 7, "EPSON", "d-1"), registered.Single());
        Assert.EndsWith("SecondaryPrinter/GetSecondaryPrintersWithBranchDetails/4", Http.Requests[0].Uri.ToString());
        Assert.EndsWith("api/desktop/v1.0/PhysicalSecondaryPrinter", Http.Requests[1].Uri.ToString());
        // The dictionary key 7 must be serialized as the JSON property name "7".
        Assert.Contains("\"assignedPhysicalSecondaryPrinters\":{\"7\":\"EPSON\"}", Http.Requests[1].Body);
    }

    [Fact]
    public async Task OrdersAndCashDrawersAreAskedForInTheJobsLanguage()
    {
        Http.Reply = _ => FakeHandler.Json("{}");

        // The with-expression changes only Lang, giving the route header id 22, then "ar", then
        // template type 1.
        await _backEnd.Get<IOrderApi>().GetOrderDetails(Job with { Lang = "ar" }, 1, default);
        await _backEnd.Get<IOrderApi>().GetMovedTableOrderDetails(11, default);
        await _backEnd.Get<ICashDrawerApi>().GetCashDrawerDetails(Job, default);

        Assert.EndsWith("Order/GetOrderDetails/22/ar/1", Http.Requests[0].Uri.ToString());
        Assert.EndsWith("Order/GetMovingTableOrderDetailsAsync/11", Http.Requests[1].Uri.ToString());
        Assert.EndsWith("CashDrawer/GetCashDrawerDetails/7/en", Http.Requests[2].Uri.ToString());
    }

    [Fact]
    public async Task MarkingPrintedSendsComputerAndUserEachInItsOwnField()
    {
        Http.Reply = _ => FakeHandler.Json("1");

        Assert.Equal(1, await _backEnd.Get<IPrintingJobApi>().UpdatePrintingOrder(11, "sara", "FRONT-PC"));

        Assert.Equal(HttpMethod.Put, Sent.Method);
        Assert.EndsWith("api/desktop/v1.0/PrintingOrder", Sent.Url);
        // The exact body match fixes field order and that the computer and user values are not
        // swapped, even though the method takes the user before the computer.
        Assert.Equal("""{"printingOrderId":11,"computerName":"FRONT-PC","computerUserName":"sara"}""", Sent.Body);
    }

    [Fact]
    public async Task RecoveryAsksForTheBranchAndDevicesUnsentJobs()
    {
        Http.Reply = _ => FakeHandler.Json("""{"totalUnprinted":2,"status":2,"message":"ok"}""");

        var result = await _backEnd.Get<IPrintJobRecoveryApi>().RecoverUnsentPrintJobsAsync(4, "d-1");

        // The reply's status 2 must map to MessageStatus.Recovered.
        Assert.Equal(new PrintJobRecoveryResultDto(2, MessageStatus.Recovered, "ok"), result);
        Assert.EndsWith("PrintJobRecovery/RecoverUnsentPrintJobs", Sent.Url);
        // An exact match, so any extra field or a different order would fail.
        Assert.Equal("""{"branchId":4,"deviceId":"d-1"}""", Sent.Body);
    }
}
