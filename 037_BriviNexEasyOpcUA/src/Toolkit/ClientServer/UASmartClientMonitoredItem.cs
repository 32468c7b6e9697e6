using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer
{
    /// <summary>Represents a smart OPC UA client monitored item.</summary>
    internal class UASmartClientMonitoredItem : UAClientMonitoredItem
    {
        /// <summary>Constructor.</summary>
        public UASmartClientMonitoredItem([NotNull] UAMonitoringEntry monitoringEntry)
            : base(Check.PassThroughNonNull(monitoringEntry, "monitoringEntry"))
        {
        }

        /// <summary>Returns true if this instance did not count in engine when its request was registered.</summary>
        /// <value>Contains the value of the IsWeak property.</value>
        public bool IsWeak => MonitoringEntry.IsWeak;

        /// <summary>Called when subscription changed.</summary>
        protected override void OnSubscriptionChange([CanBeNull] UASubscription oldValue)
        {
            base.OnSubscriptionChange(oldValue);

            // The cast runs again every time the subscription changes, so this property always
            // mirrors Subscription. A null subscription gives null, and a subscription that is not
            // a smart subscription throws.
            SmartClientSubscription = (UASmartClientSubscription)Subscription;
        }

        /// <summary>Provides convenient access to substitute Subscription property.</summary>
        /// <value>Subscription of this instance.</value>
        [CanBeNull]
        public UASmartClientSubscription SmartClientSubscription { get; private set; }
    }
}
