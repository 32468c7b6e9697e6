using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.OperationModel;

namespace BriviNex.EasyOpc.UA.OperationModel
{
    /// <summary>
    /// <c>EndpointConditionChanged</c> event arguments.
    /// </summary>
    [SuppressMessage("BriviNex.Interoperability", "CX1402:ComVisibleOnPublicTypesOnly")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [ComVisible(false)]
    internal class EndpointConditionChangedEventArgs : OperationEventArgs
    {
    }
}
