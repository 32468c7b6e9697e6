/*
 * Declares an empty internal class, with no members, inside the Composition namespace.
 */
namespace BriviNex.BaseLib.Connectivity.Point.Composition
{
	internal class NamespaceDoc
	{
	}
}
