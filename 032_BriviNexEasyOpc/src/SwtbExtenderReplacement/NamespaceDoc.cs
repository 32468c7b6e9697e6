/*
 * Empty internal class in this namespace, with no members or behavior.
 */
namespace BriviNex.EasyOpc.SwtbExtenderReplacement
{
    internal class NamespaceDoc
    {
    }
}
