using EldeRex.Infrastructure.Api.Tenant.Dtos;
using EldeRex.Infrastructure.Networking;
using EldeRex.Service.Implementation.PrintSettings;
using SkiaSharp;

namespace EldeRex.Infrastructure.Api.Tenant;

/// <summary>
/// Finds the tenant of a branch code on the central server and saves its logo for receipts.
/// </summary>
public class TenantApi : ITenantApi
{
	private readonly IHttpService _httpService;
	private const string BaseUrl = "api/desktop/v1.0/Tenant";

	public TenantApi(IHttpService httpService)
	{
		_httpService = httpService;
	}

	public async Task<TenantDto?> GetTenant(string branchCode, CancellationToken cancellationToken)
	{
		var url = $"{BaseUrl}/GetTenantByBranchCode/{Uri.EscapeDataString(branchCode)}";
		return await _httpService.GetAsync<TenantDto>(url, cancellationToken);
	}

	/// <summary>
	/// Scales the logo down to fit maxWidth x maxHeight, keeping its aspect and never enlarging it,
	/// and saves it in the agent's data folder, as PNG or in the format it came in.
	/// </summary>
	public async Task<string> DownloadTenantLogoAsync(
	TenantDto tenant,
	CancellationToken cancellationToken,
	int maxWidth = 256,
	int maxHeight = 256,
	bool saveAsPng = true)
	{
		var bytes = await _httpService.GetBytesAsync(tenant.Logo, cancellationToken)
			?? throw new InvalidOperationException("The server sent no logo");
		using var codec = SKCodec.Create(new MemoryStream(bytes))
			?? throw new InvalidOperationException("The tenant's logo is not an image");
		using var original = SKBitmap.Decode(codec);

		var scale = Math.Min(1d, Math.Min((double)maxWidth / original.Width, (double)maxHeight / original.Height));
		var width = Math.Max(1, (int)Math.Round(original.Width * scale));
		var height = Math.Max(1, (int)Math.Round(original.Height * scale));
		using var scaled = original.Resize(new SKImageInfo(width, height), new SKSamplingOptions(SKCubicResampler.Mitchell));

		var format = saveAsPng ? SKEncodedImageFormat.Png : codec.EncodedFormat;
		using var data = scaled.Encode(format, 100)
			?? throw new InvalidOperationException($"The logo cannot be saved as {format}");

		PrintSettingDefaults.EnsureLogoDirectory();
		var path = Path.Combine(Path.GetDirectoryName(PrintSettingDefaults.LOGO_STORAGE_PATH)!, $"TenantLogo.{format.ToString().ToLowerInvariant()}");
		await File.WriteAllBytesAsync(path, data.ToArray(), cancellationToken);
		return path;
	}
}
