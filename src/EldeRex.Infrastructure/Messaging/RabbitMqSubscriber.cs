/*
 * Consumes messages from one durable RabbitMQ queue, passing each UTF-8 body to a caller-supplied
 * handler and acking or requeuing the message according to the handler's bool result. CreateAsync
 * reads the device config JSON and the tenant, then builds a ConnectionFactory with the client
 * library's own recovery turned off; the private constructor only stores that config and factory.
 * SubscribeAsync then connects, declares the queue, starts the consumer and launches a background
 * health check. Shutdown events and the health loop both call HandleReconnectionAsync, which
 * rebuilds the connection, channel and consumer under a one-slot semaphore shared with
 * EnsureConnectedAsync and DisposeAsync.
 */
using EldeRex.Infrastructure.Messaging.Dtos;
using EldeRex.Service.Contract.Tenant;
using RabbitMQ.Client;
using RabbitMQ.Client.Events;
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace EldeRex.Infrastructure.Messaging
{
   public sealed class RabbitMqSubscriber : IMessageSubscriber, IAsyncDisposable
   {
      /// <summary>
      /// Only the queue name is read from this after construction.
      /// </summary>
      private readonly RabbitMQDeviceConfigDto _deviceConfig;
      private readonly ConnectionFactory _factory;
      /// <summary>
      /// Connection, channel and consumer tag are replaced on every reconnect, and are null before
      /// the first connect and after cleanup.
      /// </summary>
      private IConnection? _connection;
      private IChannel? _channel;
      private string? _consumerTag;
      /// <summary>
      /// Kept so HandleReconnectionAsync can attach a new consumer after a reconnect; while it is
      /// null, no consumer is re-created.
      /// </summary>
      private Func<string, Task<bool>>? _onMessageHandler;
      private volatile bool _disposed;
      /// <summary>
      /// Set true once a connection and channel exist, even before the consumer is attached.
      /// Cleared on a lost connection, a failed attempt or a failed consumer setup. Both flags are
      /// volatile because event handlers and background tasks read them.
      /// </summary>
      private volatile bool _isHealthy;

      // Connection and retry configuration
      private static readonly TimeSpan HeartbeatInterval = TimeSpan.FromSeconds(20);
      /// <summary>
      /// One value serves as both the socket read and the socket write timeout.
      /// </summary>
      private static readonly TimeSpan SocketTimeout = TimeSpan.FromSeconds(30);
      private static readonly TimeSpan HealthCheckInterval = TimeSpan.FromSeconds(10);
      /// <summary>
      /// With global false, the limit applies per consumer: at most 100 unacknowledged deliveries
      /// are outstanding at once.
      /// </summary>
      private const ushort Prefetch = 100;
      /// <summary>
      /// The delay doubles before the first wait, so the waits run 2000, 4000, 8000 and then 10000
      /// ms forever, each plus jitter.
      /// </summary>
      private const int InitialRetryDelayMs = 1000;
      private const int MaxRetryDelayMs = 10000;

      // Event handling
      public event EventHandler<Exception>? OnProcessingError;
      /// <summary>
      /// Raised for failures and also after every successful connect, with an Exception whose
      /// message reports the attempt count, so a handler cannot treat each invocation as an error.
      /// </summary>
      public event EventHandler<Exception>? OnConnectionError;
      private readonly SemaphoreSlim _reconnectLock = new(1, 1); // Prevents concurrent reconnection attempts
      /// <summary>
      /// Cancels the health loop and any background reconnect. The first connect in SubscribeAsync
      /// uses the caller's token instead.
      /// </summary>
      private readonly CancellationTokenSource _disposalCts = new(); // Handles disposal cancellation

      private RabbitMqSubscriber(RabbitMQDeviceConfigDto deviceConfig, ConnectionFactory factory)
      {
         _deviceConfig = deviceConfig;
         _factory = factory;
      }

      public static async Task<IMessageSubscriber> CreateAsync(ITenantDeviceService tenantDeviceService, ITenantService tenantService, string branchName, CancellationToken ct = default)
      {
         var tenantDeviceInfo = await tenantDeviceService.GetTenantDeviceAsync().ConfigureAwait(false);
         var tenant = await tenantService.GetTenantAsync().ConfigureAwait(false);
         var cfgJson = tenantDeviceInfo.DeviceConfigJson;
         var opts = new JsonSerializerOptions
         {
            PropertyNameCaseInsensitive = true,
            NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowReadingFromString
         };
         // The options accept any property-name casing and numbers written as JSON strings, for
         // example "Port": "5672". A JSON null makes this throw InvalidOperationException.
         var cfg = JsonSerializer.Deserialize<RabbitMQDeviceConfigDto>(cfgJson, opts)
            ?? throw new InvalidOperationException("Invalid RabbitMQ device config");

         // The connection name joins the tenant key (or "unknown"), the branch, the device name
         // and the process id with '|', for example "T1|North|Till2|4120".
         var factory = new ConnectionFactory
         {
            HostName = cfg.RemoteHostName,
            Port = cfg.Port,
            UserName = cfg.ReceiverUserName,
            Password = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(cfg.HashedReceiverPassword)),
            VirtualHost = cfg.VirtualHost,
            AutomaticRecoveryEnabled = false, // We handle recovery manually
            TopologyRecoveryEnabled = false,  // We handle topology manually
            RequestedHeartbeat = HeartbeatInterval,
            SocketReadTimeout = SocketTimeout,
            SocketWriteTimeout = SocketTimeout,
            HandshakeContinuationTimeout = TimeSpan.FromSeconds(10),
            ContinuationTimeout = TimeSpan.FromSeconds(10),
            ClientProvidedName = BuildClientName(tenantDeviceInfo, branchName, tenant),
            ClientProperties = BuildClientProps(cfg, tenantDeviceInfo, tenant),
         };

         return new RabbitMqSubscriber(cfg, factory);
      }

      /// <summary>
      /// Sent to the broker as connection properties. Missing names become empty strings and a
      /// missing assembly version becomes "unknown".
      /// </summary>
      private static IDictionary<string, object> BuildClientProps(RabbitMQDeviceConfigDto cfg, Domain.Entities.TenantDevice tenantDevice, Domain.Entities.Tenant tenant) => new Dictionary<string, object>
      {
         ["application"] = "EldeRex",
         ["app_version"] = typeof(RabbitMqSubscriber).Assembly.GetName().Version?.ToString() ?? "unknown",
         ["Receiver_user_name"] = cfg.ReceiverUserName ?? "",
         ["tenant_name"] = tenant?.Name ?? "",
         ["device_id"] = tenantDevice?.DeviceId ?? "",
         ["machine"] = Environment.MachineName,
         ["process_id"] = Environment.ProcessId.ToString(),
         ["device_name"] = tenantDevice?.DeviceName ?? "",
      };

      // Must be unique per connection
      private static string BuildClientName(Domain.Entities.TenantDevice tenantDevice, string branchName, Domain.Entities.Tenant tenant)
         => $"{tenant?.TenantKey ?? "unknown"}|{branchName}|{tenantDevice.DeviceName}|{Environment.ProcessId}";

      /// <summary>
      /// The handler is stored before connecting, so a reconnect triggered once the connection is
      /// up also attaches a consumer.
      /// </summary>
      public async Task SubscribeAsync(Func<string, Task<bool>> onMessage, CancellationToken ct = default)
      {
         ThrowIfDisposed();
         _onMessageHandler = onMessage ?? throw new ArgumentNullException(nameof(onMessage));

         // If the token is cancelled while the connect loop waits between attempts, it returns
         // without a channel, and the next call throws InvalidOperationException.
         await EnsureConnectedAsync(ct).ConfigureAwait(false);
         await SetupConsumerAsync(ct).ConfigureAwait(false);

         // Start health check loop
         _ = StartHealthCheckLoopAsync();
      }

      /// <summary>
      /// Checks if the connection and channel are healthy
      /// </summary>
      public bool IsHealthy()
      {
         // The flag covers a failed consumer setup, which the open states alone would not show.
         return _isHealthy && _connection?.IsOpen == true && _channel?.IsOpen == true;
      }

      private async Task EnsureConnectedAsync(CancellationToken ct)
      {
         // Fast path without taking the lock.
         if (IsHealthy())
            return;

         // Throws OperationCanceledException if the token is cancelled while waiting.
         await _reconnectLock.WaitAsync(ct).ConfigureAwait(false);
         try
         {
            // Double-check pattern - another thread might have connected while we waited
            if (IsHealthy())
               return;

            // The lock is held through the whole backoff, so a HandleReconnectionAsync started
            // meanwhile fails its zero-wait acquire and returns.
            await ConnectWithExponentialBackoffAsync(ct).ConfigureAwait(false);
         }
         finally
         {
            _reconnectLock.Release();
         }
      }

      /// <summary>
      /// Retries until one attempt succeeds, or until disposal or cancellation ends the loop
      /// without an exception and leaves no channel. An exception thrown once disposed or cancelled
      /// fails the filter below and propagates.
      /// </summary>
      private async Task ConnectWithExponentialBackoffAsync(CancellationToken ct)
      {
         int delay = InitialRetryDelayMs;
         int attempt = 0;

         while (!_disposed && !ct.IsCancellationRequested)
         {
            try
            {
               // Cleanup runs before each attempt, so a connection left by an attempt whose
               // channel creation failed is closed first.
               attempt++;

               // Clean up any existing resources
               await CleanupConnectionResourcesAsync().ConfigureAwait(false);

               // Create new connection and channel
               _connection = await _factory.CreateConnectionAsync(ct).ConfigureAwait(false);
               _channel = await _connection.CreateChannelAsync(cancellationToken: ct).ConfigureAwait(false);

               // Configure QoS
               await _channel.BasicQosAsync(prefetchSize: 0, prefetchCount: Prefetch, global: false, ct).ConfigureAwait(false);

               // Register connection event handlers
               RegisterConnectionEvents();

               // The caller attaches the consumer after this returns.
               _isHealthy = true;
               OnConnectionError?.Invoke(this, new Exception($"Connected successfully after {attempt} attempt(s)"));
               break;
            }
            catch (Exception ex) when (!_disposed && !ct.IsCancellationRequested)
            {
               _isHealthy = false;
               OnConnectionError?.Invoke(this, new Exception($"Connection attempt {attempt} failed: {ex.Message}", ex));

               // Exponential backoff with jitter
               delay = Math.Min(delay * 2, MaxRetryDelayMs);
               // Random.Shared.Next's upper bound is exclusive, so when delay is 2000 the jitter
               // is 0 to 499 ms.
               var jitter = Random.Shared.Next(0, delay / 4);

               try
               {
                  // A cancellation during the wait ends the loop quietly.
                  await Task.Delay(delay + jitter, ct).ConfigureAwait(false);
               }
               catch (OperationCanceledException)
               {
                  break;
               }
            }
         }
      }

      /// <summary>
      /// If the queue already exists with other settings, the broker rejects the declare and the
      /// exception propagates.
      /// </summary>
      private async Task SetupConsumerAsync(CancellationToken ct)
      {
         if (_channel == null)
            throw new InvalidOperationException("Channel not initialized");

         // Declare queue
         await _channel.QueueDeclareAsync(
             queue: _deviceConfig.Queue,
             durable: true,
             exclusive: false,
             autoDelete: false,
             arguments: null,
             cancellationToken: ct).ConfigureAwait(false);

         // Cancel existing consumer if any
         if (!string.IsNullOrEmpty(_consumerTag))
         {
            try
            {
               // Stops an earlier consumer on this channel so only one consumer feeds the handler.
               // After cleanup the tag is already null, so the cancel is skipped on a new channel.
               await _channel.BasicCancelAsync(_consumerTag, cancellationToken: ct).ConfigureAwait(false);
            }
            catch
            {
               // Ignore errors when canceling
            }
            finally
            {
               _consumerTag = null;
            }
         }

         // Create new consumer
         var consumer = new AsyncEventingBasicConsumer(_channel);
         // The handler is attached before BasicConsume so no delivery arrives without it.
         consumer.ReceivedAsync += OnMessageReceivedAsync;

         // With autoAck false, every delivery waits for OnMessageReceivedAsync to ack or nack it.
         _consumerTag = await _channel.BasicConsumeAsync(
             queue: _deviceConfig.Queue,
             autoAck: false,
             consumer: consumer,
             cancellationToken: ct).ConfigureAwait(false);
      }

      /// <summary>
      /// Delivery tags belong to the channel they arrived on, so the ack goes to that channel. After
      /// a reconnect it fails there, that failure is only reported here, and the broker delivers the
      /// message again.
      /// </summary>
      private async Task OnMessageReceivedAsync(object? sender, BasicDeliverEventArgs ea)
      {
         var deliveryTag = ea.DeliveryTag;
         var channel = ((AsyncEventingBasicConsumer)sender!).Channel;
         // Stays false when there is no handler or the handler throws, so the message is nacked
         // and requeued.
         var shouldAck = false;

         try
         {
            var bytes = ea.Body.ToArray();
            // Invalid UTF-8 bytes are not rejected; they decode as replacement characters.
            var json = Encoding.UTF8.GetString(bytes);

            // Process the message
            if (_onMessageHandler != null)
            {
               // True acks the message; false nacks it with requeue.
               shouldAck = await _onMessageHandler(json).ConfigureAwait(false);
            }
         }
         catch (Exception ex)
         {
            OnProcessingError?.Invoke(this, ex);
            shouldAck = false; // Nack on processing error
         }
         finally
         {
            // Ack or nack the message
            try
            {
               // After disposal nothing is sent, and the broker requeues unacknowledged deliveries
               // when the channel closes.
               if (!_disposed)
               {
                  if (shouldAck)
                  {
                     await channel.BasicAckAsync(deliveryTag, multiple: false).ConfigureAwait(false);
                  }
                  else
                  {
                     // requeue: true returns the message to the queue for another delivery.
                     await channel.BasicNackAsync(deliveryTag, multiple: false, requeue: true).ConfigureAwait(false);
                  }
               }
            }
            catch (Exception ackEx)
            {
               OnProcessingError?.Invoke(this, new Exception($"Failed to ack/nack message: {ackEx.Message}", ackEx));
            }
         }
      }

      /// <summary>
      /// Handlers are attached to each new connection and channel. The old objects are closed and
      /// disposed in cleanup.
      /// </summary>
      private void RegisterConnectionEvents()
      {
         if (_connection == null)
            return;

         // Closing these objects in cleanup also raises these events; the resulting
         // HandleReconnectionAsync finds the semaphore held and returns.
         _connection.ConnectionShutdownAsync += (_, args) =>
            OnConnectionLost(new Exception($"Connection shutdown: {args.ReplyText}"));

         // An exception the client reports from a callback is treated like a lost connection.
         _connection.CallbackExceptionAsync += (_, args) => OnConnectionLost(args.Exception);

         if (_channel != null)
         {
            _channel.ChannelShutdownAsync += (_, args) =>
               OnConnectionLost(new Exception($"Channel shutdown: {args.ReplyText}"));
         }
      }

      /// <summary>
      /// The reconnect runs apart from the handler, because the client awaits its shutdown handlers
      /// before it finishes closing, and the reconnect first closes the old channel and connection.
      /// </summary>
      private Task OnConnectionLost(Exception error)
      {
         // Once disposed, shutdown events raised by the final cleanup are ignored.
         if (_disposed)
            return Task.CompletedTask;

         _isHealthy = false;
         OnConnectionError?.Invoke(this, error);
         _ = Task.Run(HandleReconnectionAsync);
         return Task.CompletedTask;
      }

      private async Task HandleReconnectionAsync()
      {
         // A zero timeout tries the lock without waiting. A channel shutdown and a connection
         // shutdown fired together therefore lead to one reconnect.
         if (_disposed || !await _reconnectLock.WaitAsync(0).ConfigureAwait(false))
            return; // Already reconnecting or disposed

         try
         {
            // Linking to the disposal token lets DisposeAsync stop the backoff.
            using var reconnectCts = CancellationTokenSource.CreateLinkedTokenSource(_disposalCts.Token);

            await ConnectWithExponentialBackoffAsync(reconnectCts.Token).ConfigureAwait(false);

            // Re-setup consumer after reconnection
            if (!_disposed && _onMessageHandler != null)
            {
               try
               {
                  // Runs under the same lock, so DisposeAsync cannot clean up between the connect
                  // and the consumer setup.
                  await SetupConsumerAsync(reconnectCts.Token).ConfigureAwait(false);
               }
               catch
               {
                  // Without a consumer the subscriber is not healthy, so the health check loop
                  // reconnects again.
                  _isHealthy = false;
                  // When the health loop made this call, its catch reports the rethrown exception
                  // as "Health check error".
                  throw;
               }
            }
         }
         finally
         {
            _reconnectLock.Release();
         }
      }

      /// <summary>
      /// Runs every 10 seconds until disposal, whatever the token given to SubscribeAsync.
      /// </summary>
      private async Task StartHealthCheckLoopAsync()
      {
         var ct = _disposalCts.Token;

         while (!ct.IsCancellationRequested)
         {
            try
            {
               await Task.Delay(HealthCheckInterval, ct).ConfigureAwait(false);

               if (!IsHealthy())
               {
                  // The reconnect is awaited, so no checks run during a long backoff.
                  await HandleReconnectionAsync().ConfigureAwait(false);
               }
            }
            catch (OperationCanceledException)
            {
               break;
            }
            catch (Exception ex)
            {
               OnConnectionError?.Invoke(this, new Exception("Health check error", ex));
            }
         }
      }

      /// <summary>
      /// Cancels the consumer, then closes and disposes the channel, then the connection. Each step
      /// swallows its own errors so the later steps still run and both fields end null.
      /// </summary>
      private async Task CleanupConnectionResourcesAsync()
      {
         try
         {
            if (_channel != null && !string.IsNullOrEmpty(_consumerTag))
            {
               try
               {
                  await _channel.BasicCancelAsync(_consumerTag).ConfigureAwait(false);
               }
               catch
               {
                  /* Ignore */
               }
               finally
               {
                  _consumerTag = null;
               }
            }

            if (_channel != null)
            {
               try
               {
                  await _channel.CloseAsync().ConfigureAwait(false);
               }
               catch
               {
                  /* Ignore */
               }
               try
               {
                  await _channel.DisposeAsync().ConfigureAwait(false);
               }
               catch
               {
                  /* Ignore */
               }
               _channel = null;
            }

            if (_connection != null)
            {
               try
               {
                  await _connection.CloseAsync().ConfigureAwait(false);
               }
               catch
               {
                  /* Ignore */
               }
               try
               {
                  await _connection.DisposeAsync().ConfigureAwait(false);
               }
               catch
               {
                  /* Ignore */
               }
               _connection = null;
            }
         }
         catch
         {
            // Ignore cleanup errors
         }
      }

      public async ValueTask DisposeAsync()
      {
         if (_disposed)
            return;

         // Setting the flag first makes OnConnectionLost, the ack path and the connect loop stop.
         _disposed = true;
         _isHealthy = false;

         // Cancel all background operations
         _disposalCts.Cancel();
         // A reconnect still running ends first, so what it connected is cleaned up below and its
         // Release comes before the semaphore is disposed.
         await _reconnectLock.WaitAsync().ConfigureAwait(false);

         // Clean up resources
         await CleanupConnectionResourcesAsync().ConfigureAwait(false);

         _reconnectLock.Dispose();
         _disposalCts.Dispose();
      }

      private void ThrowIfDisposed()
      {
         if (_disposed)
            throw new ObjectDisposedException(nameof(RabbitMqSubscriber));
      }
   }
}
