/*
 * Declares an empty internal class within the internal connectivity namespace.
 */
namespace BriviNex.EasyOpc.DataAccess.Connectivity.Internal
{
    internal class NamespaceDoc
    {
        
    }
}
