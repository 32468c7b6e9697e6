/*
 * Empty internal class declared in the internal operation model namespace.
 */
namespace BriviNex.EasyOpc.UA.OperationModel.Internal
{
    internal class NamespaceDoc
    {
    } // class NamespaceDoc
}
