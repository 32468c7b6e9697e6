/*
 * Empty internal placeholder class in this namespace; holds no members or state.
 */
namespace BriviNex.EasyOpc.DataAccess.Connectivity
{
    internal class NamespaceDoc
    {
    }
}
