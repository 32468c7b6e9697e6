namespace BriviNex.BaseLib.Security.Cryptography.X509Certificates
{
	/// <summary>
	/// The <b>BriviNex.BaseLib.Security.Cryptography.X509Certificates</b> namespace contains functionality related to X.509 Certificates.
	/// </summary>
	internal class NamespaceDoc
	{
	}
}
