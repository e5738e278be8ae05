// Runs the back end as the desktop app does: activation against the central server, then print
// jobs from the device's queue. Start the broker and the stand-in server first (see README).
//
//   dotnet run --project examples/PrintAgentExample -- [branchCode] [localPrinterName] [serverPort]
using System.Text.Json;
using AutoMapper;
using EldeRex.Domain.Entities;
using EldeRex.Infrastructure.Api.Branch;
using EldeRex.Infrastructure.Api.Firebase;
using EldeRex.Infrastructure.Api.Order;
using EldeRex.Infrastructure.Api.Order.Enums;
using EldeRex.Infrastructure.Api.Printing;
using EldeRex.Infrastructure.Api.Printing.Dtos;
using EldeRex.Infrastructure.Api.Template;
using EldeRex.Infrastructure.Api.Tenant;
using EldeRex.Infrastructure.Extension;
using EldeRex.Infrastructure.Health;
using EldeRex.Infrastructure.Messaging;
using EldeRex.Infrastructure.Messaging.Dtos;
using EldeRex.Infrastructure.Networking;
using EldeRex.Infrastructure.ViewModel.Order;
using EldeRex.Infrastructure.ViewModel.Receipt;
using EldeRex.Infrastructure.ViewModel.Tenant;
using EldeRex.Service.Contract.Branch;
using EldeRex.Service.Contract.Common;
using EldeRex.Service.Contract.Printer;
using EldeRex.Service.Contract.PrintSettings;
using EldeRex.Service.Contract.Template;
using EldeRex.Service.Contract.Tenant;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

// Each argument is optional and falls back on its own. With no arguments the run uses branch
// "CAFE-01", printer "EPSON TM-T20" and port 5080. With only "CAFE-02" given, the default printer
// and port are kept.
var branchCode = args.Length > 0 ? args[0] : "CAFE-01";
var localPrinter = args.Length > 1 ? args[1] : "EPSON TM-T20";
var serverPort = args.Length > 2 ? args[2] : "5080";

var configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string?>
{
    ["Firebase:FirebaseUrl"] = $"http://127.0.0.1:{serverPort}/firebase/server.json",
    ["HealthCheck:InternetCheckHosts:0"] = "127.0.0.1",
}).Build();
await using var provider = new ServiceCollection()
    .AddEldeRexBackEnd($"Data Source={Path.Combine(AppContext.BaseDirectory, "agent.db")}", configuration)
    .BuildServiceProvider();
// Every call opens a new scope, so scoped services such as the DbContext and the stored services
// are fresh per call. Singletons such as IHttpService, IHealthAggregator and the subscriber
// factory are the same instance across calls.
T Get<T>() where T : notnull => provider.CreateScope().ServiceProvider.GetRequiredService<T>();
var mapper = Get<IMapper>();
var ct = CancellationToken.None;

await Get<IDatabaseInitializer>().InitializeAsync();
Console.WriteLine("Database: migrated");

// The base URL must be set on the singleton IHttpService before any API call, because the API
// classes send relative routes such as "api/desktop/v1.0/Tenant".
var serverUrl = await Get<IFirebaseApi>().GetBaseSeverInfo();
Get<IHttpService>().SetBaseUrl(serverUrl);
await Get<ITenantServerService>().CreateOrUpdateTenantServerAsync(new TenantServer { EncryptedServerUrl = Get<IAESEncryptionService>().Encrypt(serverUrl) });
Console.WriteLine($"Server: {serverUrl} (stored encrypted)");

var tenantDto = await Get<ITenantApi>().GetTenant(branchCode, ct) ?? throw new InvalidOperationException($"No tenant for {branchCode}");
var tenant = mapper.Map<Tenant>(tenantDto);
// The logo path is assigned before the tenant is saved, so the stored row carries it.
tenant.TenantLogoPath = await Get<ITenantApi>().DownloadTenantLogoAsync(tenantDto, ct);
await Get<ITenantService>().CreateUpdateTenantAsync(tenant);
// The ids come from the same tenantDto as the tenant. Every later server route takes these
// decrypted values.
var ids = mapper.Map<TenantBranchModel>(tenantDto);
Console.WriteLine($"Tenant: {tenant.Name}, tenant id {ids.TenantId}, branch id {ids.BranchId}, logo {tenant.TenantLogoPath}");

var branchDto = await Get<IBranchApi>().GetBranchById(ids.BranchId, ids.TenantId, ct) ?? throw new InvalidOperationException("No branch");
var branch = await Get<IBranchService>().CreateUpdateBranchAsync(mapper.Map<Branch>(branchDto));
Console.WriteLine($"Branch: {branch.Name}, {branch.Address}");

// The device id returned here links the physical printers and the job recovery to this machine.
var deviceDto = await Get<ITenantDeviceApi>().RegisterTenantDevice(tenant.TenantKey, ids.BranchId, ct) ?? throw new InvalidOperationException("Not registered");
var device = await Get<ITenantDeviceService>().CreateUpdateTenantDeviceAsync(mapper.Map<TenantDevice>(deviceDto));
Console.WriteLine($"Device: {device.DeviceName} registered as {device.DeviceId}");

