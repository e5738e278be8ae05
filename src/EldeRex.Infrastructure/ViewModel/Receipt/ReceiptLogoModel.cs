/*
 * Immutable receipt logo description: an image path plus its width and height.
 */
namespace EldeRex.Infrastructure.ViewModel.Receipt;

public sealed record ReceiptLogoModel(string Path, int Width, int Height);
