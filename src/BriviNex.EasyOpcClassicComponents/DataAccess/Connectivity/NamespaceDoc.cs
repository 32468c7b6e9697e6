/*
 * Declares an empty internal class with no members in the Connectivity namespace.
 */
namespace BriviNex.EasyOpc.DataAccess.Connectivity
{
    internal class NamespaceDoc
    {
    }
}