var templates = mapper.Map<List<BranchTemplate>>(await Get<IBranchTemplateApi>().GetBranchTemplates(ids.BranchId, ct));
await Get<IBranchTemplateService>().CreateUpdateTemplatesAsync(templates);
Console.WriteLine($"Templates: {string.Join(", ", templates.Select(t => $"{t.Name} (type {t.TemplateType})"))}");

// A null answer becomes an empty list. Every secondary printer id is then mapped to the one local
// printer name. ToDictionary throws if the server lists the same id twice.
var secondaryPrinters = await Get<IBranchSecondaryPrinterApi>().GetSecondaryPrintersWithBranchDetails(ids.BranchId, ct) ?? [];
var registered = await Get<IPhysicalSecondaryPrinterApi>().AddPhysicalSecondaryPrinters(new AddingPhysicalSecondaryPrintersParamModel
{
    AssignedPhysicalSecondaryPrinters = secondaryPrinters.ToDictionary(p => p.Id, _ => localPrinter),
    BranchId = ids.BranchId,
    DeviceId = device.DeviceId,
}, ct) ?? [];
var physicalPrinters = await Get<IPhysicalSecondaryPrinterService>().CreateUpdatePhysicalSecondaryPrintersAsync(mapper.Map<List<PhysicalSecondaryPrinter>>(registered));
Console.WriteLine($"Printers: {string.Join(", ", secondaryPrinters.Select(p => $"{p.Name} -> {localPrinter}"))}");

var settings = await Get<IPrintSettingService>().GetOrCreateDefaultSettingsAsync();
Console.WriteLine($"Print settings: receipt width {settings.ReceiptWidth}, {settings.CurrencyEn}, log level {settings.MinimumLogLevel}");

var health = await Get<IHealthAggregator>().GetSystemHealthAsync(serverUrl, ct);
Console.WriteLine($"Health: {health.OverallHealth}, {health.Message}");

// First throws if no template has the Invoice type, before the null check on the stored copy is
// reached.
var invoiceTemplate = await Get<IBranchTemplateService>().GetTemplateAsync(templates.First(t => t.TemplateType == (int)TemplateType.Invoice).Id)
    ?? throw new InvalidOperationException("No invoice template");
// The first registered printer is used for every job. The value is 0 when no physical printer was
// stored.
var printerId = physicalPrinters.FirstOrDefault()?.BranchSecondaryPrinterId ?? 0;
var jsonOptions = new JsonSerializerOptions(JsonSerializerDefaults.Web);
// The handler awaits this total. A job that arrives before the recovery answer therefore waits,
// instead of comparing its count against an unknown number.
var expected = new TaskCompletionSource<int>();
var printed = 0;

await using var subscriber = await Get<IMessageSubscriberFactory>().CreateAsync(branch.Name);
await subscriber.SubscribeAsync(async json =>
{
    // Web defaults read the JSON with camelCase, case-insensitive property names.
    var job = JsonSerializer.Deserialize<PrintJobDto>(json, jsonOptions)!;
    var order = await Get<IOrderApi>().GetOrderDetails(job, invoiceTemplate.TemplateType, ct) ?? throw new InvalidOperationException("No order");
    var model = mapper.Map<PrintedBranchOrderHeaderModel>((order, invoiceTemplate, job, printerId));
    var receipt = mapper.Map<ReceiptReportModel>((model, job));
    Console.WriteLine($"Receipt {receipt.InvoiceNumber} by {receipt.CashierName}, {receipt.DeliveryDate} {receipt.DeliveryTime}");
    foreach (var line in receipt.OrderDetails)
        Console.WriteLine($"  {line.Quantity} x {line.Name.ReplaceLineEndings(" / ")} @ {line.Price}");
    Console.WriteLine($"  Total {receipt.TotalPrice}, change {receipt.ChangeValue}");
    await Get<IPrintingJobApi>().UpdatePrintingOrder(job.PrintingOrderId, Environment.UserName, Environment.MachineName);
    Console.WriteLine($"  Printing order {job.PrintingOrderId} marked printed");
    // Interlocked keeps the count exact if handlers overlap. With a total of 3, only the handler
    // that raises the count to 3 prints the message. With a total of 0, no increment ever equals
    // it.
    if (Interlocked.Increment(ref printed) == await expected.Task)
        Console.WriteLine("All recovered jobs printed");
    return true;
});

var recovery = await Get<IPrintJobRecoveryApi>().RecoverUnsentPrintJobsAsync(ids.BranchId, device.DeviceId);
Console.WriteLine($"Recovery: {recovery.TotalUnprinted} unsent job(s), {recovery.Message}");
// Releases every handler that is waiting on the expected total.
expected.SetResult(recovery.TotalUnprinted);

// Polls every 100 ms for up to 30 seconds. Volatile.Read sees increments made by the handler on
// other threads. The exit code is 0 only when every recovered job was counted.
var deadline = DateTime.UtcNow.AddSeconds(30);
while (Volatile.Read(ref printed) < recovery.TotalUnprinted && DateTime.UtcNow < deadline)
    await Task.Delay(100);
Console.WriteLine(printed == recovery.TotalUnprinted ? "Done" : $"Timed out after {printed} of {recovery.TotalUnprinted} job(s)");
return printed == recovery.TotalUnprinted ? 0 : 1;
