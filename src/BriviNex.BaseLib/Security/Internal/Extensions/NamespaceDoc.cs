/*
 * Declares only an empty class with no members in this namespace.
 */
namespace BriviNex.BaseLib.Security.Internal.Extensions
{
	class NamespaceDoc
	{
	}
}
