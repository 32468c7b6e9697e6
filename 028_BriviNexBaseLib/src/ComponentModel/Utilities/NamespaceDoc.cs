/*
 * Declares an internal class with no members, which adds no behaviour to this namespace.
 */
namespace BriviNex.BaseLib.ComponentModel.Utilities
{
    internal class NamespaceDoc
    {
    }
}
