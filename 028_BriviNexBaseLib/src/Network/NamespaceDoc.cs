/*
 * Holds one empty internal class that declares no members.
 */
namespace BriviNex.BaseLib.Network
{
    class NamespaceDoc
    {
    }
}
