/*
 * Declares an empty internal class, with no members, inside the Extensions namespace.
 */
namespace BriviNex.BaseLib.Connectivity.Point.Extensions
{
	internal class NamespaceDoc
	{
	}
}
