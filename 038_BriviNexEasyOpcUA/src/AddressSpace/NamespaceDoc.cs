/*
 * Declares an empty internal class in this namespace; it has no members.
 */
namespace BriviNex.EasyOpc.UA.AddressSpace
{
    internal class NamespaceDoc
    {
    }
}
