/*
 * Declares an empty internal class with no members or behavior in this namespace.
 */
namespace BriviNex.EasyOpc.UA.PubSub.OperationModel.ComTypes
{
    internal class NamespaceDoc
    {
    }
}
