/*
 * Declares a single internal class with no members in this namespace.
 */
namespace BriviNex.EasyOpc.UA.Utilities
{
    class NamespaceDoc
    {
    }
}
