/*
 * A subscription meant to watch the server's status. The constructor validates the requested
 * sampling interval against UAUtilities.IsValidSamplingInterval. When the subscription's exception
 * changes to a non-null value, it counts the failure in the client session's counters and logs it
 * to the engine event source only for the first failure. The private State property calls
 * OnServerStateChange only when the value actually changes, which keeps that method's precondition
 * true.
 */
#region Using Directives

using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Security;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Properties;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.OperationModel.Implementation;
using BriviNex.EasyOpc.UA.Toolkit.Diagnostics;
using Opc.Ua;
using BriviNex.BaseLib.Values;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Threading.Tasks;

using PureAttribute = System.Diagnostics.Contracts.PureAttribute;

#endregion


namespace BriviNex.EasyOpc.UA.Toolkit
{
    /// <summary>
    /// Represents a subscription to the server status.
    /// </summary>
    [SecuritySafeCritical]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class UAStatusSubscription : UAEnhancedSubscription
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <b>UAStatusSubscription</b> class.
        /// </summary>
        /// <param name="subscriptionParameters">The subscription parameters.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAStatusSubscription([NotNull] UASubscriptionParameters subscriptionParameters, int samplingInterval)
            : base(subscriptionParameters)
        {
            ContractUtils.RequiresNotNull(subscriptionParameters, "subscriptionParameters");
            // An interval that fails IsValidSamplingInterval raises ArgumentOutOfRangeException
            // through the contract.
            Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidSamplingInterval(samplingInterval));
        }

        #endregion

        #region Protected Methods

        protected override void OnSubscriptionExceptionChange(Exception oldValue)
        {
            // A client session is required before anything else runs, because the failure handling
            // below reads its endpoint and counters.
            NoContract.RequiresNotNullState(this.ClientSession, Resource1.UAStatusSubscription_OnSubscriptionExceptionChange_ClientSessionNull);
            base.OnSubscriptionExceptionChange(oldValue);
            // Only a newly present exception is counted. A change back to null does nothing beyond
            // the base handling.
            if (this.SubscriptionException != null)
            {
                var endpointUrl = this.ClientSession.EndpointDescriptor.UrlString;
                // Example: the first failure raises the session's counter to 1 and is logged. The
                // second raises it to 2 and is not logged. Nothing here resets the counter, so
                // each client session logs at most once.
                int failureCount = this.ClientSession.Counters.Increment("StatusSubscriptionFailure");
                if (failureCount <= 1)
                    UAEngineEventSource.Log.StatusSubscriptionFailure(endpointUrl, this.SubscriptionException.Message);
            }
        }


        #endregion

        #region StateMonitoredItem Property

        [NotNull]
        private UAClientMonitoredItem StateMonitoredItem
        {
            [Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                return this._stateMonitoredItem;
            }
            set
            {
                this._stateMonitoredItem = value;
            }
        }

        #endregion

        #region State Property

        private UAServerState State
        {
            [Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                return this._state;
            }
            set
            {
                // Returning early on an equal value keeps OnServerStateChange's precondition,
                // State != oldValue, always true.
                if (value == this._state)
                    return;
                UAServerState oldValue = this._state;
                this._state = value;
                this.OnServerStateChange(oldValue);
            }
        }

        #endregion

        #region Object Invariant

        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(this.StateMonitoredItem != null);
        }

        #endregion

        #region Private Methods

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
        private void OnServerStateChange(UAServerState oldValue)
        {
            // Reached only from the State setter after the field has changed, so the new State
            // always differs from oldValue.
            Contract.Requires<InvalidOperationException>(this.State != oldValue);
        }

        #endregion

        #region Fields

        private UAClientMonitoredItem _stateMonitoredItem;

        /// <summary>
        /// Hidden in the debugger so that only the State property shows.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UAServerState _state;

        #endregion
    }
}
