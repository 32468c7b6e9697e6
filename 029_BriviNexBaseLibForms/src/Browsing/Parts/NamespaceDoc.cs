/*
 * An empty class in this namespace, declaring no members.
 */
namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    internal class NamespaceDoc
    {
    }
}
