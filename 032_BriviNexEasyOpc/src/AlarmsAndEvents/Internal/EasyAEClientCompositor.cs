namespace BriviNex.EasyOpc.AlarmsAndEvents.Internal
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Diagnostics.Contracts;
	using System.Linq;
	using JetBrains.Annotations;
	using BriviNex.BaseLib;
	using BriviNex.BaseLib.Algorithms;
	using BriviNex.BaseLib.Composition;
	using BriviNex.BaseLib.Diagnostics.Contracts;
	using BriviNex.BaseLib.Threading;
	using BriviNex.BaseLib.Threading.Extensions;
	using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
	using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;

	#region Compositor

	/// <summary>An "EasyAEClient" - composed of multiple `EasyAEClient` objects with differing availability.
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	[SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
	[SuppressMessage("BriviNex.VSI", "CX5207:DesignerImpliesDesignable")]
	[BriviNex.BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[ToolboxItem(false)]
	internal class EasyAEClientCompositor : InterfaceCompositorBase<IEasyAEClient>, IDisposable, IEasyAEClient, IServiceProvider
	{
		/// <summary>
		/// Not read or written anywhere in the shown code apart from the postcondition in
		/// Dispose(bool).
		/// </summary>
		private bool _disposed;

		/// <summary>
		/// Merges pulls across all child clients. Clients join through Interfaces and leave in
		/// BeforeRemove, so a removed client is never pulled again.
		/// </summary>
		[NotNull]
		private readonly PullMerger<IEasyAEClient, EasyAENotificationEventArgs>
			_notificationPullMerger;

		/// <summary>
		/// Taken only by IsKnownEventSubscriptionHandle; the other handle-routed calls select their
		/// client without it.
		/// </summary>
		[NotNull]
		private readonly
			object _synchronizeItemSubscriptions = new object();

		/// <summary>Constructor.</summary>
		public EasyAEClientCompositor()
		{
			// Built here rather than in a field initializer because an initializer cannot
			// reference the instance member Interfaces. Each child pull forwards the caller's
			// timeout unchanged.
			_notificationPullMerger =
				new PullMerger<IEasyAEClient, EasyAENotificationEventArgs>(
					Interfaces,
					(client, timeout) => client.PullMultipleNotifications(timeout));
		}

		/// <summary>
		///  Destructor.
		///  By its presence it enforces call of <see cref="Dispose()" /> method by finalization mechanism.
		/// </summary>
		~EasyAEClientCompositor()
		{
			// Finalizer path: disposing is false, so managed child objects must not be touched
			// from here.
			Dispose(false);
		}

		#region IDisposable Members

		/// <summary>Releases the unmanaged resources used by this object and,
		///  optionally, releases the managed resources
		///  (in particular, `Dispose` method of all child objects).
		///  </summary>
		public void Dispose()
		{
			Dispose(true);
			// Once disposed explicitly, the finalizer has nothing left to do and is suppressed.
			GC.SuppressFinalize(this);
		}

		#endregion

		#region IServiceProvider Members

		[CanBeNull]
		object IServiceProvider.GetService([NotNull] Type serviceType)
		{
			// Forwards to the protected virtual overload so that derived classes can supply
			// services.
			NoContract.RequiresNotNull(serviceType, "serviceType");
			return GetService(serviceType);
		}

		#endregion

		#region IEasyAEClient Members

		/// <summary>Supported AE handle ranges.
		///  </summary>
		public IEnumerable<Int32Range> HandleRanges
		{
			get
			{
				// Ranges are concatenated in client order with overlaps kept. With no clients the
				// result is an empty list, and a new list is built on every read.
				var ranges = new List<Int32Range>();
				foreach (var client in Interfaces)
				{
					ranges.AddRange(client.HandleRanges);
				}
				return ranges;
			}
		}

		/// <summary>Provides information about the OPC technologies supported by the underlying Engines.
		/// </summary>
		public OpcTechnologies SupportedTechnologies { get { return Interfaces.Aggregate(OpcTechnologies.None, (current, client) => current | client.SupportedTechnologies); } }

		/// <summary>Determines whether the specified event subscription handle is known to the instance.
		///  </summary>
		public bool IsKnownEventSubscriptionHandle(int handle)
		{
			// Handle routing throws InvalidIdentifierException when no client's ranges contain the
			// handle, so this never returns false for an unowned handle.
			lock (_synchronizeItemSubscriptions)
			{
				return SelectClient(handle).IsKnownEventSubscriptionHandle(handle);
			}
		}

		/// <summary>Gets specified attributes and quality of an AE condition.
		///  </summary>
		/// <param name="conditionName">Condition name.</param>
		/// <param name="attributes">Array of attribute IDs to request.</param>
		/// <returns>The newly created AE condition state.</returns>
		public AEConditionState GetConditionState(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor, string conditionName, long[] attributes)
		{
			// Server-bound operations are routed by the descriptor's technology, as in the methods
			// below; see SelectClient(ServerDescriptor).
			return SelectClient(serverDescriptor).GetConditionState(serverDescriptor, sourceDescriptor, conditionName, attributes);
		}

		/// <summary>Acknowledges an AE condition.
		///  </summary>
		public void AcknowledgeCondition(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor, string conditionName, DateTime activeTime, long cookie, string acknowledgerId, string comment)
		{
			SelectClient(serverDescriptor).AcknowledgeCondition(serverDescriptor, sourceDescriptor, conditionName, activeTime, cookie, acknowledgerId, comment);
		}

		/// <summary>Browses an alarm and condition event server address space.
		///  </summary>
		/// <param name="serverDescriptor">Information about the server to communicate with.</param>
		/// <param name="parentNodeDescriptor">Descriptor of the parent node; use null to specify the root node.</param>
		/// <param name="browseParameters">Determines what nodes to include in the results. Use null to include all.</param>
		/// <returns>Collection of nodes.</returns>
		public AENodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor, AENodeDescriptor parentNodeDescriptor, AEBrowseParameters browseParameters)
		{
			return SelectClient(serverDescriptor).BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
		}

		/// <summary>Queries event categories of the specified type for the alarm and condition event server.
		///  </summary>
		/// <param name="eventTypes">Event categories of which these event types.</param>
		/// <returns>Event categories.</returns>
		public AECategoryElementCollection QueryEventCategories(ServerDescriptor serverDescriptor, AEEventType eventTypes)
		{
			return SelectClient(serverDescriptor).QueryEventCategories(serverDescriptor, eventTypes);
		}

		/// <summary>Queries conditions that are on the specified source.
		///  </summary>
		/// <param name="sourceNodeDescriptor">Specifies the source.</param>
		/// <returns>Array of AE conditions.</returns>
		public AEConditionElementCollection QuerySourceConditions(ServerDescriptor serverDescriptor, AENodeDescriptor sourceNodeDescriptor)
		{
			return SelectClient(serverDescriptor).QuerySourceConditions(serverDescriptor, sourceNodeDescriptor);
		}

		/// <summary>Subscribes to AE events and conditions on the specified server.
		///  </summary>
		/// <param name="subscriptionParameters">Subscription parameters.</param>
		/// <param name="refreshWhenActive">If set to `true` all active conditions are also sent in the initial notification.</param>
		/// <param name="callback">An <see cref="EasyAENotificationEventHandler" />
		///  "callback" delegate that is called when a notification from the server is
		///  received. If null, notifications are instead routed to the `Notification` event.</param>
		///  <param name="state">User object that is passed to the callback. May be null.</param>
		/// <returns>A handle for the new subscription, used in future operations.</returns>
		public int SubscribeEvents(ServerDescriptor serverDescriptor,
			AESubscriptionParameters subscriptionParameters,
			bool refreshWhenActive,
			EasyAENotificationEventHandler callback,
			object state)
		{
			return SelectClient(serverDescriptor).SubscribeEvents(serverDescriptor,
				subscriptionParameters,
				refreshWhenActive,
				callback,
				state);
		}

		/// <summary>Changes the characteristics of an existing event subscription.
		///  </summary>
		/// <param name="handle">Event subscription handle.</param>
		/// <param name="active">If true, event notifications are enabled.</param>
		/// <param name="notificationRate">Notification rate, in milliseconds.</param>
		/// <param name="filter">Event filter.</param>
		public void ChangeEventSubscription(int handle, int notificationRate, AESubscriptionFilter filter, bool active)
		{
			// Handle-bound operations go to the one client whose handle ranges contain the handle;
			// see SelectClient(int).
			SelectClient(handle).ChangeEventSubscription(handle, notificationRate, filter, active);
		}

		/// <summary>Refreshes an AE event subscription.
		///  </summary>
		/// <param name="handle">Event subscription handle.</param>
		public void RefreshEventSubscription(int handle)
		{
			SelectClient(handle).RefreshEventSubscription(handle);
		}

		/// <summary> Cancels an AE event subscription.
		/// </summary>
		/// <param name="handle">Event subscription handle to unsubscribe.</param>
		public void UnsubscribeEvents(int handle)
		{
			SelectClient(handle).UnsubscribeEvents(handle);
		}

		/// <summary>Cancels all AE event subscriptions currently created on the EasyAEClient instance.
		///  </summary>
		public void UnsubscribeAllEvents()
		{
			// Clients unsubscribe concurrently, so the order across clients is not defined.
			Parallelism.Maximum.ForEach(Interfaces, client => client.UnsubscribeAllEvents());
		}

		/// <summary>Pulls one notification from any of the subscriptions currently created on the `EasyAEClient` instance,
		///  or waits until a notification is available.
		///  </summary>
		/// <param name="millisecondsTimeout">Maximum time to wait for a notification (in milliseconds).</param>
		/// <returns>Next notification in order, or null.</returns>
		/// <remarks>
		///  <para>
		///  This method only works with event subscriptions that have only null callback (<a href="callback.null.xml">details</a>).
		///  </para>
		/// </remarks>
		public EasyAENotificationEventArgs PullNotification(int millisecondsTimeout)
		{
			// The merger pulls from every child client, so a notification from any child can be
			// returned.
			return _notificationPullMerger.Pull(millisecondsTimeout);
		}

		/// <summary>
		///  Pulls (almost) all pending notifications from any of the subscriptions currently created on the `EasyAEClient` instance.
		/// If no notification is in the queue, it waits until a notification is available.
		/// </summary>
		/// <param name="millisecondsTimeout">Maximum time to wait for the first notification (in milliseconds).</param>
		/// <returns>Array of notifications. Can be empty array.</returns>
		/// <remarks>
		///  <para>
		///  This method only works with event subscriptions that have only null callback (<a href="callback.null.xml">details</a>).
		///  </para>
		///  <para>
		///  The method returns only notifications pending at the time of invocation; it never waits
		///  for an additional notification to be received after the first was found/received.
		///  </para>
		///  <para>
		///  New notifications will get queued while executing this method.
		///  It is not guaranteed that they will be in the array;
		///  however, they will be in the internal notification queue.
		///  </para>
		/// </remarks>
		public EasyAENotificationEventArgs[] PullMultipleNotifications(int millisecondsTimeout)
		{
			return _notificationPullMerger.PullMultiple(millisecondsTimeout);
		}

		#endregion

		/// <summary>Occurs when there is a failure during eventing to be reported
		///  for an event subscription.</summary>
		[field: NonSerialized]
		public event FailureEventHandler EventingFailure;

		/// <summary>Occurs when there is a notification received from the server, for a subscription without a callback delegate.</summary>
		/// <remarks>
		///  <para>
		///  The event is only fired for notifications that refer to subscriptions with <see langword="null" />
		///  <see cref="EasyAENotificationEventHandler" /> callback delegate.
		///  </para>
		///  <para>
		///  This event is sometimes called <b>fallback event</b> or <b>remainder event</b>.
		///  </para>
		/// </remarks>
		[field: NonSerialized]
		public event EasyAENotificationEventHandler Notification;

		/// <summary>Allows an <see cref="T:BriviNex.BaseLib.Composition.InterfaceCompositorBase`1" />
		///  object to initialize itself after a service has been added.
		///  </summary>
		/// <param name="service">An object exposing the service's capabilities.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void AfterAdd(IEasyAEClient service)
		{
			// Child events are hooked only after the base has registered the service.
			base.AfterAdd(service);
			service.EventingFailure += ServiceOnEventingFailure;
			service.Notification += ServiceOnNotification;
		}

		/// <summary>Allows an <see cref="T:BriviNex.BaseLib.Composition.InterfaceCompositorBase`1" /> object to initialize itself before a service has been removed.
		///  </summary>
		/// <param name="service">An object exposing the service's capabilities.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void BeforeRemove(IEasyAEClient service)
		{
			// Unhooks events and drops the client from the merger, so later pulls no longer wait
			// on a removed client.
			base.BeforeRemove(service);
			service.EventingFailure -= ServiceOnEventingFailure;
			service.Notification -= ServiceOnNotification;
			_notificationPullMerger.RemoveClient(service);
		}

		/// <summary>Dispose(Boolean) method.
		///  </summary>
		/// <param name="disposing">Value determining if disposing should occur, or finalization.</param>
		protected virtual void Dispose(bool disposing)
		{
			Contract.Ensures(_disposed);
		}

		/// <summary>GetService method.
		///  </summary>
		[CanBeNull]
		protected virtual object GetService([NotNull] Type serviceType)
		{
			ContractUtils.RequiresNotNull(serviceType, "serviceType");
			// Provides no services by default; derived classes override this to expose one.
			return null;
		}

		/// <summary>
		///  Selects a client from the underlying clients that is considered to own the provided handle.
		/// </summary>
		/// <param name="handle">Item subscription handle.</param>
		/// <returns>Client that is considered to own the handle.</returns>
		/// <exception cref="InvalidIdentifierException"> No handle ranges of underlying clients match the provided handle.</exception>
		[NotNull]
		protected IEasyAEClient SelectClient(int handle)
		{
			ContractUtils.EnsuresNotNullResult<IEasyAEClient>();
			// Handle ranges must be disjoint across clients. If two clients both contain the
			// handle, SingleOrDefault throws InvalidOperationException. Example: A owns 1..1000
			// and B owns 1001..2000, so handle 1500 selects B.
			var selectedClient = Interfaces.SingleOrDefault(client => client.HandleRanges.Any(range => range.Contains(handle)));
			if (selectedClient == null)
			{
				// We throw an exception if there is no such client
				throw ExceptionHelper.GetInvalidIdentifierException(OpcItemSubscriptionHandleConverter.Default, handle);
			}
			return selectedClient;
		}

		/// <summary>
		///  Selects a client from the underlying clients that has such a server alive.
		/// </summary>
		/// <param name="serverDescriptor">Server descriptor to be matched.</param>
		/// <returns>Client that has the server alive; <see langword="null" /> if no client has the server.</returns>
		/// <exception cref="InvalidIdentifierException"> No client in the provided serverOptions has a server that could be considered as owning the provided server.</exception>
		[NotNull]
		protected IEasyAEClient SelectClient([NotNull] ServerDescriptor serverDescriptor)
		{
			ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
			ContractUtils.EnsuresNotNullResult<IEasyAEClient>();

			var serverTechnology = serverDescriptor.Technology;

			// Exactly one client must share a technology flag with the server. If none does, the
			// only client is used regardless of technology. Two matches, or no match among several
			// clients, make SingleOrDefault throw InvalidOperationException.
			return Interfaces.SingleOrDefault(c => (c.SupportedTechnologies & serverTechnology) != 0) ??
				Interfaces.SingleOrDefault();
		}

		private void ServiceOnNotification([NotNull] object sender, [NotNull] EasyAENotificationEventArgs notificationEventArgs)
		{
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(notificationEventArgs, "notificationEventArgs");
		}

		private void ServiceOnEventingFailure([NotNull] object sender, [NotNull] FailureEventArgs failureEventArgs)
		{
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(failureEventArgs, "failureEventArgs");
		}

		/// <summary>
		///  Selects a client from the underlying clients that has such a server alive.
		/// </summary>
		/// <param name="handles">Event or ID subscription handles to be matched.</param>
		/// <returns>Client that is considered to own the provided handle; <see langword="null" /> if none.</returns>
		/// <exception cref="InvalidArgumentRangeException">Not all handles are owned by the same instance.</exception>
		[CanBeNull]
		protected IEasyAEClient SingleClient([NotNull] IEnumerable<int> handles)
		{
			ContractUtils.RequiresNotNull(handles, "handles");
			// An empty handle sequence leaves this null, and null is returned.
			IEasyAEClient firstClient = null;

			// Initialize
			var first = true;

			// For each handle
			foreach (var handle in handles)
			{
				if (first)
				{
					// Get the first client
					firstClient = SelectClient(handle);
					first = false;
				}
				else
				{
					// Check if it owns the item as well
					var client = SelectClient(handle);
					// Compares client references, so every handle must resolve to the very same
					// child. The exception names the first handle owned by a different client.
					if (client != firstClient)
					{
						// Not the same, therefore throw exception
						throw ExceptionHelper.GetInvalidIdentifierException(OpcItemSubscriptionHandleConverter.Default, handle);
					}
				}
			}

			// All is well; return the result.
			return firstClient;
		}
		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			// Both fields are readonly and assigned at construction, so they hold for the object's
			// whole life.
			Contract.Invariant(_notificationPullMerger != null);
			Contract.Invariant(_synchronizeItemSubscriptions != null);
		}
	}

	#endregion
}
