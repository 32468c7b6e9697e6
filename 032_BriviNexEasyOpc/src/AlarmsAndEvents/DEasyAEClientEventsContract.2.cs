using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// The <see cref="EasyAEClient"/> object is the main object that allows simple access to
    /// OPC Alarms and Events servers.
    /// </summary>
    [ContractClassFor(typeof(DEasyAEClientEvents))]
    internal abstract class DEasyAEClientEventsContract : DEasyAEClientEvents
    {
        #region Contract-only members
        /// <summary>
        /// Raised for every OPC event subscribed to by the <see cref="EasyAEClient">SubscribeEvents</see> method.
        /// This method can be called whether this is a refresh or standard event notification.
        /// </summary>
        /// <param name="sender">The object that raised the event. Never <see langword="null"/>.</param>
        /// <param name="eventArgs">Additional information about the event.</param>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SubscribeEvents")]
        public abstract void Notification([NotNull] object sender, [NotNull] EasyAENotificationEventArgs eventArgs);
        #endregion
    }
}
