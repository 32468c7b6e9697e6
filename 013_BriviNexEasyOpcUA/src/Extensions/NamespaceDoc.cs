/*
 * Declares an internal class with no members in the Extensions namespace.
 */
namespace BriviNex.EasyOpc.UA.Extensions
{
    internal class NamespaceDoc
    {
    }
}
