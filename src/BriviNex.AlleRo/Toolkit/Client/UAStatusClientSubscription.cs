/*
 * Client subscription that watches the server's ServerStatus State variable and forwards
 * failure-type state changes to its enhanced session. Its single monitored item is created and
 * added in the constructor; each data change is converted to a UAServerState, stored, and on an
 * actual change mapped to a session call. It also raises a status-subscription-failure event
 * through the engine event source, at most once per count limit on each session.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Toolkit.Client
{
    internal class UAStatusClientSubscription : UAEnhancedClientSubscription
    {
        // ReSharper disable once UnusedMember.Local
        // ReSharper disable once PublicMethodWithoutTestCoverage
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        public UAStatusClientSubscription(
            [NotNull] UASubscriptionParameters subscriptionParameters, int samplingInterval)
            : base(Check.PassThroughNonNull(subscriptionParameters, nameof(subscriptionParameters)))
        {
            _stateMonitoredItem = new UAClientMonitoredItem(
                new UAMonitoringEntry(UAVariableIds.Server_ServerStatus_State, new UAMonitoringParameters(samplingInterval)));

            AddMonitoredItem(StateMonitoredItem);
        }

        protected internal override void OnDataChangeNotification(
            [NotNull] UAClientMonitoredItem clientMonitoredItem,
            Exception? exception, UAAttributeData? attributeData, List<Exception>? warnings)
        {
            UAEnhancedClientSession? enhancedClientSession = EnhancedClientSession;
            // Without an enhanced session there is nothing to notify, so the value is neither
            // decoded nor stored.
            if (enhancedClientSession is null)
            {
                return;
            }
            // A read error or a failed conversion leaves State unchanged, so the last good state
            // stays until a good notification arrives.
            exception = UAClientEngine.ObtainUAServerState(
                UAAttributeDataResult.Create(exception, attributeData, clientMonitoredItem.State), out UAServerState uaServerState);
            if (exception is not null)
            {
                return;
            }
            State = uaServerState;
        }

        protected override void OnSubscriptionExceptionChange(Exception? oldValue)
        {
            base.OnSubscriptionExceptionChange(oldValue);
            UAClientSession? clientSession = ClientSession;
            if (clientSession is not null && SubscriptionException is not null)
            {
                string endpointUrl = clientSession.EndpointDescriptor.UrlString;
                // The event is sent only while the per-session count returned by Increment is at
                // most 1, so repeated failures on the same session do not each raise it.
                if (clientSession.Counters.Increment("StatusSubscriptionFailure") <= 1)
                {
                    EngineEventSource?.StatusSubscriptionFailure(endpointUrl,
                        SubscriptionException.Message ?? "");
                }
            }
        }

        [NotNull]
        private UAClientMonitoredItem StateMonitoredItem
        {
            [Pure]
            get => _stateMonitoredItem;
        }

        [NotNull]
        private readonly UAClientMonitoredItem _stateMonitoredItem;

        private UAServerState State
        {
            [Pure]
            get => _state;
            set
            {
                // Setting the same state again is a no-op, so a run of notifications with an
                // unchanged state triggers OnServerStateChange only at the transition.
                if (value == _state)
                {
                    return;
                }
                UAServerState oldValue = _state;
                _state = value;
                OnServerStateChange(oldValue);
            }
        }

        private void OnServerStateChange(UAServerState oldValue)
        {
            UAEnhancedClientSession? enhancedClientSession = EnhancedClientSession;
            if (enhancedClientSession is null)
            {
                return;
            }
            // Only Failed, NoConfiguration, Suspended and Shutdown trigger a session call; any
            // other state is stored without notifying the session.
            switch (State)
            {
                case UAServerState.Failed:
                    enhancedClientSession.ServerFailed();
                    break;
                case UAServerState.NoConfiguration:
                    enhancedClientSession.ServerNoConfiguration();
                    break;
                case UAServerState.Suspended:
                    enhancedClientSession.ServerSuspended();
                    break;
                case UAServerState.Shutdown:
                    enhancedClientSession.ServerShutdown();
                    break;
            }
        }

        /// <summary>
        /// Starts at the enum's default value, so a first notification equal to that default raises
        /// no change.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private UAServerState _state;
    }
}
