// Stand-in for the central server that the print agent's back end calls. It is not that server:
// it serves exactly the routes of the back end's API classes from a JSON data file given at start,
// keeps what is posted to it in memory, and listens on 127.0.0.1 only.
//
//   dotnet run --project stubs/CentralServer -- stubs/CentralServer/sample/data.json [port]
//
// (from the repository's root; the data file's path is read from the folder it is run in.)
// A device registration answers a queue of the device's own on the RabbitMQ broker named in the
// data file's "rabbitMq" settings (localhost by default); recovering unsent jobs publishes the
// data file's jobs of that branch (and of that device, where a job names one) to that queue,
// leaving out those whose printing order was marked printed.
using System.Collections.Concurrent;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using RabbitMQ.Client;

var dataPath = Path.GetFullPath(args.Length > 0 ? args[0] : "sample/data.json");
var port = args.Length > 1 ? int.Parse(args[1]) : 5080;
var data = JsonNode.Parse(File.ReadAllText(dataPath))!.AsObject();
var rabbit = data["rabbitMq"]?.AsObject() ?? [];
var devices = new ConcurrentDictionary<string, JsonObject>();
var physicalPrinters = new ConcurrentBag<JsonObject>();
var lastPhysicalPrinterId = 0;
var printedOrders = new ConcurrentDictionary<long, JsonObject>();

var builder = WebApplication.CreateBuilder();
builder.WebHost.UseUrls($"http://127.0.0.1:{port}");
var app = builder.Build();

// A record found in one of the data file's maps, or 404.
IResult Find(string map, object key) =>
    data[map]?[key.ToString()!] is JsonNode found ? Results.Json(found) : Results.NotFound($"{map}/{key} is not in the data file");

const string api = "/api/desktop/v1.0";

app.MapGet("/firebase/server.json", (HttpRequest request) => Results.Json($"{request.Scheme}://{request.Host}/"));
app.MapGet("/health", () => Results.Json(new { status = "Healthy", totalDuration = "00:00:00.0010000" }));
app.MapGet("/assets/{name}", (string name) =>
{
    var file = Path.Combine(Path.GetDirectoryName(dataPath)!, "assets", Path.GetFileName(name));
    return File.Exists(file) ? Results.File(File.ReadAllBytes(file), "application/octet-stream") : Results.NotFound();
});

app.MapGet($"{api}/Tenant/GetTenantByBranchCode/{{branchCode}}", (string branchCode) => Find("tenants", branchCode));
app.MapGet($"{api}/Branch/GetBranchById/{{branchId}}", (int branchId) => Find("branches", branchId));
app.MapGet($"{api}/BranchTemplate/GetTemplateById/{{id}}", (int id) =>
    data["templates"]!.AsArray().FirstOrDefault(t => (int)t!["id"]! == id) is JsonNode template ? Results.Json(template) : Results.NotFound());
app.MapGet($"{api}/BranchTemplate/GetAllTemplatesByBranchId/{{branchId}}", (int branchId) =>
    Results.Json(data["templates"]!.AsArray().Where(t => (int)t!["companyBranchId"]! == branchId)));
app.MapGet($"{api}/SecondaryPrinter/GetSecondaryPrintersWithBranchDetails/{{branchId}}", (int branchId) => Find("secondaryPrinters", branchId));
app.MapGet($"{api}/Order/GetOrderDetails/{{headerId}}/{{lang}}/{{templateType}}", (long headerId) => Find("orders", headerId));
app.MapGet($"{api}/Order/GetMovingTableOrderDetailsAsync/{{printingOrderId}}", (long printingOrderId) => Find("movedTableOrders", printingOrderId));
app.MapGet($"{api}/CashDrawer/GetCashDrawerDetails/{{id}}/{{lang}}", (int id) => Find("cashDrawers", id));

