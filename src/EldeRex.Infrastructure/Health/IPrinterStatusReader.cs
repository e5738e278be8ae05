/*
 * Reads one printer's status by name, with a ping timeout defaulting to 500 ms.
 */
using EldeRex.Infrastructure.ViewModel;

namespace EldeRex.Infrastructure.Health;

public interface IPrinterStatusReader
{
	//#region Methods

	PrinterStatusInfoModel GetStatus(string printerName, int pingTimeoutMs = 500);

	//#endregion
}
