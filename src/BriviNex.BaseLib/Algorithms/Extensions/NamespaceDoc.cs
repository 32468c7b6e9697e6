/*
 * An empty internal class with no members, declared in this namespace.
 */
namespace BriviNex.BaseLib.Algorithms.Extensions
{
    internal class NamespaceDoc
    {
    }
}
