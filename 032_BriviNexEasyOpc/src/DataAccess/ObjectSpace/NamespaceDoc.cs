/*
 * An empty internal class with no members and no state.
 */
namespace BriviNex.EasyOpc.DataAccess.ObjectSpace
{
    internal class NamespaceDoc
    {
    }
}
