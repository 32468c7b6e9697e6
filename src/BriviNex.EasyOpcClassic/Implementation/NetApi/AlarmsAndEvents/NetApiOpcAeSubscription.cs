// An OPC-A&E subscription made on a server (used by NetApiAeSubscriptions).
using System;
using JetBrains.Annotations;
using Opc.Ae;

namespace BriviNex.EasyOpc.Implementation.NetApi.AlarmsAndEvents
{
    /// <summary>
    /// An OPC-A&amp;E subscription made on a server, with the parameters it was requested with and the ones the
    /// server granted, and the queue its notifications come through.
    /// </summary>
    internal class NetApiOpcAeSubscription : INetApiOpcSubscription
    {
        public NetApiOpcAeSubscription(Guid subscriptionId, [NotNull] NetApiOpcAeEventNotificationsQueue notificationQueue,
            [NotNull] NetApiAeSubscriptionGlobalParameters requestedParameters,
            [NotNull] NetApiAeSubscriptionGlobalParameters serverParameters, [NotNull] ISubscription subscription)
        {
            SubscriptionId = subscriptionId;
            NotificationQueue = notificationQueue;
            _requestedParameters = requestedParameters;
            ServerParameters = serverParameters;
            Subscription = subscription;
        }

        /// <summary>
        /// Identifies the subscription (also its client handle and name on the server).
        /// </summary>
        public Guid SubscriptionId { get; }

        [NotNull]
        public NetApiOpcAeEventNotificationsQueue NotificationQueue { get; }

        /// <summary>
        /// The subscription object of the OPC .NET API.
        /// </summary>
        [NotNull]
        public ISubscription Subscription { get; }

        /// <summary>
        /// The parameters the server granted.
        /// </summary>
        [NotNull]
        public NetApiAeSubscriptionGlobalParameters ServerParameters
        {
            get { lock (_lock) return _serverParameters; }
            private set { lock (_lock) _serverParameters = value; }
        }

        /// <summary>
        /// The subscription was created inactive and still has to be activated.
        /// </summary>
        public bool ActivateAfterCreate { get; set; }

        /// <summary>
        /// Whether the subscription still exists on the server connection it was made on.
        /// </summary>
        public bool IsValid => _isValid;

        /// <summary>
        /// Whether events subscriptions with the given parameters can use this subscription.
        /// </summary>
        public bool ContainsRequestedOrServerParameters([NotNull] NetApiAeSubscriptionGlobalParameters parameters)
        {
            lock (_lock)
                return _requestedParameters.Equals(parameters) || _serverParameters.Equals(parameters);
        }

        /// <summary>
        /// Records the parameters after the subscription was modified on the server.
        /// </summary>
        public void SetNewParameters([NotNull] NetApiAeSubscriptionGlobalParameters requestedParameters,
            [NotNull] NetApiAeSubscriptionGlobalParameters serverParameters)
        {
            lock (_lock)
            {
                _requestedParameters = requestedParameters;
                _serverParameters = serverParameters;
            }
        }

        public void InvalidateSubscription()
        {
            _isValid = false;
        }

        public override bool Equals([CanBeNull] object obj)
        {
            return obj is NetApiOpcAeSubscription other && other.SubscriptionId == SubscriptionId;
        }

        public override int GetHashCode()
        {
            return SubscriptionId.GetHashCode();
        }

        public override string ToString()
        {
            return $"Subscription {SubscriptionId} (buffer time {ServerParameters.BufferTime} ms{(IsValid ? "" : ", invalid")})";
        }

        [NotNull]
        private readonly object _lock = new object();

        [NotNull]
        private NetApiAeSubscriptionGlobalParameters _requestedParameters;

        [NotNull]
        private NetApiAeSubscriptionGlobalParameters _serverParameters;

        private volatile bool _isValid = true;
    }
}
