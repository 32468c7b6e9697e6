using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;

namespace BriviNex.EasyOpc.UA.Toolkit.Client
{
    /// <summary>
    /// Represents a client monitored item that can belong to a <see cref="UASmartClientSubscription"/>.
    /// </summary>
    internal class UASmartClientMonitoredItem : UAClientMonitoredItem
    {
        public UASmartClientMonitoredItem(
            [NotNull] UAMonitoringEntry monitoringEntry)
            : base(Check.PassThroughNonNull(monitoringEntry))
        {
        }

        public bool IsWeak
        {
            // Read from the monitoring entry each time, so it follows later replacements of
            // MonitoringEntry.
            get { return MonitoringEntry.IsWeak; }
        }

        /// <summary>
        /// Gets the <see cref="UASmartClientSubscription"/> that owns this instance, or <c>null</c> if was not added to
        /// any client subscription.
        /// </summary>
        [CanBeNull]
        public UASmartClientSubscription SmartClientSubscription { get; private set; }

        protected override void OnSubscriptionChange([CanBeNull] UASubscription oldValue)
        {
            base.OnSubscriptionChange(oldValue);
            // Runs after the base override, so ClientSubscription is already updated; the cast
            // throws if the subscription is not a UASmartClientSubscription.
            SmartClientSubscription = (UASmartClientSubscription)Subscription;
        }
    }
}
