/*
 * Exposes device and computer identifiers, builds an activation URL from a base URL, and offers
 * Refresh.
 */
namespace EldeRex.Infrastructure.Platform;

public interface IDeviceDetailsService
{
	//#region Properties
	string DeviceId { get; }
	string ComputerName { get; }
	string ComputerUserName { get; }
	string SystemId { get; }
	//#endregion

	//#region Methods
	string GetActivateDeviceUrl(string baseUrl);
	void Refresh();
	//#endregion
}
