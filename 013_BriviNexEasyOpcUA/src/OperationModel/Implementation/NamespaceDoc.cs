/*
 * Empty internal class marked with an internal-only namespace attribute.
 */
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.OperationModel.Implementation
{
    [InternalOnlyNamespace(true, true)]
    internal class NamespaceDoc
    {
    } // class NamespaceDoc
}
