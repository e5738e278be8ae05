namespace EldeRex.Infrastructure.Api.Firebase;

/// <summary>
/// Source of the base server address used before any tenant server is known.
/// </summary>
public interface IFirebaseApi
{
	//#region Methods

	/// <summary>
	/// Get base server info from Firebase
	/// </summary>
	Task<string> GetBaseSeverInfo();

	//#endregion
}
