/*
 * Empty type for this namespace, marked as used implicitly.
 */
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.OperationModel
{
    [UsedImplicitly]
    class NamespaceDoc
    {
    }
}
