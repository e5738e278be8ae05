/*
 * Runs the message subscriber against a live RabbitMQ broker on this machine, using a queue name
 * unique to each test. InitializeAsync migrates the BackEnd's SQLite database, saves a tenant and
 * the device "d-1" whose config names that queue, and opens a separate connection and channel that
 * tests use to publish and count messages. DisposeAsync deletes the queue and disposes that
 * connection and the BackEnd. Subscribers come from IMessageSubscriberFactory for "Main" and read
 * the saved device config; the tests check that a message leaves the queue once its handler
 * returns true, and comes back after a false result, an exception or a dropped connection.
 */
using System.Diagnostics;
using System.Text;
using EldeRex.Domain.Entities;
using EldeRex.Infrastructure.Messaging;
using EldeRex.Service.Contract.Tenant;
using RabbitMQ.Client;
using Xunit;

namespace EldeRex.Tests;

/// <summary>
/// Print jobs from the device's queue on the RabbitMQ broker of this machine (test.sh starts it),
/// with the device and tenant saved through the services as the app saves them.
/// </summary>
public class MessagingTests : IAsyncLifetime
{
    private readonly BackEnd _backEnd = new();
    private readonly string _queue = $"elderex-test-{Guid.NewGuid():N}";
    private IConnection _connection = null!;
    private IChannel _channel = null!;

    public async Task InitializeAsync()
    {
        // The database must exist before the services below can save the tenant and the device.
        await _backEnd.MigrateAsync();
        await _backEnd.Scoped<ITenantService>().CreateUpdateTenantAsync(new Tenant
        {
            EncryptedCompanyId = "c", EncryptedLanleriaConnectionString = "cs", Name = "Cafe", EncryptedFirstHostIP = "ip",
            StaticAssetsFolderName = "assets", TenantKey = "key", BranchCode = "B1",
        });
        // The device config holds the receiver password Base64-encoded, here "guest".
        var password = Convert.ToBase64String(Encoding.UTF8.GetBytes("guest"));
        // Pointing the config at this test's queue makes the subscriber consume only what this
        // test publishes.
        await SaveDeviceAsync($$"""{"queue":"{{_queue}}","hashedReceiverPassword":"{{password}}","remoteHostName":"localhost","port":"5672","receiverUserName":"guest","virtualHost":"/"}""");
        _connection = await new ConnectionFactory { HostName = "localhost" }.CreateConnectionAsync();
        _channel = await _connection.CreateChannelAsync();
    }

    public async Task DisposeAsync()
    {
        await _channel.QueueDeleteAsync(_queue);
        await _connection.DisposeAsync();
        _backEnd.Dispose();
    }

    private Task SaveDeviceAsync(string configJson) => _backEnd.Scoped<ITenantDeviceService>().CreateUpdateTenantDeviceAsync(
        new TenantDevice { DeviceName = "Front", DeviceId = "d-1", IsActive = true, DeviceConfigJson = configJson });

    private async Task<IMessageSubscriber> SubscribeAsync(Func<string, Task<bool>> handler)
    {
        var subscriber = await _backEnd.Get<IMessageSubscriberFactory>().CreateAsync("Main");
        await subscriber.SubscribeAsync(handler);
        return subscriber;
    }

    private async Task<uint> WaitForEmptyQueueAsync()
    {
        // Polls up to 50 times at 100 ms (about 5 s) and returns the last count; a nonzero result
        // means messages stayed in the queue.
        for (var i = 0; i < 50 && await _channel.MessageCountAsync(_queue) > 0; i++) await Task.Delay(100);
        return await _channel.MessageCountAsync(_queue);
    }

    /// <summary>
    /// Closes the subscriber's connection at the broker, as a network drop would.
    /// </summary>
    private static async Task DropSubscriberConnectionAsync()
    {
        var connections = await RabbitMqCtlAsync("-s", "list_connections", "pid", "client_properties");
        // With -s the output has no headers: each line holds a tab-separated pid and the client
        // properties. The line containing "Main", "Front" and this process id is the subscriber's
        // connection, and Single fails if there is none or more than one.
        var pid = connections.Split('\n').Single(c => c.Contains($"|Main|Front|{Environment.ProcessId}")).Split('\t')[0];
        await RabbitMqCtlAsync("close_connection", pid, "dropped by the test");
    }

