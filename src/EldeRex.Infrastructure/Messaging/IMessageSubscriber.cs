namespace EldeRex.Infrastructure.Messaging;

/// <summary>
/// Transport-agnostic message subscriber abstraction. Infrastructure owns the transport (RabbitMQ AMQP,
/// Firebase L2, etc.) — Service layer consumes the stream via the delegate, never referencing
/// transport-specific namespaces (RabbitMQ.Client, etc.).
/// </summary>
public interface IMessageSubscriber : IAsyncDisposable
{
	//#region Methods

	Task SubscribeAsync(Func<string, Task<bool>> onMessage, CancellationToken ct = default);

	//#endregion

	//#region Events

	event EventHandler<Exception>? OnProcessingError;
	/// <summary>
	/// Raised for transport failures, kept apart from errors raised while handling a message.
	/// </summary>
	event EventHandler<Exception>? OnConnectionError;

	//#endregion
}
