/*
 * Holds the per-item state of a monitored item in a client subscription: its parameters, handle,
 * the subscription's publishing interval, the SDK monitored item it owns, and the client
 * subscription and session it reaches through. The setters for the client subscription, the
 * monitored item exception and the operative flag compare old and new values and call the matching
 * virtual change hooks only on a real change. The exception lives in a state object created in the
 * constructor, which also serves as the lock for exception updates. A null exception makes the
 * item operative and a non-null one makes it inoperative. The session is not stored but read
 * through the internal client subscription, so it becomes null once that reference is released.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Algorithms;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using Opc.Ua;
using Opc.Ua.Client;


namespace BriviNex.EasyOpc.UA.Toolkit
{
	/// <summary>
	/// Client monitored item in a client subscription.
	/// </summary>
	[SecuritySafeCritical]
	internal partial class UAClientMonitoredItemBase : UAMonitoredItem
    {
        #region Fields

        private UAClientMonitoredItemParameters _clientMonitoredItemParameters;

        private object _sdkHandle;

        private double _subscriptionPublishingInterval;

        /// <summary>
        /// Owned SDK item; it is set only through the private SdkMonitoredItem setter, and
        /// HasSdkMonitoredItem and ResetAttributesModified test it for null before use.
        /// </summary>
        private ToolkitMonitoredItem _sdkMonitoredItem;

        private OperationResult[] _selectClauseResultArray;

        private NodeId _sdkNodeId;

        /// <summary>
        /// Backing field for ClientSubscription, filled from the base Subscription by the
        /// OnSubscriptionChange override, which casts it to UAClientSubscription.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UAClientSubscription _clientSubscription;

        /// <summary>
        /// Created once in the constructor and never replaced, so it can safely serve as the lock
        /// object for MonitoredItemException updates.
        /// </summary>
        [NotNull]
        private readonly UAClientMonitoredItemState _monitoredItemState;

        /// <summary>
        /// Starts as false, so the item counts as inoperative until an exception update sets it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _operative;

        #endregion


        #region Methods

        [CanBeNull, SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods"),
	    SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Sdk"),
	    SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "sdk"),
	    SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
	    public Exception CheckSdkMonitoredItemCreateResult([NotNull] MonitoredItemCreateResult sdkMonitoredItemCreateResult,
	        [NotNull] MonitoredItemCreateRequest sdkMonitoredItemCreateRequest)
        {
	        // Validate arguments using CodeContracts
	        ContractUtils.RequiresNotNull(sdkMonitoredItemCreateResult, "sdkMonitoredItemCreateResult");
	        // Callers must pass both the result and the request, and the request must carry its
	        // requested parameters.
	        ContractUtils.RequiresNotNull(sdkMonitoredItemCreateRequest, "sdkMonitoredItemCreateRequest");
	        Contract.Requires(sdkMonitoredItemCreateRequest.RequestedParameters != null);

	        return null;
        }

        [CanBeNull, SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic"),
        SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "sdkResult")]
        // ReSharper disable UnusedParameter.Local
        internal Exception CheckSdkMonitoredItemDeleteResult(StatusCode sdkResult)
        {
	        return null;
        }

        [CanBeNull, SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods"),
	    SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Sdk"),
	    SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "sdk"),
	    SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
	    public Exception CheckSdkMonitoredItemModifyResult([NotNull] MonitoredItemModifyResult sdkMonitoredItemModifyResult,
	        [NotNull] MonitoredItemModifyRequest sdkMonitoredItemModifyRequest)
        {
	        // Validate arguments using CodeContracts
	        ContractUtils.RequiresNotNull(sdkMonitoredItemModifyResult, "sdkMonitoredItemModifyResult");
	        // Same preconditions as the create check: both objects are required and the request
	        // must hold requested parameters.
	        ContractUtils.RequiresNotNull(sdkMonitoredItemModifyRequest, "sdkMonitoredItemModifyRequest");
	        Contract.Requires(sdkMonitoredItemModifyRequest.RequestedParameters != null);

	        return null;
        }

        [CanBeNull]
        private Exception CheckMonitoredItemId(uint monitoredItemId)
        {
        // Validate arguments using CodeContracts
			Contract.Requires(this.InternalClientSubscription != null);
			// Callers must hold a connected item: both the internal client subscription and the
			// session reached through it must be present.
			Contract.Requires(this.InternalClientSession != null);

            return null;
        }

        [CanBeNull, SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        private Exception CheckRevisedQueueSize(uint revisedQueueSize, [NotNull] MonitoringParameters sdkRequestedMonitoringParameters)
        {
	        // Validate arguments using CodeContracts
	        ContractUtils.RequiresNotNull(sdkRequestedMonitoringParameters, "sdkRequestedMonitoringParameters");
			// Valid only while connected, as both the subscription and its session are required
			// before a revised queue size is judged.
			Contract.Requires(this.InternalClientSubscription != null);
			Contract.Requires(this.InternalClientSession != null);

            return null;
        }

        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        private bool IsOffendingMonitoredItemId([NotNull] UAClientMonitoredItemBase clientMonitoredItem,
	        uint disallowedMonitoredItemId)
        {
	        // Validate arguments using CodeContracts
	        ContractUtils.RequiresNotNull(clientMonitoredItem, "clientMonitoredItem");
	        ContractUtils.RequiresNotNull(disallowedMonitoredItemId, "disallowedMonitoredItemId");

            return false;
        }
        #endregion
        [CanBeNull, SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        private Exception CheckRevisedSamplingInterval(double revisedSamplingInterval, [NotNull] MonitoringParameters sdkRequestedMonitoringParameters)
        {
        // Validate arguments using CodeContracts
	        ContractUtils.RequiresNotNull(sdkRequestedMonitoringParameters, "sdkRequestedMonitoringParameters");
        // Same connection precondition as the queue size check, applied before the revised
        // sampling interval is judged.
        Contract.Requires(this.InternalClientSubscription != null);
        Contract.Requires(this.InternalClientSession != null);

            return null;
        }


        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAClientMonitoredItemBase([NotNull] UAMonitoringEntry monitoringEntry)
            : base(monitoringEntry)
        {
	        // Validate arguments using CodeContracts
	        ContractUtils.RequiresNotNull(monitoringEntry, "monitoringEntry");
	        // The state object is built after the base constructor has run and receives this
	        // instance, tying the state to exactly one monitored item.
	        _monitoredItemState = new UAClientMonitoredItemState(this);
        }


        #region Properties

        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public UAClientMonitoredItemParameters ClientMonitoredItemParameters
        {
            [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
            get { return _clientMonitoredItemParameters; }
            set { _clientMonitoredItemParameters = value; }
        }

        [CanBeNull]
        public UAClientSubscription ClientSubscription
        {
            [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
            get { return _clientSubscription; }
            private set
            {
                // The old value is kept so the hook can receive it; assigning the same reference
                // again, including null to null, calls no hook.
                UAClientSubscription oldValue = _clientSubscription;
                _clientSubscription = value;
                if (_clientSubscription != oldValue)
                    OnClientSubscriptionChange(oldValue);
            }
        }

        [CanBeNull, SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly"),
        SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public object SdkHandle
        {
            [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
            get { return _sdkHandle; }
            set { _sdkHandle = value; }
        }

        public double SubscriptionPublishingInterval
        {
            [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
            get { return _subscriptionPublishingInterval; }
            internal set { _subscriptionPublishingInterval = value; }
        }

        public void ForceRetrial()
        {
            // Retrial is delegated to the state object, which owns the retry bookkeeping for this
            // item.
            _monitoredItemState.ForceRetrial();
        }

        protected internal bool HasSdkMonitoredItem
        {
            [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
            get { return this.SdkMonitoredItem != null; }
        }

        [CanBeNull, SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        protected internal ToolkitMonitoredItem SdkMonitoredItem
        {
            [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
            get { return _sdkMonitoredItem; }
            private set { _sdkMonitoredItem = value; }
        }

        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays"), CanBeNull]
        protected internal OperationResult[] SelectClauseResultArray
        {
            [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
            get { return _selectClauseResultArray; }
            set { _selectClauseResultArray = value; }
        }

        [CanBeNull]
        public UAClientSession InternalClientSession
        {
            // The session is derived, not cached: with no internal client subscription, for
            // example after FinalizeInternalDisconnect clears it, the result is null.
            get { return this.InternalClientSubscription?.InternalClientSession; }
        }

        [CanBeNull]
        protected UAClientSubscription InternalClientSubscription { get; private set; }

        [CanBeNull]
        protected internal Exception MonitoredItemException
        {
            [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
            get { return _monitoredItemState.Exception; }
            set
            {
                // Updates are serialized on the state object so the exception swap, the change
                // hook and the operative flag move together. The hooks therefore run while the
                // lock is held.
                lock (_monitoredItemState)
                {
                    Exception oldValue = _monitoredItemState.Exception;
                    _monitoredItemState.Exception = value;
                    // Reference comparison: setting the same exception instance twice calls no
                    // exception hook.
                    if (_monitoredItemState.Exception != oldValue)
                        OnMonitoredItemExceptionChange(oldValue);
                    // The operative flag always follows the exception. For example, changing from
                    // null to an exception calls OnMonitoredItemExceptionChange(null), then turns
                    // Operative from true to false and calls OnOperativeChange(true). Setting null
                    // while already null calls no exception hook, but on a fresh item it still
                    // turns Operative from false to true and calls OnOperativeChange(false).
                    this.Operative = value == null;
                }
            }
        }

        protected internal bool Operative
        {
            [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
            get { return _operative; }
            set
            {
                bool oldValue = _operative;
                // An unchanged value returns early, so OnOperativeChange fires only on a real
                // transition and always receives the opposite of the new value.
                if (value == oldValue)
                    return;
                _operative = value;
                OnOperativeChange(oldValue);
            }
        }

        [CanBeNull, SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        protected internal NodeId SdkNodeId
        {
            [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
            get { return _sdkNodeId; }
            set { _sdkNodeId = value; }
        }

        #endregion


        #region Validation static methods

        // ReSharper disable UnusedParameter.Local

        [JetBrains.Annotations.Pure]
        [System.Diagnostics.Contracts.Pure]
        private static bool IsValidRevisedQueueSize(uint revisedQueueSize)
        {
            // A queue size of zero is rejected; any value from one up to uint.MaxValue passes. For
            // example, 0 gives false and 1 gives true.
            return revisedQueueSize != 0;
        }

        [JetBrains.Annotations.Pure]
        [System.Diagnostics.Contracts.Pure]
        private static bool IsValidRevisedSamplingInterval(double revisedSamplingInterval)
        {
            // NaN fails the first test, and any negative value fails the second. For example, -1.0
            // gives false, while 0.0 gives true and so does double.PositiveInfinity, since zero is
            // not greater than infinity.
            return (!double.IsNaN(revisedSamplingInterval)) && (0.0 <= revisedSamplingInterval);
        }
        #endregion
	}
}
