/*
 * Empty internal class with no members, placed in this namespace.
 */
namespace BriviNex.EasyOpc.UA.OperationModel.ComTypes
{
    internal class NamespaceDoc
    {
    }
}