    private static async Task<string> RabbitMqCtlAsync(params string[] args)
    {
        // rabbitmqctl must be on the PATH; only standard output is read.
        using var process = Process.Start(new ProcessStartInfo("rabbitmqctl", args) { RedirectStandardOutput = true })!;
        var output = await process.StandardOutput.ReadToEndAsync();
        await process.WaitForExitAsync();
        return output;
    }

    [Fact]
    public async Task APublishedJobReachesTheHandlerAndIsAcked()
    {
        var received = new TaskCompletionSource<string>();
        // TrySetResult keeps a redelivery from throwing on the already completed source.
        await using var subscriber = await SubscribeAsync(json => { received.TrySetResult(json); return Task.FromResult(true); });

        await _channel.BasicPublishAsync("", _queue, Encoding.UTF8.GetBytes("""{"printingOrderId":5}"""));

        Assert.Equal("""{"printingOrderId":5}""", await received.Task.WaitAsync(TimeSpan.FromSeconds(10)));
        Assert.Equal(0u, await WaitForEmptyQueueAsync());
    }

    [Fact]
    public async Task AJobRefusedOrFailedComesBackUntilItIsHandled()
    {
        var deliveries = 0;
        var handled = new TaskCompletionSource();
        // The first delivery is refused, the second throws and the third completes; a count of 3
        // shows that the first two came back.
        await using var subscriber = await SubscribeAsync(_ => ++deliveries switch
        {
            1 => Task.FromResult(false),
            2 => throw new InvalidOperationException("printer jammed"),
            _ => Task.FromResult(handled.TrySetResult()),
        });

        await _channel.BasicPublishAsync("", _queue, Encoding.UTF8.GetBytes("{}"));

        await handled.Task.WaitAsync(TimeSpan.FromSeconds(10));
        Assert.Equal(3, deliveries);
        Assert.Equal(0u, await WaitForEmptyQueueAsync());
    }

    [Fact]
    public async Task AfterTheConnectionDropsTheJobInHandComesBackOnTheNewConnection()
    {
        var deliveries = 0;
        var inHand = new TaskCompletionSource();
        var release = new TaskCompletionSource<bool>();
        var handled = new TaskCompletionSource();
        await using var subscriber = await SubscribeAsync(async _ =>
        {
            // Interlocked because deliveries on the old and the new connection may run on
            // different threads; the second delivery only signals.
            if (Interlocked.Increment(ref deliveries) > 1) return handled.TrySetResult();
            inHand.SetResult();
            // Holds the first delivery until the connection is gone, so its result cannot be
            // acknowledged on it and the broker delivers it again.
            return await release.Task;
        });

        await _channel.BasicPublishAsync("", _queue, Encoding.UTF8.GetBytes("{}"));
        await inHand.Task.WaitAsync(TimeSpan.FromSeconds(10));
        // Dropping before the release is what makes the redelivery happen; releasing first would
        // let the job be handled on the original connection.
        await DropSubscriberConnectionAsync();
        release.SetResult(true);

        await handled.Task.WaitAsync(TimeSpan.FromSeconds(10));
        // Exactly two deliveries: the held one and its redelivery.
        Assert.Equal(2, deliveries);
        Assert.Equal(0u, await WaitForEmptyQueueAsync());
    }

    [Fact]
    public async Task ADeviceConfigThatIsNotOneFailsCreation()
    {
        // A config of "null" parses as JSON null, so creating the subscriber must throw
        // InvalidOperationException.
        await SaveDeviceAsync("null");

        await Assert.ThrowsAsync<InvalidOperationException>(() => _backEnd.Get<IMessageSubscriberFactory>().CreateAsync("Main"));
    }
}
