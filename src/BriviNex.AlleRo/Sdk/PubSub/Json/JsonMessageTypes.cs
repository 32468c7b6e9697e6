namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Json;

/// <summary>
/// Defines what types of JSON PubSub message are there.
/// </summary>
internal static class JsonMessageTypes
{
	/// <summary>
	/// Application information message.
	/// </summary>
	public const string UAApplication = "ua-application";

	/// <summary>
	/// Connection message.
	/// </summary>
	public const string UAConnection = "ua-connection";

	/// <summary>
	/// Data message.
	/// </summary>
	public const string UAData = "ua-data";

	/// <summary>
	/// Return offered endpoints.
	/// </summary>
	public const string UAEndpoints = "ua-endpoints";

	/// <summary>
	/// Metadata message.
	/// </summary>
	public const string UAMetadata = "ua-metadata";

	/// <summary>
	/// Status message.
	/// </summary>
	public const string UAStatus = "ua-status";
}
