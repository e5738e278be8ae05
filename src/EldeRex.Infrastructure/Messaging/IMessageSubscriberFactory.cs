/*
 * Creates a message subscriber for a named branch, asynchronously.
 */
namespace EldeRex.Infrastructure.Messaging;

public interface IMessageSubscriberFactory
{
	//#region Methods

	Task<IMessageSubscriber> CreateAsync(string branchName, CancellationToken ct = default);

	//#endregion
}
