/*
 * A monitored item that keeps a typed reference to its smart subscription. Whenever the base class
 * reports a subscription change, the current Subscription is cast to UASmartSubscription and
 * stored in SmartSubscription.
 */
using System.Diagnostics.CodeAnalysis;
using System.Security;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.UA.Toolkit
{
    /// <summary>
    /// An OPC smart monitored item.
    /// </summary>
    [SecuritySafeCritical]
#pragma warning disable 1591
    internal class UASmartMonitoredItem : UAClientMonitoredItem
    {
        private UASmartSubscription _smartSubscription;

        #region ' Construction '

        public UASmartMonitoredItem([NotNull] UAMonitoringEntry monitoringEntry)
            : base(monitoringEntry)
        {
            ContractUtils.RequiresNotNull(monitoringEntry, "monitoringEntry");
        }

        #endregion

        [CanBeNull]
        public UASmartSubscription SmartSubscription
        {
            [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
            get { return _smartSubscription; }
            // The setter is private, so the value changes only in OnSubscriptionChange.
            private set { _smartSubscription = value; }
        }
        
        
        #region ' UAClientMonitoredItem overrides '


        [SecuritySafeCritical]
        protected override void OnSubscriptionChange([CanBeNull] UASubscription oldValue)
        {
            base.OnSubscriptionChange(oldValue);
            // This runs after the base handling. A null Subscription stores null, and a
            // subscription of any other type throws InvalidCastException.
            SmartSubscription = (UASmartSubscription) Subscription;
        }


        #endregion
    }
#pragma warning restore 1591
}
