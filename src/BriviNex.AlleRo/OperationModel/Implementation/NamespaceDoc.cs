
/*
 * Declares an empty internal class whose only content is a comment naming this namespace.
 */
namespace BriviNex.EasyOpc.UA.OperationModel.Implementation;

internal class NamespaceDoc
{
        // Namespace = UA.OperationModel.Implementation
}
