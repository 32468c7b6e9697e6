/*
 * Empty internal class, wrapped in a suppression of missing XML comment warnings.
 */
#pragma warning disable 1591 // missing XML comment
namespace BriviNex.EasyOpc.UA.Navigation
{
    internal class NamespaceDoc
    {
        public NamespaceDoc() { }
    }
}
#pragma warning restore 1591 // missing XML comment
