using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.AlarmsAndEvents.ComTypes
{
    /// <summary>
    /// Describes the event interface for the <see cref="AlarmsAndEvents.EasyAEClient"/> object.
    /// </summary>
    [ComVisible(true)]
    [Description("The EasyAEClient object is the main object that allows simple access to OPC Alarms and Events servers.")]
    [Guid("AAEE83E0-A730-47AE-95D1-B3748432A8AD")]
    [InterfaceKind(ComInterfaceKind.EventInterface)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [VBScriptCompatible(false)]
    public interface DEasyAEClientEvents
    {
        #region Event EasyAEClient.EventingFailure()

        /// <summary>
        /// Raised when a failure in the eventing infrastructure occurs.
        /// </summary>
        [Description("Raised when a failure in the eventing infrastructure occurs.")]
        [DispId(1001)]
        void EventingFailure([NotNull] object sender0, [NotNull] FailureEventArgs eventArgs);

        #endregion

        #region Event EasyAEClient.Notification()

        /// <summary>
        /// Raised for every OPC event subscribed to by the SubscribeEvents method.
        /// This method can be called whether this is a refresh or standard event notification.
        /// </summary>
        [Description("Raised for every OPC event subscribed to by the SubscribeEvents method. This method can be called whether this is a refresh or standard event notification.")]
        [DispId(1002)]
        void Notification([NotNull] object sender0, [NotNull] EasyAENotificationEventArgs eventArgs);

        #endregion
    }
}
