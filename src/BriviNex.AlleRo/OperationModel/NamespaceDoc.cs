using BriviNex.BaseLib;
// ReSharper disable UnusedType.Global

namespace BriviNex.EasyOpc.UA.OperationModel
{
    /// <summary>
    /// Empty placeholder type for this namespace.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