app.MapPost($"{api}/TenantDevice/RegisterTenantDevice", (JsonObject request) =>
{
    var deviceName = (string?)request["deviceName"] ?? "device";
    var key = $"{request["tenantKey"]}/{request["branchId"]}/{deviceName}";
    var device = devices.GetOrAdd(key, _ =>
    {
        var deviceId = Guid.NewGuid().ToString("N");
        var config = new JsonObject
        {
            ["queue"] = $"print-jobs-{deviceId}",
            ["hashedReceiverPassword"] = Convert.ToBase64String(Encoding.UTF8.GetBytes((string?)rabbit["password"] ?? "guest")),
            ["remoteHostName"] = (string?)rabbit["host"] ?? "localhost",
            ["port"] = (int?)rabbit["port"] ?? 5672,
            ["receiverUserName"] = (string?)rabbit["user"] ?? "guest",
            ["virtualHost"] = (string?)rabbit["virtualHost"] ?? "/",
        };
        return new JsonObject
        {
            ["deviceName"] = deviceName, ["deviceId"] = deviceId, ["isActive"] = true,
            ["deviceConfigJson"] = config.ToJsonString(), ["branchId"] = (int)request["branchId"]!,
        };
    });
    return Results.Json(device);
});

app.MapPost($"{api}/PhysicalSecondaryPrinter", (JsonObject request) =>
{
    var added = request["assignedPhysicalSecondaryPrinters"]!.AsObject().Select(assigned => new JsonObject
    {
        ["id"] = Interlocked.Increment(ref lastPhysicalPrinterId),
        ["branchSecondaryPrinterId"] = int.Parse(assigned.Key),
        ["physicalPrinterName"] = (string?)assigned.Value,
        ["deviceId"] = (string?)request["deviceId"],
    }).ToList();
    added.ForEach(physicalPrinters.Add);
    return Results.Json(added);
});

app.MapPut($"{api}/PrintingOrder", (JsonObject request) =>
{
    // Like an UPDATE: marks the printing order of that id, where the data file has one.
    var printingOrderId = (long)request["printingOrderId"]!;
    if (!data["unsentPrintJobs"]!.AsArray().Any(j => (long)j!["job"]!["printingOrderId"]! == printingOrderId))
        return Results.Json(0);
    printedOrders[printingOrderId] = request;
    app.Logger.LogInformation("Printing order {Id} printed on {Computer} by {User}",
        printingOrderId, request["computerName"], request["computerUserName"]);
    return Results.Json(1);
});

app.MapPost($"{api}/PrintJobRecovery/RecoverUnsentPrintJobs", async (JsonObject request) =>
{
    var deviceId = (string?)request["deviceId"];
    var device = devices.Values.FirstOrDefault(d => (string?)d["deviceId"] == deviceId);
    if (device is null)
        return Results.NotFound($"device {deviceId} is not registered");

    var jobs = data["unsentPrintJobs"]!.AsArray()
        .Where(j => (int)j!["branchId"]! == (int)request["branchId"]! && ((string?)j["deviceId"] ?? deviceId) == deviceId)
        .Where(j => !printedOrders.ContainsKey((long)j!["job"]!["printingOrderId"]!))
        .Select(j => j!["job"]!.ToJsonString())
        .ToList();
    var config = JsonNode.Parse((string)device["deviceConfigJson"]!)!;
    var factory = new ConnectionFactory
    {
        HostName = (string)config["remoteHostName"]!, Port = (int)config["port"]!, VirtualHost = (string)config["virtualHost"]!,
        UserName = (string)config["receiverUserName"]!,
        Password = Encoding.UTF8.GetString(Convert.FromBase64String((string)config["hashedReceiverPassword"]!)),
    };
    await using var connection = await factory.CreateConnectionAsync();
    await using var channel = await connection.CreateChannelAsync();
    var queue = (string)config["queue"]!;
    await channel.QueueDeclareAsync(queue, durable: true, exclusive: false, autoDelete: false);
    foreach (var job in jobs)
        await channel.BasicPublishAsync("", queue, Encoding.UTF8.GetBytes(job));

    return Results.Json(new { totalUnprinted = jobs.Count, status = 2, message = $"{jobs.Count} job(s) sent to {queue}" });
});

app.Run();
