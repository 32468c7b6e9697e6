/*
 * Declares an empty internal class in this namespace; it has no members or behavior.
 */
namespace BriviNex.BaseLib.LinqPad
{
    internal class NamespaceDoc
    {
    }
}
