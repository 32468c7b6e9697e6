/*
 * Retry state for a client subscription. On failure it disconnects the subscription, lets the base
 * class record the failure, and then traces the failure tick and retry delay. The wait before each
 * retry comes from the subscription's parameters, not from the exception.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Algorithms;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Toolkit
{
    [InheritTesters(false)]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class UAClientSubscriptionState : RetriableState
    {
            #region // Construction

            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            public UAClientSubscriptionState([NotNull] UAClientSubscriptionBase clientSubscription)
            {
                ContractUtils.RequiresNotNull(clientSubscription, nameof(clientSubscription));
                this.ClientSubscription = clientSubscription;
            }

            #endregion
        
        #region // Public properties

        /// <summary>
        /// Referenced client subscription.
        /// </summary>

        [NotNull]
        public UAClientSubscriptionBase ClientSubscription
        {
            get; private set;
        }

        #endregion


        #region // Protected methods

        /// <summary>
        /// Every exception leads to the same configured RetrialDelay.
        /// </summary>
        protected override int DetermineRetrialDelay(Exception exception)
        {
            return this.ClientSubscription.ClientSubscriptionParameters.RetrialDelay;
        }

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void Failed(Exception exception)
        {
            // Without a session, the disconnect runs unlocked with false. With a session, it runs
            // under that session's Serialize lock with true, so it cannot interleave with other
            // code that holds the same lock.
            if (this.ClientSubscription.Session == null)
            {
                this.ClientSubscription.DisconnectWait(false);
            }
            else
            {
                lock (this.ClientSubscription.Session.Serialize)
                {
                    this.ClientSubscription.DisconnectWait(true);
                }
            }

            base.Failed(exception);

            // The message is written only when UAClientEngineBase.TraceSwitch allows error
            // tracing. Invariant culture makes the numbers format the same on every machine.
            Trace.WriteLineIf(
                UAClientEngineBase.TraceSwitch.TraceError,
                string.Format(CultureInfo.InvariantCulture, "UAClientSubscription failed at tick {0} and will retry in {1} ms",
                    this.FailureTick, this.RetrialDelay));
        }

        #endregion

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            System.Diagnostics.Contracts.Contract.Invariant(
                this.ClientSubscription != null);
        }
    }
}
