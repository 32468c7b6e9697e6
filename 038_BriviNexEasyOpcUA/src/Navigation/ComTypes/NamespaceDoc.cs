/*
 * Empty internal class with no members, in the ComTypes namespace.
 */
namespace BriviNex.EasyOpc.UA.Navigation.ComTypes
{
    internal class NamespaceDoc
    {
    }
}
