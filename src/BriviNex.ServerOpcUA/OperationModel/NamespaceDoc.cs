/*
 * Empty placeholder class for the operation model namespace.
 */
namespace BriviNex.EasyOpc.UA.OperationModel
{
    internal class NamespaceDoc
    {
    }
}
