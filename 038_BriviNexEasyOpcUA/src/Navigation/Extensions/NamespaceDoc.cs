/*
 * Empty internal class with no members, in the Extensions namespace.
 */
namespace BriviNex.EasyOpc.UA.Navigation.Extensions
{
    internal class NamespaceDoc
    {
    }
}
