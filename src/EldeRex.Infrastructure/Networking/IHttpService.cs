/*
 * Contract for an HTTP client whose base URL and headers are set through separate methods before
 * requests, offering typed GET, POST and PUT plus raw byte downloads and DELETE.
 */
namespace EldeRex.Infrastructure.Networking;

//#region Interface

public interface IHttpService
{
	//#region Methods

	//#region Header Management

	void SetBaseUrl(string baseUrl);

	void SetHeader(string key, string value);

	void RemoveHeader(string key);

	//#endregion

	//#region CRUD

	Task<T?> GetAsync<T>(string uri, CancellationToken ct = default);

	Task<byte[]?> GetBytesAsync(string uri, CancellationToken ct = default);

	Task<TOut?> PostAsync<TIn, TOut>(string uri, TIn payload, CancellationToken ct = default);

	Task<TOut?> PutAsync<TIn, TOut>(string uri, TIn payload, CancellationToken ct = default);

	/// <summary>
	/// DELETE reports a bool instead of a body.
	/// </summary>
	Task<bool> DeleteAsync(string uri, CancellationToken ct = default);

	//#endregion

	//#endregion
}

//#endregion
