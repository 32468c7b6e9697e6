/*
 * Declares an empty internal class NamespaceDoc with no members.
 */
namespace BriviNex.EasyOpc.Forms.Internal
{
    internal class NamespaceDoc
    {
    }
}
