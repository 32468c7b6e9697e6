/*
 * Declares an empty internal class with no members or behavior.
 */
namespace BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes
{
    internal class NamespaceDoc
    {
    }
}
