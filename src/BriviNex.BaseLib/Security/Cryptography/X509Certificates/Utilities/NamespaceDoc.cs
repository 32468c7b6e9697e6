/*
 * Declares an empty internal class with no members in this namespace.
 */
namespace BriviNex.BaseLib.Security.Cryptography.X509Certificates.Utilities
{
	internal class NamespaceDoc
	{
	}
}
