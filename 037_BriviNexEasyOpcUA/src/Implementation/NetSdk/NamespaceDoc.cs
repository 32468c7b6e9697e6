/*
 * Declares an empty internal class with no members or behavior.
 */
namespace BriviNex.EasyOpc.UA.Implementation.NetSdk
{
    internal class NamespaceDoc
    {
    }
}
