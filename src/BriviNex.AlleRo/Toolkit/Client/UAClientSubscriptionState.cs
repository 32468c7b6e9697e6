/*
 * Retry state of one client subscription: on failure it disconnects the subscription, lets the
 * base RetriableState record the failure and traces when the next retry comes. The retry delay
 * comes from the subscription's parameters and does not depend on the exception.
 */
using System;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Diagnostics.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Algorithms;

namespace BriviNex.EasyOpc.UA.Toolkit.Client
{
    /// <summary>
    /// Manages the state of a UA client subscription.
    /// </summary>
    [InheritTesters(false)]
    internal class UAClientSubscriptionState : RetriableState
    {
        // ReSharper disable once UnusedMember.Local
        // ReSharper disable once PublicMethodWithoutTestCoverage
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="clientSubscription">UA client subscription that this instance is associated with.</param>
        public UAClientSubscriptionState([NotNull] UAClientSubscriptionBase clientSubscription)
        {
            ClientSubscription = clientSubscription;
        }

        [NotNull]
        public UAClientSubscriptionBase ClientSubscription { get; }

        public override int DetermineRetrialDelay(Exception exception)
        {
            return ClientSubscription.ClientSubscriptionParameters.RetrialDelay;
        }

        protected override void OnFailed(Exception exception)
        {
            // Without a session there is no Serialize object to lock, so the disconnect runs
            // unlocked with false; with one, it runs with true under the session's Serialize lock,
            // so it cannot run alongside other code locked on that object.
            if (ClientSubscription.Session is null)
            {
                ClientSubscription.DisconnectWait(false);
            }
            else
            {
                lock (ClientSubscription.Session.Serialize)
                {
                    ClientSubscription.DisconnectWait(true);
                }
            }
            base.OnFailed(exception);
            // The doubled braces in the interpolated string leave literal {0} and {1}
            // placeholders, which SafeTraceEvent fills with FailureTick and RetrialDelay.
            UAEngineBase.TraceSource.SafeTraceEvent(TraceEventType.Error, 0, $"{nameof(UAClientSubscription)} failed with '{exception.GetBaseErrorId()}' at tick {{0}} and will retry in {{1}} ms", FailureTick, RetrialDelay);
        }
    }
}
