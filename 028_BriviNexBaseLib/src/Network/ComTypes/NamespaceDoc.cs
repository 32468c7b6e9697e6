/*
 * Declares an empty internal class in ComTypes; it holds no members.
 */
namespace BriviNex.BaseLib.Network.ComTypes
{
    internal class NamespaceDoc
    {
    }
}
