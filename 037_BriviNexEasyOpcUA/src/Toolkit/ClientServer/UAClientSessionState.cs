using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Toolkit.Diagnostics;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer
{
    /// <summary>
    /// Represents a state of a lockable client session.
    /// </summary>
    [InheritTesters(false)]
    internal class UAClientSessionState : LockingRetriableState
    {
        /// <summary />
        public UAClientSessionState(
            [NotNull] UAClientSessionBase clientSession)
            : base(Check.PassThroughNonNull(clientSession).Serialize)
        {
            // Serialization uses the session's own Serialize object, so state changes share the
            // lock taken by subscriptions and monitored items.
            ClientSession = clientSession;
        }

        /// <summary />
        [NotNull]
        public UAClientSessionBase ClientSession { get; }

        /// <summary />
        protected override int DetermineRetrialDelay(Exception exception)
        {
            // The delay is the same for every failure; the exception does not affect it.
            return ClientSession.ClientSessionParameters.RetrialDelay;
        }

        /// <summary />
        protected override void Failed(Exception exception)
        {
            // When the session was opened by the connector...
            if (ClientSession.ConnectedByTheConnector)
            {
                // Close it - and make it calculate reconnection delays anew.
                ClientSession.DisconnectWait(-1);
            }

            // And perform what the base does.
            base.Failed(exception);

            // Logging comes after base.Failed, so FailureTick and RetrialDelay hold the values
            // just computed for this failure.
            UAEngineEventSource.Log.SessionReconnectionPlan(
                ClientSession.EndpointDescriptor.UrlString,
                FailureTick,
                RetrialDelay
            );
        }


        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    } // UAClientSessionState
} // BriviNex.EasyOpc.UA.Toolkit.ClientServer
