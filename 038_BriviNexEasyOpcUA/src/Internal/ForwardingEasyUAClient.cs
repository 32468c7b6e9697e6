using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Internal
{
	/// <summary>
	/// A class derived from this class delegates the OPC functionality to a chained parent
	/// instance of <see cref="EasyUAClient"/> or its descendant class.
	/// </summary>
	[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable", Justification =
		"Suppressing a base class to avoid cascading warnings.")]
	[Designable]
	internal class ForwardingEasyUAClient : IEasyUAClient
	{
		#region Private fields

		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private IEasyUAClient _baseClient;

		private bool _disposed;

		#endregion

		#region Invariants

		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			// The base client is never null once construction finishes; every forwarding method
			// relies on this without checking.
			Contract.Invariant(_baseClient != null);
		}

		#endregion

		#region Creation and destruction

		/// <summary>
		/// Finalizer.
		/// </summary>
		~ForwardingEasyUAClient()
		{
			// Passing false marks the finalizer path, where other managed objects may already be
			// finalized and must not be touched.
			Dispose(false);
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public ForwardingEasyUAClient([NotNull] IEasyUAClient baseClient)
		{
			// A null base client throws here, at construction, rather than on the first forwarded
			// call.
			ContractUtils.RequiresNotNull(baseClient, nameof(baseClient));
		}
		#endregion

		#region Delegated properties

		/// <summary>
		/// Base client to which the functionality is delegated.
		/// </summary>
		[InvalidValue(null, typeof (ArgumentNullException))]
		[NotNull]
		[Description("Base client to which the functionality is delegated.")]
		[SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport", Justification =
			"This class is not a visible component in the designer.")]
		[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable", Justification =
			"Inconsistency between the weakness of derived-class setter's Contract.Requires() and the base class' property's setter, which is stronger.")]
		public IEasyUAClient BaseClient
		{
			get
			{
				// Postcondition: the getter never yields null, matching the field invariant.
				ContractUtils.EnsuresNotNullResult<IEasyUAClient>();
				return default(IEasyUAClient);
			}
			[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
			protected set
			{
				// Null is rejected so the invariant on the base client holds after any rebinding;
				// the setter is protected, so only derived classes can rebind.
				ContractUtils.RequiresNotNull(value, nameof(value));
			}
		}

		#endregion

		#region IDisposable members

		/// <summary>
		/// Cleans up the instance.
		/// </summary>
		public void Dispose()
		{
			// Dispose(true) runs before the finalizer is suppressed, so if cleanup throws the
			// finalizer stays registered and still runs later.
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion

		#region IEasyUAClient Members

		/// <summary>
		/// Browses an OPC UA server for inner nodes of a given node, optionally following references.
		/// </summary>
		/// <param name="endpointDescriptor">Descriptor of the OPC UA server endpoint to be browsed.</param>
		/// <param name="nodeDescriptor">Descriptor of the OPC UA server node to be browsed.</param>
		/// <param name="browseParameters">Determines the details of the browse operation.</param>
		/// <returns>
		/// Collection of the inner nodes of the node being browsed. Each element represents an inner node.
		/// </returns>
		public virtual UANodeElementCollection BrowseNodes(UAEndpointDescriptor endpointDescriptor,
			UANodeDescriptor nodeDescriptor, UABrowseParameters browseParameters)
		{
			return BaseClient.BrowseNodes(endpointDescriptor, nodeDescriptor, browseParameters);
		}

		/// <summary>
		/// Allows to make more calls to the <see cref="CallMethod" /> method in one array,
		/// more efficiently than making the individual calls one-by-one.
		/// </summary>
		/// <param name="callArgumentsArray">
		/// Array of call components containing the individual arguments.
		/// </param>
		/// <returns>
		/// Array of result values of the method calls.
		/// </returns>
		public virtual ValueArrayResult[] CallMultipleMethods([NotNull] UACallArguments[] callArgumentsArray)
		{
			// The array is marked NotNull and passed on unchanged, without Delegate adaptation.
			return BaseClient.CallMultipleMethods(callArgumentsArray);
		}

		/// <summary>
		/// Allows changing properties of multiple monitored item subscriptions in one call.
		/// </summary>
		/// <param name="subscriptionChangeArgumentsArray">
		/// Array of OPC item subscription arguments and subscription properties to be changed.
		/// Each element represents a single subscription change.
		/// </param>
		public virtual void ChangeMultipleMonitoredItemSubscriptions(
			[NotNull] EasyUASubscriptionChangeArguments[] subscriptionChangeArgumentsArray)
		{
			// Forwarded as is; the change arguments are not adapted.
			BaseClient.ChangeMultipleMonitoredItemSubscriptions(subscriptionChangeArgumentsArray);
		}

		/// <summary>
		/// Discovers OPC UA applications and endpoints based on the specified criteria.
		/// </summary>
		/// <param name="discoveryQuery">
		/// Object determining criteria of the discovery process as well as the sources for discovery.
		/// </param>
		/// <returns>
		/// Collection of information about discovered OPC UA applications.
		/// </returns>
		public virtual UAApplicationElementCollection DiscoverApplications(UADiscoveryQuery discoveryQuery)
		{
			return BaseClient.DiscoverApplications(discoveryQuery);
		}

		/// <summary>
		/// Returns event arguments of the subscribed monitored item identified
		/// by a handle.
		/// </summary>
		/// <param name="handle">
		/// Handle that has been returned from the <see cref="SubscribeMultipleMonitoredItems" /> method.
		/// </param>
		/// <returns>
		/// Event arguments associated with the subscribed monitored item. Notice this is a copy.
		/// </returns>
		public virtual EasyUAMonitoredItemArguments GetMonitoredItemArguments(int handle)
		{
			// The handle must be one returned by SubscribeMultipleMonitoredItems; the result is a
			// copy, so changing it does not alter the subscription.
			return BaseClient.GetMonitoredItemArguments(handle);
		}

		/// <summary>
		/// Returns the snapshot of the dictionary of event arguments of the all currently subscribed
		/// monitored items.
		/// </summary>
		/// <returns>
		/// Event arguments associated with the subscribed monitored items. The collection contains copies
		/// of the entries.
		/// </returns>
		public virtual EasyUAMonitoredItemArgumentsDictionary GetMonitoredItemArgumentsDictionary()
		{
			return BaseClient.GetMonitoredItemArgumentsDictionary();
		}

		/// <summary>
		/// Waits until the next data change notification becomes available or until the specified time
		/// has elapsed, and if a notification is available, pulls it out from the queue.
		/// </summary>
		/// <param name="millisecondsTimeout">
		/// The integer (non-negative and not Infinite) that represents the timeout value in milliseconds,
		/// or <see cref="Timeout.Infinite" /> (-1) to wait indefinitely.
		/// </param>
		/// <returns>
		/// Event arguments of the pulled notification, or null, if no notification was available within the
		/// time specified.
		/// </returns>
		/// <seealso cref="DataChangeNotification" />
		public virtual EasyUADataChangeNotificationEventArgs PullDataChangeNotification(int millisecondsTimeout)
		{
			var eventArgs = BaseClient.PullDataChangeNotification(millisecondsTimeout);
			// A null result means the timeout elapsed with nothing queued; it is passed through as
			// null because Undelegate rejects null.
			if (eventArgs != null)
				return Undelegate(eventArgs);
			return null;
		}

		/// <summary>
		/// Waits until the next OPC event notification becomes available or until the specified time elapses,
		/// and if a notification is available, pulls it out from the queue.
		/// </summary>
		/// <param name="millisecondsTimeout">
		/// The integer (non-negative and not Infinite) that represents the timeout value in milliseconds,
		/// or <see cref="Timeout.Infinite" /> (-1) to wait indefinitely.
		/// </param>
		/// <returns>
		/// Event arguments of the pulled notification, or null, if no notification was available within the
		/// time specified.
		/// </returns>
		/// <seealso cref="EventNotification" />
		public virtual EasyUAEventNotificationEventArgs PullEventNotification(int millisecondsTimeout)
		{
			var eventArgs = BaseClient.PullEventNotification(millisecondsTimeout);
			// Null is returned unchanged on timeout, since Undelegate requires a non-null
			// argument.
			if (eventArgs != null)
				return Undelegate(eventArgs);
			return null;
		}

		/// <summary>
		/// Waits until one or more data change notifications become available or until the specified time elapses,
		/// and if at least one notification is available, pulls out all available notifications from the queue.
		/// </summary>
		/// <param name="millisecondsTimeout">
		/// The integer (non-negative and not Infinite) that represents the timeout value in milliseconds,
		/// or <see cref="Timeout.Infinite" /> (-1) to wait indefinitely.
		/// </param>
		/// <returns>
		/// Array of all event arguments of the pulled notifications. Zero-length collection is
		/// returned if no notifications were available within the time specified.
		/// </returns>
		/// <seealso cref="DataChangeNotification" />
		public virtual EasyUADataChangeNotificationEventArgs[] PullMultipleDataChangeNotifications(int millisecondsTimeout)
		{
			var eventArgsArray = BaseClient.PullMultipleDataChangeNotifications(millisecondsTimeout);
			// Only a non-null array is undelegated; an empty array still goes through Undelegate
			// and yields an array, while null passes through as null.
			if (eventArgsArray != null)
				return Undelegate(eventArgsArray);
			return null;
		}

		/// <summary>
		/// Waits until one or more OPC event notifications become available or until the specified time elapses,
		/// and if at least one notification is available, pulls out all available notifications from the queue.
		/// </summary>
		/// <param name="millisecondsTimeout">
		/// The integer (non-negative and not Infinite) that represents the timeout value in milliseconds,
		/// or <see cref="Timeout.Infinite" /> (-1) to wait indefinitely.
		/// </param>
		/// <returns>
		/// Array of all event arguments of the pulled notifications. Zero-length collection is
		/// returned if no notifications were available within the time specified.
		/// </returns>
		/// <seealso cref="EventNotification" />
		public virtual EasyUAEventNotificationEventArgs[] PullMultipleEventNotifications(int millisecondsTimeout)
		{
			var eventArgsArray = BaseClient.PullMultipleEventNotifications(millisecondsTimeout);
			// Null passes through untouched; any non-null array, empty or not, is handed to the
			// array Undelegate.
			if (eventArgsArray != null)
				return Undelegate(eventArgsArray);
			return null;
		}

		/// <summary>
		/// Waits until one or more OPC server condition change notifications become available or until
		/// the specified time elapses, and if at least one notification is available, pulls out all
		/// available notifications from the queue.
		/// </summary>
		/// <param name="millisecondsTimeout">
		/// The integer (non-negative and not Infinite) that represents the timeout value in milliseconds,
		/// or <see cref="Timeout.Infinite" /> (-1) to wait indefinitely.
		/// </param>
		/// <returns>
		/// Array of all event arguments of the pulled notifications. Zero-length collection is
		/// returned if no notifications were available within the time specified.
		/// </returns>
		/// <seealso cref="ServerConditionChanged" />
		public virtual EasyUAServerConditionChangedEventArgs[] PullMultipleServerConditionChanges(int millisecondsTimeout)
		{
			var eventArgsArray = BaseClient.PullMultipleServerConditionChanges(millisecondsTimeout);
			// As with the other pull methods, null is kept as null because the array Undelegate
			// rejects it.
			if (eventArgsArray != null)
				return Undelegate(eventArgsArray);
			return null;
		}

		/// <summary>
		/// Waits until the next server condition change notification becomes available or until the specified time
		/// has elapsed, and if a notification is available, pulls it out from the queue.
		/// </summary>
		/// <param name="millisecondsTimeout">
		/// The integer (non-negative and not Infinite) that represents the timeout value in milliseconds,
		/// or <see cref="Timeout.Infinite" /> (-1) to wait indefinitely.
		/// </param>
		/// <returns>
		/// Event arguments of the pulled notification, or null, if no notification was available within the
		/// time specified.
		/// </returns>
		/// <seealso cref="ServerConditionChanged" />
		public virtual EasyUAServerConditionChangedEventArgs PullServerConditionChanged(int millisecondsTimeout)
		{
			var eventArgs = BaseClient.PullServerConditionChanged(millisecondsTimeout);
			// The single-notification Undelegate requires non-null, so the null timeout result
			// skips it.
			if (eventArgs != null)
				return Undelegate(eventArgs);
			return null;
		}

		/// <summary>
		/// Gets a service object of the specified type.
		/// </summary>
		/// <param name="serviceType">An object that specifies the type of service object to get.</param>
		/// <returns>A service object of type serviceType.-or-null if there is no service object of type serviceType.</returns>
		[CanBeNull]
		object IServiceProvider.GetService([NotNull] Type serviceType)
		{
			// The explicit interface member checks its argument and forwards to the protected
			// virtual overload, so derived classes customise lookup by overriding that one.
			NoContract.RequiresNotNull(serviceType, nameof(serviceType));
			return GetService(serviceType);
		}

		/// <summary>
		/// Allows to make more calls to the <see cref="ReadAttributeData" /> method in one array,
		/// more efficiently than making the individual calls one-by-one.
		/// </summary>
		/// <param name="readArgumentsArray">
		/// Array of read components containing the individual arguments.
		/// </param>
		/// <returns>
		/// Array of read results. Each result consists of attribute data object and an exception.
		/// Although any method derived from this class, such as <see cref="BriviNex.EasyOpc.UA.EasyUAClient.ReadAttributeData" />, can
		/// in certain conditions return a non-initialized value instance, this will not happen for this method
		/// as explained in remarks.
		/// </returns>
		public virtual UAAttributeDataResult[] ReadMultiple(UAReadArguments[] readArgumentsArray)
		{
			return BaseClient.ReadMultiple(readArgumentsArray);
		}

		/// <summary>
		/// Allows multiple subscriptions of OPC UA monitored items in one call.
		/// </summary>
		/// <param name="monitoredItemArgumentsArray">
		/// Array of multiple OPC UA monitored item arguments and subscription properties. Each element
		/// represents a channel item subscription.
		/// </param>
		/// <returns>
		/// Array of multiple item subscription handles. Each element corresponds to an array element item.
		/// Returned handles are directly usable in calls to other methods, such as <see cref="GetMonitoredItemArguments" />.
		/// </returns>
		public virtual int[] SubscribeMultipleMonitoredItems(EasyUAMonitoredItemArguments[] monitoredItemArgumentsArray)
		{
			// Arguments are adapted by Delegate before reaching the base client, so a null array
			// fails in Delegate's precondition rather than in the base client. The returned
			// handles are the base client's and index-match the input array.
			return BaseClient.SubscribeMultipleMonitoredItems(Delegate(monitoredItemArgumentsArray));
		}

		/// <summary>
		/// Deletes an array of subscribed monitored items.
		/// The handles are no longer valid.
		/// </summary>
		/// <param name="handlesToUnsubscribe">
		/// Array of handles that have been returned from the <see cref="SubscribeMultipleMonitoredItems" />
		///  method.
		/// </param>
		public virtual void UnsubscribeMultipleMonitoredItems(System.Collections.Generic.IEnumerable<int> handlesToUnsubscribe)
		{
			// Handles are passed through untouched; they must come from
			// SubscribeMultipleMonitoredItems.
			BaseClient.UnsubscribeMultipleMonitoredItems(handlesToUnsubscribe);
		}

		/// <summary>
		/// Deletes all currently subscribed monitored items.
		/// </summary>
		public virtual void UnsubscribeAllMonitoredItems()
		{
			BaseClient.UnsubscribeAllMonitoredItems();
		}

		/// <summary>
		/// Allows multiple items to be written in one call.
		/// </summary>
		/// <param name="writeArgumentsArray">
		/// Array of multiple write arguments.
		/// </param>
		/// <returns>
		/// Array of write results.
		/// </returns>
		public virtual UAWriteResult[] WriteMultiple(UAWriteArguments[] writeArgumentsArray)
		{
			return BaseClient.WriteMultiple(writeArgumentsArray);
		}

		/// <summary>
		/// Raised for every significant change in a subscribed OPC monitored item.
		/// </summary>
		[field: NonSerialized]
		[Description("Raised for every significant change in a subscribed OPC monitored item.")]
		public event EasyUAMonitoredItemChangedEventHandler MonitoredItemChanged;

		/// <summary>
		/// Raised for every significant data change in a subscribed OPC monitored item.
		/// </summary>
		[field: NonSerialized]
		[Description("Raised for every significant data change in a subscribed OPC monitored item.")]
		public event EasyUADataChangeNotificationEventHandler DataChangeNotification;

		/// <summary>
		/// Raised for every event generated by a subscribed OPC monitored item.
		/// </summary>
		[field: NonSerialized]
		[Description("Raised for every event generated by a subscribed OPC monitored item.")]
		public event EasyUAEventNotificationEventHandler EventNotification;

		/// <summary>
		/// Raised for a change in the condition of an OPC server.
		/// </summary>
		[field: NonSerialized]
		[Description("Raised for a change in the condition of an OPC server.")]
		public event EasyUAServerConditionChangedEventHandler ServerConditionChanged;

		#endregion

		#region Protected methods

		/// <summary>
		/// Delegates to the <see cref="BaseClient" />.
		/// </summary>
		[NotNull]
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Delegate")]
		protected virtual EasyUAMonitoredItemArguments[] Delegate(
			[NotNull] EasyUAMonitoredItemArguments[] itemSubscriptionArgumentsArray)
		{
			// The input array must be non-null; it may be empty.
			ContractUtils.RequiresNotNull(itemSubscriptionArgumentsArray, nameof(itemSubscriptionArgumentsArray));
			// Postcondition: the adapted array is never null, so the base client always receives
			// an array.
			ContractUtils.EnsuresNotNullResult<EasyUAMonitoredItemArguments[]>();
			return default(EasyUAMonitoredItemArguments[]);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			// Postcondition for both paths: after any call, _disposed is true. Overrides must keep
			// this, including when called twice.
			Contract.Ensures(_disposed);
		}

		/// <summary>
		/// Gets a service by its type.
		/// </summary>
		/// <param name="serviceType">The type of service to get.</param>
		/// <returns>A service object of type serviceType.-or-null if there is no service object of type serviceType.</returns>
		[CanBeNull]
		protected virtual object GetService([NotNull] Type serviceType)
		{
			// A null type is rejected; a null result means no service of that type is available.
			ContractUtils.RequiresNotNull(serviceType, nameof(serviceType));
			return default(object);
		}

		/// <summary>
		/// Delegates back to the parent <see cref="EasyUAClient" />.
		/// </summary>
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Undelegate")]
		protected virtual EasyUADataChangeNotificationEventArgs Undelegate(
			[NotNull] EasyUADataChangeNotificationEventArgs eventArgs)
		{
			ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
			// A data change callback with no State is rejected with ArgumentException; without a
			// callback, State may be null. The null test keeps the condition from dereferencing a
			// null argument when evaluated on its own.
			Contract.Requires<ArgumentException>(
				(eventArgs == null) ||
					(eventArgs.Arguments.DataChangeCallback == null) || (eventArgs.Arguments.State != null));
			// Postcondition: callers may use the result without a null check.
			ContractUtils.EnsuresNotNullResult<EasyUADataChangeNotificationEventArgs>();
			return default(EasyUADataChangeNotificationEventArgs);
		}

		/// <summary>
		/// Delegates back to the parent <see cref="EasyUAClient" />.
		/// </summary>
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Undelegate")]
		protected EasyUADataChangeNotificationEventArgs[] Undelegate(
			[NotNull] EasyUADataChangeNotificationEventArgs[] eventArgsArray)
		{
			// The array must be non-null; its result is also guaranteed non-null.
			ContractUtils.RequiresNotNull(eventArgsArray, nameof(eventArgsArray));
			ContractUtils.EnsuresNotNullResult<EasyUADataChangeNotificationEventArgs[]>();
			return default(EasyUADataChangeNotificationEventArgs[]);
		}
		/// <summary>
		/// Delegates back to the parent <see cref="EasyUAClient" />.
		/// </summary>
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Undelegate")]
		protected virtual EasyUAEventNotificationEventArgs Undelegate(
			[NotNull] EasyUAEventNotificationEventArgs eventArgs)
		{
			ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
			// Same rule as for data changes: an event callback requires a non-null State,
			// otherwise ArgumentException.
			Contract.Requires<ArgumentException>(
				(eventArgs == null) ||
					(eventArgs.Arguments.EventCallback == null) || (eventArgs.Arguments.State != null));
			ContractUtils.EnsuresNotNullResult<EasyUAEventNotificationEventArgs>();
			return default(EasyUAEventNotificationEventArgs);
		}

		/// <summary>
		/// Delegates back to the parent <see cref="EasyUAClient" />.
		/// </summary>
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Undelegate")]
		protected EasyUAEventNotificationEventArgs[] Undelegate(
			[NotNull] EasyUAEventNotificationEventArgs[] eventArgsArray)
		{
			// Requires a non-null array and guarantees a non-null result.
			ContractUtils.RequiresNotNull(eventArgsArray, nameof(eventArgsArray));
			ContractUtils.EnsuresNotNullResult<EasyUAEventNotificationEventArgs[]>();
			return default(EasyUAEventNotificationEventArgs[]);
		}

		/// <summary>
		/// Delegates back to the parent <see cref="EasyUAClient" />.
		/// </summary>
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Undelegate")]
		protected virtual EasyUAMonitoredItemChangedEventArgs Undelegate(
			[NotNull] EasyUAMonitoredItemChangedEventArgs eventArgs)
		{
			ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
			// Only when both a data change callback and an event callback are set must State be
			// non-null; if either callback is missing, State may be null. A breach throws
			// ArgumentException. The null test keeps the member accesses from throwing if the
			// condition is evaluated apart from the check above.
			Contract.Requires<ArgumentException>(
				(eventArgs == null) ||
				((eventArgs.Arguments.DataChangeCallback == null) || (eventArgs.Arguments.EventCallback == null)) ||
				(eventArgs.Arguments.State != null));
			// Postcondition: a non-null result is always returned.
			ContractUtils.EnsuresNotNullResult<EasyUAMonitoredItemChangedEventArgs>();
			return default(EasyUAMonitoredItemChangedEventArgs);
		}

		/// <summary>
		/// Delegates back to the parent <see cref="EasyUAClient" />.
		/// </summary>
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Undelegate")]
		protected virtual EasyUAServerConditionChangedEventArgs Undelegate(
			[NotNull] EasyUAServerConditionChangedEventArgs eventArgs)
		{
			// Unlike the other single-notification overloads, no State rule is checked here.
			ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
			ContractUtils.EnsuresNotNullResult<EasyUAServerConditionChangedEventArgs>();
			return default(EasyUAServerConditionChangedEventArgs);
		}

		/// <summary>
		/// Delegates back to the parent <see cref="EasyUAClient" />.
		/// </summary>
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Undelegate")]
		protected EasyUAServerConditionChangedEventArgs[] Undelegate(
			[NotNull] EasyUAServerConditionChangedEventArgs[] eventArgsArray)
		{
			// Requires a non-null array and guarantees a non-null result.
			ContractUtils.RequiresNotNull(eventArgsArray, nameof(eventArgsArray));
			ContractUtils.EnsuresNotNullResult<EasyUAServerConditionChangedEventArgs[]>();
			return default(EasyUAServerConditionChangedEventArgs[]);
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Handler for the base client's event; both the sender and the arguments must be non-null.
		/// </summary>
		private void BaseClientOnDataChangeNotification(
			[NotNull] object sender, [NotNull] EasyUADataChangeNotificationEventArgs eventArgs)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
		}

		/// <summary>
		/// Both the sender and the arguments must be non-null, as for the other base-client
		/// handlers.
		/// </summary>
		private void BaseClientOnEventNotification(
			[NotNull] object sender, [NotNull] EasyUAEventNotificationEventArgs eventArgs)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
		}

		/// <summary>
		/// Same preconditions as the other base-client handlers.
		/// </summary>
		private void BaseClientOnMonitoredItemChanged(
			[NotNull] object sender, [NotNull] EasyUAMonitoredItemChangedEventArgs eventArgs)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
		}

		/// <summary>
		/// Same preconditions as the other base-client handlers.
		/// </summary>
		private void BaseClientOnServerConditionChanged(
			[NotNull] object sender, [NotNull] EasyUAServerConditionChangedEventArgs eventArgs)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
		}

		/// <summary>
		/// Left out of static contract verification so that the field the invariant already
		/// declares non-null can still be tested directly.
		/// </summary>
		[ContractVerification(false)]
		private bool HasBaseClient()
		{
			return (_baseClient != null);
		}

		#endregion
	}
}
