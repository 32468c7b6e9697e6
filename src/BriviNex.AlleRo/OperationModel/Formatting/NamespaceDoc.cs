/*
 * Declares an empty internal class whose only content is a comment naming this namespace.
 */
namespace BriviNex.EasyOpc.UA.OperationModel.Formatting;

internal class NamespaceDoc
{
        // Namespace = BriviNex.EasyOpc.UA.OperationModel.Formatting
}
