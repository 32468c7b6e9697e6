/*
 * Declares an empty internal class, NamespaceDoc, in the data-access namespace.
 */
namespace BriviNex.EasyOpc.Implementations.NetApi.DataAccess
{
    internal class NamespaceDoc
    {
    }
}
