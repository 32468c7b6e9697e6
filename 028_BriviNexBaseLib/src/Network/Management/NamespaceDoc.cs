/*
 * Declares an empty internal class in Management; it holds no members.
 */
namespace BriviNex.BaseLib.Network.Management
{
    internal class NamespaceDoc
    {
    }
}
