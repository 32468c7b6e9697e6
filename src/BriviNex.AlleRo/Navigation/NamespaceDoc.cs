/*
 * Declares an empty internal class whose only content is a comment naming this namespace.
 */
namespace BriviNex.EasyOpc.UA.Navigation;

internal class NamespaceDoc
{
        // Namespace = UA.Navigation
}
