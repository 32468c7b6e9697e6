namespace BriviNex.EasyOpc.UA.OpcClient;

/// <summary>
/// URIs of the namespaces defined by the OPC UA specifications.
/// </summary>
internal static class UANamespaces
{
	/// <summary>The URI of the OPC UA namespace (namespace index 0).</summary>
	public const string UA = "http://opcfoundation.org/UA/";
}
