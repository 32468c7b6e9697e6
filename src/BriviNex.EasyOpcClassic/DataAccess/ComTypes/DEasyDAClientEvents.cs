using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.DataAccess.ComTypes
{
    /// <summary>
    /// Describes the event interface for the <see cref="DataAccess.EasyDAClient"/> object.
    /// </summary>
    [ComVisible(true)]
    [Description("The EasyDAClient object is the main object that allows simple access to OPC Data Access servers.")]
    [Guid("39278DFA-06A0-4630-BFF3-91F66901C9DF")]
    [InterfaceKind(ComInterfaceKind.EventInterface)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [VBScriptCompatible(false)]
    public interface DEasyDAClientEvents
    {
        #region Event EasyDAClient.EventingFailure()

        /// <summary>
        /// Raised when a failure in the eventing infrastructure occurs.
        /// </summary>
        [Description("Raised when a failure in the eventing infrastructure occurs.")]
        [DispId(1001)]
        void EventingFailure([NotNull] object sender0, [NotNull] FailureEventArgs eventArgs);

        #endregion

        #region Event EasyDAClient.ItemChanged()

        /// <summary>
        /// Raised for every significant change in an OPC item subscribed to by the SubscribeItem method.
        /// </summary>
        [Description("Raised for every significant change in an OPC item subscribed to by the SubscribeItem method.")]
        [DispId(1002)]
        void ItemChanged([NotNull] object sender0, [NotNull] EasyDAItemChangedEventArgs eventArgs);

        #endregion
    }
}
