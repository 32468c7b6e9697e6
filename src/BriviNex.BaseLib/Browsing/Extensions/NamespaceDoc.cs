/*
 * Declares an empty internal class with no members or behavior.
 */
namespace BriviNex.BaseLib.Browsing.Extensions
{
    internal class NamespaceDoc
    {
    }
}
