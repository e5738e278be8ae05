/*
 * Immutable printer choice: an id, display name, printer name and enabled flag.
 */
namespace EldeRex.Infrastructure.ViewModel;

public sealed record PrinterSelectionModel(int Id, string Name, string PrinterName, bool Enabled);
