using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// The <see cref="EasyAEClient"/> object is the main object that allows simple access to
    /// OPC Alarms and Events servers.
    /// </summary>
    [ComVisible(true)]
    [ContractClass(typeof(DEasyAEClientEventsContract))]
    [Guid("AAEE83E0-A730-47AE-95D1-B3748432A8AD")]
    [InterfaceKind(ComInterfaceKind.IDispatch)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Description("The EasyAEClient object is the main object that allows simple access to OPC Alarms and Events servers.")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyAEClient")]
    [SuppressMessage("BriviNex.Interoperability", "CX1404:ComVisibleInterfaceNaming")]
    [VBScriptCompatible(false)]
    public interface DEasyAEClientEvents
    {
        /// <summary>
        /// Raised for every OPC event subscribed to by the <see cref="EasyAEClient">SubscribeEvents</see> method.
        /// This method can be called whether this is a refresh or standard event notification.
        /// </summary>
        /// <param name="sender">The object that raised the event. Never <see langword="null"/>.</param>
        /// <param name="eventArgs">Additional information about the event.</param>
        [DispId(2001)]
        [Description("Raised for every OPC event subscribed to by the SubscribeEvents method. This method can be called whether this is a refresh or standard event notification.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SubscribeEvents")]
        void Notification([NotNull] object sender, [NotNull] EasyAENotificationEventArgs eventArgs);
    }
}
