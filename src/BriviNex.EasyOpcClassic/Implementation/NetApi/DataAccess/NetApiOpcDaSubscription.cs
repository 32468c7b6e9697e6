using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Opc.Da;

namespace BriviNex.EasyOpc.Implementation.NetApi.DataAccess
{
    /// <summary>
    /// An OPC-DA subscription (group) made on a server, with the parameters it was requested with and the ones the
    /// server granted.
    /// </summary>
    /// <remarks>
    /// Items whose group parameters equal any of the requested parameters, or the granted ones, share the
    /// subscription.
    /// </remarks>
    internal class NetApiOpcDaSubscription : INetApiOpcSubscription
    {
        public NetApiOpcDaSubscription([NotNull] NetApiDaSubscriptionGlobalParameters2 requestedParameters,
            [NotNull] NetApiDaSubscriptionGlobalParameters2 serverParameters, [NotNull] ISubscription subscription)
        {
            _requestedParameters.Add(requestedParameters);
            ServerParameters = serverParameters;
            Subscription = subscription;
        }

        /// <summary>
        /// The subscription object of the OPC .NET API.
        /// </summary>
        [NotNull]
        public ISubscription Subscription { get; }

        /// <summary>
        /// The parameters the server granted.
        /// </summary>
        [NotNull]
        public NetApiDaSubscriptionGlobalParameters2 ServerParameters { get; private set; }

        /// <summary>
        /// Whether the subscription still exists on the server connection it was made on.
        /// </summary>
        public bool IsValid => _isValid;

        /// <summary>
        /// Identifies the subscription.
        /// </summary>
        public Guid SubscriptionId { get; } = Guid.NewGuid();

        /// <summary>
        /// Whether items with the given parameters can use this subscription.
        /// </summary>
        public bool ContainsRequestedParameters([NotNull] NetApiDaSubscriptionGlobalParameters2 parameters)
        {
            lock (_requestedParameters)
                return ServerParameters.Equals(parameters) || _requestedParameters.Contains(parameters);
        }

        /// <summary>
        /// Adds parameters that the subscription serves as well (the server granted the same parameters for them).
        /// </summary>
        public void AddRequestedParameters([NotNull] NetApiDaSubscriptionGlobalParameters2 parameters)
        {
            lock (_requestedParameters)
                if (!_requestedParameters.Contains(parameters))
                    _requestedParameters.Add(parameters);
        }

        /// <summary>
        /// Records the parameters after the subscription state was modified on the server.
        /// </summary>
        public void SetNewParameters([NotNull] NetApiDaSubscriptionGlobalParameters2 requestedParameters,
            [NotNull] NetApiDaSubscriptionGlobalParameters2 serverParameters)
        {
            lock (_requestedParameters)
            {
                _requestedParameters.Clear();
                _requestedParameters.Add(requestedParameters);
                ServerParameters = serverParameters;
            }
        }

        public void InvalidateSubscription()
        {
            _isValid = false;
        }

        public override bool Equals([CanBeNull] object obj)
        {
            return obj is NetApiOpcDaSubscription other && other.SubscriptionId == SubscriptionId;
        }

        public override int GetHashCode()
        {
            return SubscriptionId.GetHashCode();
        }

        public override string ToString()
        {
            lock (_requestedParameters)
                return $"Subscription {SubscriptionId} (update rate {ServerParameters.UpdateRate} ms, " +
                    $"{_requestedParameters.Count} requested parameter set(s){(IsValid ? "" : ", invalid")})";
        }

        [NotNull, ItemNotNull]
        private readonly List<NetApiDaSubscriptionGlobalParameters2> _requestedParameters = new List<NetApiDaSubscriptionGlobalParameters2>();

        private volatile bool _isValid = true;
    }
}
