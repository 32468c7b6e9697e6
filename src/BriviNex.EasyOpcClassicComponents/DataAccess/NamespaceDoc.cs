/*
 * Declares an empty internal class with no members in the DataAccess namespace.
 */
namespace BriviNex.EasyOpc.DataAccess
{
    internal class NamespaceDoc
    {
    }
}
