/*
 * Subscription keyed by a UASmartSubscriptionKey that hands out smart monitored items on request
 * and removes them on release. Each requested item gets its own parameters object built from the
 * subscription-level ClientMonitoredItemParameters, then a caller-supplied state, and only then is
 * added to the subscription. The session is also exposed as UASmartClientSession, refreshed on
 * each session change.
 */
using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;

namespace BriviNex.EasyOpc.UA.Toolkit.Client
{
    internal class UASmartClientSubscription : UAEnhancedClientSubscription
    {
        // ReSharper disable once UnusedMember.Local
        // ReSharper disable once PublicMethodWithoutTestCoverage
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        public UASmartClientSubscription([NotNull] UASmartSubscriptionKey smartSubscriptionKey) :
            base(Check.PassThroughNonNull(smartSubscriptionKey, nameof(smartSubscriptionKey)).SubscriptionParameters)
        {
            _clientMonitoredItemParameters = UAClientMonitoredItemParameters.Default;
            SmartSubscriptionKey = smartSubscriptionKey;
        }

        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public UAClientMonitoredItemParameters ClientMonitoredItemParameters
        {
            get => _clientMonitoredItemParameters;
            set => _clientMonitoredItemParameters =
                Check.PassThroughNonNull(value, nameof(value));
        }

        [CanBeNull]
        public UASmartClientSession? SmartClientSession { get; private set; }

        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public UASmartSubscriptionKey SmartSubscriptionKey { get; }

        public void ReleaseSmartMonitoredItem([NotNull] UASmartClientMonitoredItem monitoredItem)
        {
            RemoveMonitoredItem(monitoredItem);
        }

        [NotNull]
        public UASmartClientMonitoredItem RequestSmartMonitoredItem([NotNull] UAMonitoringEntry monitoringEntry,
            [NotNull, InstantHandle] Func<UASmartClientMonitoredItem, object?> createStateFunc)
        {
            UASmartClientMonitoredItem result = new UASmartClientMonitoredItem(monitoringEntry);
            // Setup runs before createStateFunc, so the callback sees the item with its parameters
            // already assigned, and AddMonitoredItem runs last, after State is set.
            SetupSmartMonitoredItem(result);
            result.State = createStateFunc(result);
            AddMonitoredItem(result);
            return result;
        }

        protected override void OnSessionChange(UASession? oldValue)
        {
            base.OnSessionChange(oldValue);
            SmartClientSession = (UASmartClientSession?)Session;
        }

        protected virtual void SetupSmartMonitoredItem([NotNull] UASmartClientMonitoredItem smartClientMonitoredItem)
        {
            // Each item gets its own parameters object, built from the current subscription-level
            // value, so assigning a new ClientMonitoredItemParameters later affects only items
            // requested afterwards.
            smartClientMonitoredItem.ClientMonitoredItemParameters = new UAClientMonitoredItemParameters(ClientMonitoredItemParameters);
        }

        [NotNull]
        private UAClientMonitoredItemParameters _clientMonitoredItemParameters;
        /// <summary>
        /// Not read or changed anywhere in this class.
        /// </summary>
        public int UsageCount { get; set; }
    }
}
