/*
 * Keeps the client-side state of an OPC UA subscription on top of UASubscription: its owning
 * client session, an exception that marks it unusable, a warning list, and two keep-alive flags
 * for halted and stopped publishing. The ClientSession, SubscriptionException, PublishingHalted
 * and PublishingStopped setters compare the old and new value and call their On...Change hook only
 * on a real change, so each hook runs once per transition. A halt timer callback sets
 * PublishingHalted. The halted hook reads the UAPublishingStoppedRecord snapshot to bump a session
 * counter, log an event, notify the session and, when halting, store an exception. Monitored-item
 * access goes through Locker, and several SDK-facing helpers require a Session for which
 * IsSerialized holds.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Security;
using System.Threading;

using JetBrains.Annotations;
using Opc.Ua;
using Opc.Ua.Client;

using BriviNex.BaseLib.Collections.ThreadSafe;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Threading.Extensions;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.Shims;
using BriviNex.EasyOpc.UA.Toolkit.Diagnostics;

#endregion Using Directives

namespace BriviNex.EasyOpc.UA.Toolkit
{
	/// <summary>
	/// UA client subscription base.
	/// </summary>
	[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	[System.Security.SecuritySafeCritical]
	[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
	internal partial class UAClientSubscriptionBase : UASubscription, IDisposable
		{
		#region Construction and Destruction

		/// <summary>
		/// Initializes a new instance of the UAClientSubscriptionBase class.
		/// </summary>
		/// <param name="subscriptionParameters">
		/// Subscription parameters.
		/// </param>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public UAClientSubscriptionBase([NotNull] UASubscriptionParameters subscriptionParameters)
			: base(subscriptionParameters)
		{
			// The base constructor has already run with these parameters by the time this check
			// executes, so a null argument is reported only after base construction.
			if (subscriptionParameters == null) throw new ArgumentNullException("subscriptionParameters");
		}

		/// <summary>
		/// Runs only if Dispose() was never called, because Dispose() suppresses finalization;
		/// passing false makes Dispose(bool) leave the halt timer alone, since that object may
		/// already have been finalized.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
		~UAClientSubscriptionBase()
		{
			Dispose(false);
		}

		#endregion Construction and Destruction

		/// <summary>
		/// Readonly and created inline, so the invariant that it is non-null holds from
		/// construction onward.
		/// </summary>
		[NotNull]
		private readonly InterlockedExecutionRegion _sdkPublishStatusChangedRegion = new InterlockedExecutionRegion();

		/// <summary>
		/// Written only through PublishingHalted, so OnPublishingHaltedChange sees every transition
		/// of this flag.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _publishingHalted;

		/// <summary>
		/// The callback sets PublishingHalted; DisconnectKeepAlive disables the timer and
		/// DisposeKeepAlive disposes it. ObjectInvariant requires it to be non-null, and
		/// InitializeKeepAlive ensures that.
		/// </summary>
		[NotNull]
		private Timer _publishingHaltTimer;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _publishingStopped;

		/// <summary>
		/// A struct, so before any assignment every field is zero or null; a null
		/// EndpointDescriptor is reported as an empty URL by OnPublishingHaltedChange.
		/// </summary>
		private UAPublishingStoppedRecord _publishingStoppedRecord;

		/// <summary>
		/// EnqueueSdkPublishStatusChanged and ConsumeSdkPublishStatusChangedQueue both demand a
		/// non-null value and fail a state check otherwise.
		/// </summary>
		[CanBeNull]
		private ThreadSafeQueue<UAPublishStatusChangedEntry> _sdkPublishStatusChangedQueue;

		/// <summary>
		/// Reached through Locker by LockMonitoredItems and UnlockMonitoredItems; ObjectInvariant
		/// requires it to be non-null.
		/// </summary>
		private UAClientSubscriptionLocker _locker;

		private Session _sdkSession;

		/// <summary>
		/// Changed only through the ClientSession setter, which OnSessionChange feeds.
		/// </summary>
		[CanBeNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private UAClientSession _clientSession;

		private bool _disposed;

		[CanBeNull]
		private SubscriptionShim _sdkSubscription;

		#region Public Properties

		/// <summary>
		/// Gets the client session that owns this subscription.
		/// </summary>
		/// <value>
		/// The client session.
		/// </value>
		[CanBeNull]
		public UAClientSession ClientSession
		{
			[System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
			get {  return _clientSession;  }
			// The comparison is by reference: assigning the same instance again does nothing,
			// while any other instance, even an equal one, calls OnClientSessionChange with the
			// previous value.
			private set
			{
				UAClientSession oldValue = _clientSession;
				_clientSession = value;
				if (!ReferenceEquals(_clientSession, oldValue))
					OnClientSessionChange(oldValue);
			}
		}

		/// <summary>
		/// The setter does no null check, yet ObjectInvariant and the InvalidValue attribute treat
		/// null as invalid, and OnPublishingHaltedChange reads PublishingHaltedProbationaryPeriod
		/// from this object, so it must be set before publishing can halt.
		/// </summary>
		[NotNull]
		[InvalidValue(null, typeof (ArgumentNullException))]
		public UAClientSubscriptionParameters ClientSubscriptionParameters
		{
			[System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
			get {  return _clientSubscriptionParameters;  }
			set {  _clientSubscriptionParameters = value;  }
		}

		/// <summary>
		/// Holds the subscription exception and also serves as the lock object for the
		/// SubscriptionException setter.
		/// </summary>
		[NotNull]
		private readonly UAClientSubscriptionState _subscriptionState;

		/// <summary>
		/// Gets the exception of the subscription.
		/// </summary>
		/// <value>
		/// The subscription exception.
		/// </value>
		/// <remarks>
		/// If the property contains a non-null value of an exception object, it is an
		/// indication that the subscription cannot be used for communication with the server,
		/// and hence cannot signal notifications either.
		/// </remarks>
		[CanBeNull]
		public Exception SubscriptionException
		{
			[System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
			get
			{
				return _subscriptionState.Exception;
			}
			// The lock makes read, compare, write and hook call one step with respect to other
			// writers; the getter does not lock. OnSubscriptionExceptionChange runs while the lock
			// is held.
			private set
			{
				// Synchronizing accesses to this property.
				lock (_subscriptionState)
				{
					Exception oldValue = _subscriptionState.Exception;
					_subscriptionState.Exception = value;
					if (!ReferenceEquals(_subscriptionState.Exception, oldValue))
						OnSubscriptionExceptionChange(oldValue);
				}
			}
		}

		/// <summary>
		/// Gets the list of subscription warnings.
		/// </summary>
		/// <value>
		/// The subscription warning list.
		/// </value>
		[NotNull]
		[InvalidValue(null, typeof (ArgumentNullException)),
		 SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
		public List<Exception> SubscriptionWarnings
		{
			[System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
			get {  return _subscriptionWarnings;  }

			// Private setter; ObjectInvariant requires the list to stay non-null.
			private set {  _subscriptionWarnings = value;  }
		}

		#endregion Public Properties

		#region Public Methods

		/// <summary>
		/// Connects the UA subscription to the OPC server.
		/// </summary>
		public void Connect()
		{
			// Requires an attached Session; under contract checking a missing session raises
			// InvalidOperationException instead of proceeding.
			Contract.Requires<InvalidOperationException>(Session != null);
		}

		/// <summary>
		/// Disconnects the subscription from the OPC server.
		/// </summary>
		public void ExternalDisconnect()
		{
			// Same precondition as Connect: a Session must be attached.
			Contract.Requires<InvalidOperationException>(Session != null);
		}

		/// <summary>
		/// Disposes the object.
		/// </summary>
		public void Dispose()
		{
			// Disposes managed state through Dispose(true), then suppresses finalization so the
			// finalizer will not repeat the work.
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private UAClientSubscriptionParameters _clientSubscriptionParameters;
		private List<Exception> _subscriptionWarnings;

		/// <summary>
		/// Finds the first monitored item that satisfies given criteria.
		/// </summary>
		/// <param name="predicate">
		/// Delegate specifying the criteria.
		/// </param>
		/// <returns>
		/// Found monitored item. Returns null if such item does not exist.
		/// </returns>
		[CanBeNull]
		[SuppressMessage("Microsoft.Design", "CA1061:DoNotHideBaseClassMethods")]
		public UAClientMonitoredItem FindMonitoredItem([NotNull] Func<UAClientMonitoredItem, bool> predicate)
		{
			// A null predicate is rejected up front with ArgumentNullException.
			if (predicate == null) throw new ArgumentNullException("predicate");

			return null;
		}

		/// <summary>
		/// Forces re-connection for all currently disconnected monitored items.
		/// </summary>
		public void ForceRetrial()
		{
			// Requires an attached Session, like Connect.
			Contract.Requires<InvalidOperationException>(Session != null);
		}

		/// <summary>
		/// Locks the monitored items.
		/// </summary>
		public void LockMonitoredItems()
		{
			// Delegates to Locker; UnlockMonitoredItems releases through the same object.
			Locker.Lock();
		}

		/// <summary>
		/// Unlocks the monitored items.
		/// </summary>
		public void UnlockMonitoredItems()
		{
			Locker.Unlock();
		}

		#endregion Public Methods

		#region Protected and Private Methods

		/// <summary>
		/// Assigning the current value is a no-op; only a flip calls OnPublishingHaltedChange, e.g.
		/// false to true passes oldValue false, and a second true is ignored.
		/// </summary>
		protected internal bool PublishingHalted
		{
			get {  return _publishingHalted;  }
			private set
			{
				bool oldValue = _publishingHalted;
				_publishingHalted = value;
				if (_publishingHalted != oldValue)
					OnPublishingHaltedChange(oldValue);
			}
		}

		/// <summary>
		/// Same change detection as PublishingHalted; only a flip calls OnPublishingStoppedChange
		/// with the previous value.
		/// </summary>
		protected internal bool PublishingStopped
		{
			get {  return _publishingStopped;  }
			private set
			{
				bool oldValue = _publishingStopped;
				_publishingStopped = value;
				if (_publishingStopped != oldValue)
					OnPublishingStoppedChange(oldValue);
			}
		}

		/// <summary>
		/// Runs on both transitions, halting and resuming, and uses UAPublishingStoppedRecord
		/// fields for logging, so that snapshot should be filled before the flag changes.
		/// </summary>
		protected virtual void OnPublishingHaltedChange(bool oldValue)
		{
			// Elapsed milliseconds since the last notification, e.g. a LastNotificationTime 4500
			// ms before UtcNow gives 4500; LastNotificationTime must be UTC for this difference to
			// be meaningful.
			double timeSinceLastNotification =
				(DateTime.UtcNow - _publishingStoppedRecord.LastNotificationTime).TotalMilliseconds;

			UAClientSession internalClientSession = InternalClientSession;
			// Without an internal session nothing is counted, logged or reported to a session;
			// only a trace warning is written, and the exception below is still set when halting.
			if (internalClientSession == null)
			{
				Trace.WriteLineIf(UAClientEngineBase.TraceSwitch.TraceWarning,
					"Warning: InternalClientSession is null in UAClientSubscriptionBase.OnPublishingHaltedChange, nowhere to report to.");
			}
			else
			{
				int connectSequenceNumber = _publishingStoppedRecord.ConnectSequenceNumber;
				string endpointUrlString = _publishingStoppedRecord.EndpointDescriptor?.UrlString ?? "";
				// The counter rises on every call, in either direction, and the event is logged
				// only while Increment returns 1 or less, which keeps repeated halts from flooding
				// the event source.
				int haltedCount = internalClientSession.Counters.Increment("PublishingHalted");
				if (haltedCount <= 1)
					UAEngineEventSource.Log.PublishingHalted(connectSequenceNumber, endpointUrlString,
						_publishingStoppedRecord.SubscriptionId, timeSinceLastNotification,
						_publishingStoppedRecord.CurrentKeepAliveCount,
						_publishingStoppedRecord.CurrentPublishingInterval,
						ClientSubscriptionParameters.PublishingHaltedProbationaryPeriod);
				// The session is told of every transition and receives the previous flag value.
				internalClientSession.SubscriptionPublishingHaltedChanged(this, oldValue);
			}

			// Only a transition to halted sets an exception; resuming leaves any existing
			// SubscriptionException in place.
			if (PublishingHalted)
			{
				// Builds the exception from the numeric identifier and the same record values that
				// go to the event log, with an empty string when there is no endpoint descriptor.
				Exception publishingHaltedException = UAClientEngineException.Create(3211, (Exception) null,
					new object[]
					{
						_publishingStoppedRecord.EndpointDescriptor?.UrlString ?? "",
						_publishingStoppedRecord.SubscriptionId,
						timeSinceLastNotification,
						_publishingStoppedRecord.CurrentKeepAliveCount,
						_publishingStoppedRecord.CurrentPublishingInterval,
						ClientSubscriptionParameters.PublishingHaltedProbationaryPeriod
					});
				// Goes through the SubscriptionException setter, so it is locked on
				// _subscriptionState and fires OnSubscriptionExceptionChange only if the reference
				// changes.
				SubscriptionException = publishingHaltedException;
			}
		}

		[SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "sdkSubscription")]
		[SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters",
			MessageId = "BriviNex.BaseLib.Diagnostics.Contracts.NoContract.RequiresNotNullState(System.Object,System.String)")]
		[SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "OnPublishingStoppedChange")]
		protected virtual void OnPublishingStoppedChange(bool oldValue)
		{
			// Any flip of PublishingStopped, including the reset in ConnectKeepAlive, fails this
			// state check when ClientSession is null.
			ContractUtils.RequiresNotNullState(ClientSession,
				@"ClientSession must not be null in OnPublishingStoppedChange.");
		}

		/// <summary>
		/// Method that performs the work after auto-condition-refresh is automatically determined to be necessary.
		/// </summary>
		/// <param name="candidateMonitoredItemList">
		/// Monitored items to check.
		/// </param>
		protected void PerformConditionRefresh([NotNull] IEnumerable<UAClientMonitoredItem> candidateMonitoredItemList)
		{
			// A null list is rejected; an empty list passes the check.
			if (candidateMonitoredItemList == null) throw new ArgumentNullException("candidateMonitoredItemList");
		}

		/// <summary>
		/// Reconnection procedure. To be called repeatedly, e.g. by a Reconnector;
		/// </summary>
		/// <param name="millisecondsTimeout">
		/// Timeout that the method should not exceed.
		/// </param>
		internal void Reconnector(int millisecondsTimeout)
		{
			// Requires an attached Session on every call; millisecondsTimeout bounds how long a
			// single call may take.
			Contract.Requires<InvalidOperationException>(Session != null);
		}

		/// <summary>
		/// When overridden by a derived class, this method indicates a change in <see cref="UASubscription.Session"/>.
		/// </summary>
		/// <param name="oldValue">
		/// The previous value of the property.
		/// </param>
		[SecuritySafeCritical]
		protected override void OnSessionChange([CanBeNull] UASession oldValue)
		{
			// The base handler runs first. The direct cast throws InvalidCastException if Session
			// is a UASession that is not a UAClientSession, while a null Session yields a null
			// ClientSession.
			base.OnSessionChange(oldValue);
			ClientSession = (UAClientSession) Session;
		}

		/// <summary>
		/// Distinct from ClientSession and set privately; the Check methods require it, and when it
		/// is null OnPublishingHaltedChange only traces.
		/// </summary>
		[CanBeNull]
		protected internal UAClientSession InternalClientSession { get; private set; }

		[NotNull]
		protected UAClientSubscriptionLocker Locker
		{
			[System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
			get { return _locker; }
			private set { _locker = value; }
		}

		/// <summary>
		/// Empty default hooks for derived classes; the base class needs no action on these events.
		/// </summary>
		protected virtual void OnClientSessionChange([CanBeNull] UAClientSession oldValue) { }

		protected virtual void OnConnected() { }

		protected virtual void OnDisconnected() { }

		/// <summary>
		/// Creates a new client subscription state.
		/// </summary>
		/// <returns>
		/// Newly created client subscription state.
		/// </returns>
		[NotNull]
		protected virtual UAClientSubscriptionState CreateClientSubscriptionState()
		{
			// Postcondition for overrides: the returned state must be non-null, matching the
			// invariant on _subscriptionState.
			Contract.Ensures(Contract.Result<UAClientSubscriptionState>() != null);
			return null;
		}

		/// <summary>
		/// The _disposed flag turns every call after the first into a no-op; the halt timer is
		/// disposed only when disposing is true, i.e. from Dispose() rather than the finalizer.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!_disposed)
			{
				if (disposing)
				{
					DisposeKeepAlive();
				}

				_disposed = true;
			}
		}

		/// <summary>
		/// Creates a new SDK subscription.
		/// </summary>
		/// <param name="sdkSubscriptionTemplate">
		/// A template SDK subscription.
		/// </param>
		/// <returns>
		/// The new SDK subscription.
		/// </returns>
		[NotNull]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		[SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
		protected virtual ToolkitSubscription NewSdkSubscription([NotNull] Subscription sdkSubscriptionTemplate)
		{
			if (sdkSubscriptionTemplate == null) throw new ArgumentNullException("sdkSubscriptionTemplate");
			// The postcondition requires overrides to return a non-null subscription.
			Contract.Ensures(Contract.Result<Subscription>() != null);

			return null;
		}

		[SecuritySafeCritical]
		[SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
		protected override void AfterMonitoredItemAdded([NotNull] UAMonitoredItem monitoredItem)
		{
			// The base handler runs before the session check, so the item is added even when no
			// Session exists; in that case the publishing interval is not copied.
			if (monitoredItem == null) throw new ArgumentNullException("monitoredItem");
			base.AfterMonitoredItemAdded(monitoredItem);
			if (Session == null)
				return;
			var clientMonitoredItem = (UAClientMonitoredItem) monitoredItem;
			// The SDK subscription is read under the session's Serialize lock; if
			// GetSdkSubscription returns null the item keeps its previous
			// SubscriptionPublishingInterval.
			lock (Session.Serialize)
			{
				SubscriptionShim sdkSubscription = GetSdkSubscription();
				// ReSharper disable once CompareNonConstrainedGenericWithNull
				if (sdkSubscription != null)
					clientMonitoredItem.SubscriptionPublishingInterval = sdkSubscription.CurrentPublishingInterval;
			}
		}

		[CanBeNull]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
		protected Session SdkSession
		{
			[System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
			get { return _sdkSession; }
			private set { _sdkSession = value; }
		}

		/// <summary>
		/// Resets both flags; a flag that was true fires its hook with oldValue true, so a halted
		/// subscription counts, logs and notifies the session but creates no new exception.
		/// </summary>
		private void ConnectKeepAlive()
		{
			PublishingHalted = false;
			PublishingStopped = false;
		}

		private void ConsumeSdkPublishStatusChangedQueue()
		{
			ContractUtils.RequiresNotNullState(_sdkPublishStatusChangedQueue,
				@"_sdkPublishStatusChangedQueue must not be null in ConsumeSdkPublishStatusChangedQueue.");
		}

		/// <summary>
		/// Stops the halt timer from firing while keeping the object for later reuse, unlike
		/// DisposeKeepAlive.
		/// </summary>
		private void DisconnectKeepAlive()
		{
			_publishingHaltTimer.Disable();
		}

		/// <summary>
		/// Called only from Dispose(true), after which the timer cannot be reused.
		/// </summary>
		private void DisposeKeepAlive()
		{
			_publishingHaltTimer.Dispose();
		}

		private void InitializeKeepAlive()
		{
			// Postcondition: the halt timer exists after initialization, as ObjectInvariant
			// requires.
			Contract.Ensures(_publishingHaltTimer != null);
		}

		[SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
		private void OnSdkSubscriptionPublishStatusChanged([NotNull] object sender, [CanBeNull] EventArgs eventArgs)
		{
			if (sender == null) throw new ArgumentNullException("sender");
		}

		/// <summary>
		/// A System.Threading.Timer callback runs on a thread-pool thread; if the subscription is
		/// already halted the setter sees no change and nothing happens.
		/// </summary>
		private void PublishingHaltTimerCallback([CanBeNull] object state)
		{
			PublishingHalted = true;
		}

		[SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
		private void Subscription_PublishStatusChanged([NotNull] object sender, [CanBeNull] EventArgs eventArgs)
		{
			if (sender == null) throw new ArgumentNullException("sender");
		}

		/// <summary>
		/// The Check methods return an Exception describing a problem, or null when there is none,
		/// and each requires InternalClientSession to be set.
		/// </summary>
		[CanBeNull]
		private Exception CheckRevisedLifetimeCount(uint subscriptionId, uint revisedLifetimeCount,
			uint requestedLifetimeCount, uint revisedMaxKeepAliveCount)
		{
			ContractUtils.RequiresNotNullState(InternalClientSession,
				Resource1.UAClientSubscriptionBase_CheckRevisedLifetimeCount_InternalClientSessionNotSet);
			return null;
		}

		[CanBeNull]
		private Exception CheckRevisedMaxKeepAliveCount(uint subscriptionId, uint revisedMaxKeepAliveCount,
			uint requestedMaxKeepAliveCount)
		{
			ContractUtils.RequiresNotNullState(InternalClientSession,
				Resource1.UAClientSubscriptionBase_CheckRevisedMaxKeepAliveCount_InternalClientSessionNotSet);
			return null;
		}

		[CanBeNull]
		private Exception CheckRevisedPublishingInterval(uint subscriptionId, double revisedPublishingInterval,
			int requestedPublishingInterval)
		{
			ContractUtils.RequiresNotNullState(InternalClientSession,
				Resource1.UAClientSubscriptionBase_CheckRevisedPublishingInterval_InternalClientSessionNotSet);
			return null;
		}

		[CanBeNull]
		[SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
		private Exception CheckSdkSubscription([NotNull] ToolkitSubscription sdkTempSubscription)
		{
			if (sdkTempSubscription == null) throw new ArgumentNullException("sdkTempSubscription");
			// Besides a non-null argument, requires a Session for which IsSerialized holds.
			Contract.Requires<InvalidOperationException>(Session != null && Session.IsSerialized());
			ContractUtils.RequiresNotNullState(InternalClientSession,
				Resource1.UAClientSubscriptionBase_CheckSdkSubscription_InternalClientSessionNotSet);
			return null;
		}

		[CanBeNull]
		private Exception CheckSubscriptionId(uint subscriptionId)
		{
			Contract.Requires<InvalidOperationException>(Session != null && Session.IsSerialized());
			ContractUtils.RequiresNotNullState(InternalClientSession,
				Resource1.UAClientSubscriptionBase_CheckSubscriptionId_InternalClientSessionNotSet);
			return null;
		}

		/// <summary>
		/// Requires a non-null subscription and a serialized Session before comparing against the
		/// disallowed ID.
		/// </summary>
		[SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
		private bool IsOffendingSubscriptionId([NotNull] UAClientSubscriptionBase clientSubscription,
			uint disallowedSubscriptionId)
		{
			if (clientSubscription == null) throw new ArgumentNullException("clientSubscription");
			Contract.Requires<InvalidOperationException>(Session != null && Session.IsSerialized());
			return false;
		}

		/// <summary>
		/// Static, so it works only from the SDK subscription passed in; a null argument is
		/// rejected.
		/// </summary>
		[CanBeNull]
		internal static Exception ApplySdkSubscriptionChanges([NotNull] SubscriptionShim sdkSubscription)
		{
			if (sdkSubscription == null) throw new ArgumentNullException("sdkSubscription");
			return null;
		}

		/// <summary>
		/// Static completion callbacks; each requires all three arguments to be non-null.
		/// </summary>
		private static void OnCompleteCheckDataType([NotNull] OperationResult operationResult,
			[NotNull] UAClientMonitoredItem clientMonitoredItem, [NotNull] UAUpdateContextItem updateContextItem)
		{
			if (operationResult == null) throw new ArgumentNullException("operationResult");
			if (clientMonitoredItem == null) throw new ArgumentNullException("clientMonitoredItem");
			if (updateContextItem == null) throw new ArgumentNullException("updateContextItem");
		}

		private static void OnCompleteResolveNodeDescriptor([NotNull] ValueResult<NodeId> valueResult,
			[NotNull] UAClientMonitoredItem clientMonitoredItem, [NotNull] UAUpdateContextItem updateContextItem)
		{
			if (valueResult == null) throw new ArgumentNullException("valueResult");
			if (clientMonitoredItem == null) throw new ArgumentNullException("clientMonitoredItem");
			if (updateContextItem == null) throw new ArgumentNullException("updateContextItem");
		}

		[SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
		internal void SdkStatusChange(StatusCode sdkStatusCode)
		{
			// Only bad status codes have an effect; good and uncertain codes leave
			// SubscriptionException as it was.
			if (StatusCode.IsBad(sdkStatusCode))
			{
				var subscriptionException =
					new UAServiceException(
						UAServiceResultUtilities.FromSdkServiceResult(new ServiceResult(sdkStatusCode)));

				// Lock order here is Serialize first, then _subscriptionState inside the setter;
				// other paths taking both locks should keep this order to avoid deadlock.
				lock (Serialize)
				{
					SubscriptionException = subscriptionException;
				}
			}
		}

		internal virtual void SessionExceptionChanged([NotNull] UAClientSessionBase clientSessionBase,
			[CanBeNull] Exception oldValue)
		{
			// Virtual so derived classes can react; the base only checks its argument.
			if (clientSessionBase == null) throw new ArgumentNullException("clientSessionBase");
		}

		/// <summary>
		/// Both maximums must be non-zero and InternalClientSession must be set.
		/// </summary>
		private void AdjustSdkCounts([NotNull] Subscription sdkSubscription, uint maxKeepAliveCount,
			uint maxLifetimeCount)
		{
			if (sdkSubscription == null) throw new ArgumentNullException("sdkSubscription");
			Contract.Requires(maxKeepAliveCount != 0);
			Contract.Requires(maxLifetimeCount != 0);
			ContractUtils.RequiresNotNullState(InternalClientSession,
				@"InternalClientSession must not be null in AdjustCounts.");
			// The postconditions require lifetime to be at least three keep-alives, each capped by
			// its maximum, e.g. KeepAliveCount 10 needs LifetimeCount of at least 30, and
			// maxLifetimeCount must allow that.
			Contract.Ensures(sdkSubscription.LifetimeCount >= 3*sdkSubscription.KeepAliveCount);
			Contract.Ensures(sdkSubscription.KeepAliveCount <= maxKeepAliveCount);
			Contract.Ensures(sdkSubscription.LifetimeCount <= maxLifetimeCount);
		}

		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "itemsToRemove")]
		private void CleanupSdkSubscriptionChanges([CanBeNull] IEnumerable<UAClientMonitoredItem> itemsToRemove,
			[CanBeNull] IEnumerable<UAClientMonitoredItem> itemsToModify,
			[CanBeNull] IEnumerable<UAClientMonitoredItem> itemsToAdd)
		{
			// Any of the three lists may be null; only a serialized Session is required.
			Contract.Requires<InvalidOperationException>(Session != null && Session.IsSerialized());
		}

		[SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
		private void DestroySdkSubscription([NotNull] Subscription sdkSubscription)
		{
			if (sdkSubscription == null) throw new ArgumentNullException("sdkSubscription");
		}

		private void EndUpdateSdkMonitoredItems([NotNull] UAUpdateContext updateContext)
		{
			// Rejects a null update context before any item is handled.
			if (updateContext == null) throw new ArgumentNullException("updateContext");
		}

		private void EnqueueSdkPublishStatusChanged([NotNull] object sender, [CanBeNull] EventArgs eventArgs)
		{
			if (sender == null) throw new ArgumentNullException("sender");
			// The queue must exist before entries are enqueued, so it has to be created before the
			// handler is attached.
			ContractUtils.RequiresNotNullState(_sdkPublishStatusChangedQueue,
				@"_sdkPublishStatusChangedQueue must not be null in EnqueueSdkPublishStatusChanged.");
		}

		private void InitializeSdkCounts([NotNull] Subscription sdkSubscription, uint minKeepAliveCount,
			uint minLifetimeCount)
		{
			if (sdkSubscription == null) throw new ArgumentNullException("sdkSubscription");
			// Both minimums must be non-zero.
			Contract.Requires(minKeepAliveCount != 0);
			Contract.Requires(minLifetimeCount != 0);
		}

		private void InternalDisconnect(bool affectSdkSession)
		{
			// The serialized-session requirement applies only when affectSdkSession is true; with
			// false it may be called with no Session at all.
			Contract.Requires<InvalidOperationException>(!affectSdkSession ||
			                                             (Session != null && Session.IsSerialized()));
		}

		/// <summary>
		/// Checked by the Code Contracts rewriter at the exit of public methods; it lists the
		/// fields and properties that must never be null.
		/// </summary>
		[ContractInvariantMethod, UsedImplicitly] // PureAttribute not allowed here
		private void ObjectInvariant()
		{
			// ReSharper disable InvocationIsSkipped
			Contract.Invariant(_publishingHaltTimer != null);
			Contract.Invariant(_sdkPublishStatusChangedRegion != null);
			Contract.Invariant(_subscriptionState != null);
			Contract.Invariant(ClientSubscriptionParameters != null);
			Contract.Invariant(Locker != null);
			Contract.Invariant(SubscriptionWarnings != null);
			// ReSharper restore InvocationIsSkipped
		}

		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
		[SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
		private void OnSdkSubscriptionChange([CanBeNull] SubscriptionShim oldValue)
		{
			Contract.Requires<InvalidOperationException>(Session != null && Session.IsSerialized());
		}

		private void PerformCheckDataTypeOperations(
			[NotNull] IEnumerable<UACheckDataTypeOperation> checkDataTypeOperations)
		{
			// Rejects a null sequence; an empty sequence is accepted.
			if (checkDataTypeOperations == null) throw new ArgumentNullException("checkDataTypeOperations");
		}

		private void PerformResolveNodeDescriptorOperations(
			[NotNull] IEnumerable<UAResolveNodeDescriptorOperation> resolveNodeDescriptorOperations)
		{
			if (resolveNodeDescriptorOperations == null)
				throw new ArgumentNullException("resolveNodeDescriptorOperations");
		}

		/// <summary>
		/// Both the SDK subscription and the SDK session are required.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
		[SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
		private void RemoveFromSdkSessionAndDestroy([NotNull] Subscription sdkSubscription,
			[NotNull] Session sdkSession)
		{
			if (sdkSubscription == null) throw new ArgumentNullException("sdkSubscription");
			if (sdkSession == null) throw new ArgumentNullException("sdkSession");
		}

		private void ResolveContextItems([NotNull] IReadOnlyList<UAUpdateContextItem> updateContextItemList)
		{
			// Rejects a null list; an empty list is accepted.
			if (updateContextItemList == null) throw new ArgumentNullException("updateContextItemList");
		}

		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
		private void SetSdkSubscription([CanBeNull] SubscriptionShim value)
		{
			// A null value is allowed, but only with a serialized Session.
			Contract.Requires<InvalidOperationException>(Session != null && Session.IsSerialized());
		}

		private void SetupSdkSubscriptionCounts([NotNull] Subscription sdkSubscription, int publishingInterval)
		{
			if (sdkSubscription == null) throw new ArgumentNullException("sdkSubscription");
			// Zero is allowed as a publishing interval; negative values break the precondition.
			Contract.Requires(publishingInterval >= 0);
		}

		/// <summary>
		/// The three chunk helpers each pass their chunk in one position of
		/// InternalPerformSdkSubscriptionChanges and null in the other two, so one call performs
		/// exactly one kind of change.
		/// </summary>
		private void RemoveItemsChunk(IEnumerable<UAClientMonitoredItem> itemsToRemoveChunk)
		{
			InternalPerformSdkSubscriptionChanges(itemsToRemoveChunk, null, null);
		}

		private void ModifyItemsChunk(IEnumerable<UAClientMonitoredItem> itemsToModifyChunk)
		{
			InternalPerformSdkSubscriptionChanges(null, itemsToModifyChunk, null);
		}

		private void AddItemsChunk(IEnumerable<UAClientMonitoredItem> itemsToAddChunk)
		{
			InternalPerformSdkSubscriptionChanges(null, null, itemsToAddChunk);
		}

		#endregion Protected and Private Methods

		#region Nested type: UAPublishStatusChangedEntry

		/// <summary>
		/// One queued publish-status event: its non-null sender and whether publishing was stopped.
		/// </summary>
		private struct UAPublishStatusChangedEntry
		{
			/// <summary>
			/// Chaining to this() zeroes the struct's auto-property backing fields before use, so
			/// PublishingStopped starts false; a null sender is rejected.
			/// </summary>
			[SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
			public UAPublishStatusChangedEntry([NotNull] object sender)
				: this()
			{
				if (sender == null) throw new ArgumentNullException("sender");
			}

			public bool PublishingStopped { get; private set; }

			[NotNull]
			public object Sender { get; private set; }

			[ContractInvariantMethod, UsedImplicitly] // PureAttribute not allowed here
			private void ObjectInvariant()
			{
				// ReSharper disable InvocationIsSkipped
				Contract.Invariant(Sender != null);
				// ReSharper restore InvocationIsSkipped
			}
		}

		#endregion Nested type: UAPublishStatusChangedEntry

		#region Nested type: UAPublishingStoppedRecord

		/// <summary>
		/// A mutable snapshot of subscription values read by OnPublishingHaltedChange for the event
		/// log and the halted exception.
		/// </summary>
		private struct UAPublishingStoppedRecord
		{
			public int ConnectSequenceNumber;

			public uint CurrentKeepAliveCount;

			public double CurrentPublishingInterval;

			[CanBeNull]
			public UAEndpointDescriptor EndpointDescriptor;

			/// <summary>
			/// Compared against DateTime.UtcNow to get the milliseconds since the last
			/// notification.
			/// </summary>
			public DateTime LastNotificationTime;

			public uint SubscriptionId;

			public int TickCount;
		}

		#endregion Nested type: UAPublishingStoppedRecord
	}
}
