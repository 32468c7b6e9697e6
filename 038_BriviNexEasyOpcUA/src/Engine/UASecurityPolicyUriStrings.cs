using BriviNex.BaseLib;


namespace BriviNex.EasyOpc.UA.Engine
{
/// <summary>
/// Specifies strings of known UA security policy URIs.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public static class UASecurityPolicyUriStrings
{
	// *********************************************************************************************
	/// <summary>
	/// Known UA security policy URI for SecurityPolicy_Basic128Rsa15.
	/// </summary>
	// *********************************************************************************************
	public const string Basic128Rsa15 = "http://opcfoundation.org/UA/SecurityPolicy#Basic128Rsa15";

	// *********************************************************************************************
	/// <summary>
	/// Known UA security policy URI for SecurityPolicy_Basic256Sha256.
	/// </summary>
	// *********************************************************************************************
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Sha")]
	public const string Basic256Sha256 = "http://opcfoundation.org/UA/SecurityPolicy#Basic256Sha256";

	// *********************************************************************************************
	/// <summary>
	/// Known UA security policy URI for SecurityPolicy_Basic256.
	/// </summary>
	// *********************************************************************************************
	public const string Basic256 = "http://opcfoundation.org/UA/SecurityPolicy#Basic256";

	// *********************************************************************************************
	/// <summary>
	/// Known UA security policy URI for SecurityPolicy_None.
	/// </summary>
	// *********************************************************************************************
	public const string None = "http://opcfoundation.org/UA/SecurityPolicy#None";

	// *********************************************************************************************
	/// <summary>
	/// Known UA security policy URI for SecurityPolicy_Https.
	/// </summary>
	// *********************************************************************************************
	public const string Https = "http://opcfoundation.org/UA/SecurityPolicy#Https";
}
} // generated namespace
