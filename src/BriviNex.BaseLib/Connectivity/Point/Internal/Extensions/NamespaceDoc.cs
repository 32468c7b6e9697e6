/*
 * Holds an empty internal class that only marks this namespace.
 */
namespace BriviNex.BaseLib.Connectivity.Point.Internal.Extensions
{
    internal class NamespaceDoc
    {
    }
}
