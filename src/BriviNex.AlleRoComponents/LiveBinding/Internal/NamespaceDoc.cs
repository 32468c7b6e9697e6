/*
 * Holds documentation for the internal live-binding namespace.
 */
namespace BriviNex.EasyOpc.UA.LiveBinding.Internal
{
    internal class NamespaceDoc
    {
    }
}
