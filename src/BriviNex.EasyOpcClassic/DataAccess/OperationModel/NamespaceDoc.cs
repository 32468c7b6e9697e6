/*
 * Declares an empty internal class with no members in the operation model namespace.
 */
namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
    internal class NamespaceDoc
    {
    }
}
