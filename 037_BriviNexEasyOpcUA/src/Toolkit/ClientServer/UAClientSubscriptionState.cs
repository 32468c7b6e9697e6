using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer
{
    /// <summary>
    /// Represents a state of a lockable client subscription.
    /// </summary>
    [InheritTesters(false)]
    internal class UAClientSubscriptionState : RetriableState
    {
        /// <summary />
        public UAClientSubscriptionState([NotNull] UAClientSubscriptionBase clientSubscription)
        {
            // The constructor does not check for null, although the property is declared NotNull.
            ClientSubscription = clientSubscription;
        }

        /// <summary />
        [NotNull]
        public UAClientSubscriptionBase ClientSubscription { get; }

        /// <summary />
        protected override int DetermineRetrialDelay(Exception exception)
        {
            // The delay is the same for every failure; the exception does not affect it.
            return ClientSubscription.ClientSubscriptionParameters.RetrialDelay;
        }

        /// <summary />
        protected override void Failed(Exception exception)
        {
            // Check whether session is null...
            if (ClientSubscription.Session == null)
            {
                // No locking needed.
                ClientSubscription.DisconnectWait(false);
            }
            else
            {
                // Lock the entire thing.
                lock (ClientSubscription.Session.Serialize)
                {
                    // Switch to force closing, because the underlying session probably needs to close
                    // and reopen.
                    ClientSubscription.DisconnectWait(true);
                }
            }

            // And perform what the base does.
            base.Failed(exception);

            // And log.
            UAEngineBase.TraceSource.SafeTraceEvent(
                System.Diagnostics.TraceEventType.Error,
                0,
                "UAClientSubscription failed at tick {0} and will retry in {1} ms",
                FailureTick, RetrialDelay);
        }


        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    } // UAClientSubscriptionState
} // BriviNex.EasyOpc.UA.Toolkit.ClientServer
