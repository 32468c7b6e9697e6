/*
 * Empty internal class anchoring documentation for the Formatting namespace, with warning 1591
 * suppressed.
 */
using System.Diagnostics.CodeAnalysis;

namespace BriviNex.EasyOpc.DataAccess.OperationModel.Formatting
{
    #region Namespace Documentation
    #pragma warning disable 1591
    internal class NamespaceDoc
    {
    }
    #pragma warning restore 1591
    #endregion
}
