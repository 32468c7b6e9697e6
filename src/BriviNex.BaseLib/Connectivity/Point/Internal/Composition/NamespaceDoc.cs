/*
 * Holds an empty internal class that only marks this namespace.
 */
namespace BriviNex.BaseLib.Connectivity.Point.Internal.Composition
{
    internal class NamespaceDoc
    {
    }
}
