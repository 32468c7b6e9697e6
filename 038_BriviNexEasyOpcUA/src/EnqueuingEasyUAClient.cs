using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Algorithms;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.OperationModel;
#region Used Namespaces

using System.Diagnostics.Contracts;

#endregion

namespace BriviNex.EasyOpc.UA
{
	/// <summary>
	/// An <see cref="EasyUAClient"/> that adds enqueuing capabilities for event notifications (data change notifications,
	/// event notifications and server condition changed events).
	/// </summary>
	/// <seealso cref="LicensingEasyUAClient"/>
	/// <seealso cref="EasyUAClient"/>
	[ComVisible(false)]
	[Designable(false)]
	[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Enqueuing")]
	public class EnqueuingEasyUAClient : DelegatingEasyUAClient, IEasyUAClientEnqueuing
	{
		#region Constructors and Destructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="baseClient">The client to connect to.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public EnqueuingEasyUAClient([NotNull] IEasyUAClient baseClient)
			: base(baseClient)
		{
			// The base client must be non-null because every notification is received from it.
			ContractUtils.RequiresNotNull(baseClient, "baseClient");

			_dataChangeNotificationEnqueuer = new Enqueuer<EasyUADataChangeNotificationEventArgs>(GetPullDataChangeNotificationQueueCapacity);
			_dataChangeNotificationEnqueuer.Overflow += DataChangeNotificationEnqueuerOnOverflow;
			_dataChangeNotificationEnqueuer.OverflowClearing += DataChangeNotificationEnqueuerOnOverflowClearing;
			_eventNotificationEnqueuer = new Enqueuer<EasyUAEventNotificationEventArgs>(GetPullEventNotificationQueueCapacity);
			_eventNotificationEnqueuer.Overflow += EventNotificationEnqueuerOnOverflow;
			_eventNotificationEnqueuer.OverflowClearing += EventNotificationEnqueuerOnOverflowClearing;
			_serverConditionChangedEnqueuer = new Enqueuer<EasyUAServerConditionChangedEventArgs>(GetPullServerConditionChangedQueueCapacity);
			_serverConditionChangedEnqueuer.Overflow += ServerConditionChangedEnqueuerOnOverflow;
			_serverConditionChangedEnqueuer.OverflowClearing += ServerConditionChangedEnqueuerOnOverflowClearing;
			baseClient.DataChangeNotification += BaseClientOnDataChangeNotification;
			baseClient.EventNotification += BaseClientOnEventNotification;
			baseClient.ServerConditionChanged += BaseClientOnServerConditionChanged;
		}

		#endregion

		#region IEasyUAClientEnqueuing Members

		/// <summary>Pulls from the queue a data change notification.</summary>
		/// <param name="millisecondsTimeout">Number of milliseconds to wait for the data to become available; or
		///		<see cref="Timeout.Infinite"/> for indefinite wait.</param>
		/// <returns>Next data change notification; or null if an overflow occured.</returns>
		public override EasyUADataChangeNotificationEventArgs PullDataChangeNotification(int millisecondsTimeout)
		{
			// A null return signals that the queue overflowed rather than that no data arrived
			// within the timeout. Callers should treat it as lost notifications.
			return _dataChangeNotificationEnqueuer.Pull(millisecondsTimeout);
		}

		/// <summary>Pulls from the queue an event notification.</summary>
		/// <param name="millisecondsTimeout">Number of milliseconds to wait for the data to become available; or
		///		<see cref="Timeout.Infinite"/> for indefinite wait.</param>
		/// <returns>Next event notification; or null if an overflow occured.</returns>
		public override EasyUAEventNotificationEventArgs PullEventNotification(int millisecondsTimeout)
		{
			// Event notifications use their own queue, so an overflow here does not affect the
			// data change or server condition queues.
			return _eventNotificationEnqueuer.Pull(millisecondsTimeout);
		}

		/// <summary>Pulls from the queue all data change notifications.</summary>
		/// <param name="millisecondsTimeout">Number of milliseconds to wait for the data to become available; or
		/// <see cref="Timeout.Infinite"/> for indefinite wait.</param>
		/// <returns>All data change notifications; or null if an overflow occured.</returns>
		public override EasyUADataChangeNotificationEventArgs[] PullMultipleDataChangeNotifications(int millisecondsTimeout)
		{
			// All queued data change notifications are returned in one array. As with the single
			// pull, null means the queue overflowed.
			return _dataChangeNotificationEnqueuer.PullMultiple(millisecondsTimeout);
		}

		/// <summary>Pulls from the queue all event notifications.</summary>
		/// <param name="millisecondsTimeout">Number of milliseconds to wait for the data to become available; or
		/// <see cref="Timeout.Infinite"/> for indefinite wait.</param>
		/// <returns>All event notifications; or null if an overflow occured.</returns>
		public override EasyUAEventNotificationEventArgs[] PullMultipleEventNotifications(int millisecondsTimeout)
		{
			// Drains the event notification queue in one call; null indicates overflow.
			return _eventNotificationEnqueuer.PullMultiple(millisecondsTimeout);
		}

		/// <summary>Pulls from the queue all server condition changed notifications.</summary>
		/// <param name="millisecondsTimeout">Number of milliseconds to wait for the data to become available; or
		/// <see cref="Timeout.Infinite"/> for indefinite wait.</param>
		/// <returns>All server condition changed notifications; or null if an overflow occured.</returns>
		public override EasyUAServerConditionChangedEventArgs[] PullMultipleServerConditionChanges(int millisecondsTimeout)
		{
			// Drains the server condition queue in one call; null indicates overflow.
			return _serverConditionChangedEnqueuer.PullMultiple(millisecondsTimeout);
		}

		/// <summary>Pulls from the queue a server condition changed notification.</summary>
		/// <param name="millisecondsTimeout">Number of milliseconds to wait for the data to become available; or
		///		<see cref="Timeout.Infinite"/> for indefinite wait.</param>
		/// <returns>Next server condition changed notification; or null if an overflow occured.</returns>
		public override EasyUAServerConditionChangedEventArgs PullServerConditionChanged(int millisecondsTimeout)
		{
			// Server condition changes have their own queue and capacity, independent of the other
			// two.
			return _serverConditionChangedEnqueuer.Pull(millisecondsTimeout);
		}

		#endregion

		/// <summary>Capacity of the event pull queue for data change notifications.</summary>
		[DataMember]
		[DefaultValue(DefaultPullDataChangeNotificationQueueCapacity)]
		[Description("Capacity of the event pull queue for data change notifications.")]
		[InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
		[PropertyBehavior(true)]
		[ValidValue(0)]
		[ValidValue(1)]
		[ValidValue(2222)]
		[ValidValue(33333333)]
		[ValidValue(Int32.MaxValue)]
		public int PullDataChangeNotificationQueueCapacity
		{
			// ReSharper disable once ConvertPropertyToExpressionBody
			get { return _pullDataChangeNotificationQueueCapacity; }
			// The setter rejects negative values, because the object invariant requires the capacity to be
			// zero or more. The test attributes mark -1 and Int32.MinValue as values that must
			// raise ArgumentOutOfRangeException.
			set { if (value < 0) throw new ArgumentOutOfRangeException("value"); _pullDataChangeNotificationQueueCapacity = value; }
		}

		/// <summary>Capacity of the event pull queue for event notifications.</summary>
		[DataMember]
		[DefaultValue(DefaultPullEventNotificationQueueCapacity)]
		[Description("Capacity of the event pull queue for event notifications.")]
		[InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
		[PropertyBehavior(true)]
		[ValidValue(0)]
		[ValidValue(1)]
		[ValidValue(2222)]
		[ValidValue(33333333)]
		[ValidValue(Int32.MaxValue)]
		public int PullEventNotificationQueueCapacity
		{
			// ReSharper disable once ConvertPropertyToExpressionBody
			get { return _pullEventNotificationQueueCapacity; }
			// Same rule as the data change capacity: negative values break the object invariant,
			// while zero up to Int32.MaxValue are valid.
			set { if (value < 0) throw new ArgumentOutOfRangeException("value"); _pullEventNotificationQueueCapacity = value; }
		}

		/// <summary>Capacity of the event pull queue for server condition changes.</summary>
		[DataMember]
		[DefaultValue(DefaultPullServerConditionChangedQueueCapacity)]
		[Description("Capacity of the event pull queue for server condition changes.")]
		[InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
		[PropertyBehavior(true)]
		[ValidValue(0)]
		[ValidValue(1)]
		[ValidValue(2222)]
		[ValidValue(33333333)]
		[ValidValue(Int32.MaxValue)]
		public int PullServerConditionChangedQueueCapacity
		{
			// ReSharper disable once ConvertPropertyToExpressionBody
			get { return _pullServerConditionChangedQueueCapacity; }
			// Same rule as the other capacities: the value must be zero or more, and
			// Int32.MaxValue is valid.
			set { if (value < 0) throw new ArgumentOutOfRangeException("value"); _pullServerConditionChangedQueueCapacity = value; }
		}

		/// <summary>Returns an object that provides the specified service.</summary>
		/// <param name="serviceType">The object that specifies the type of service object to get.</param>
		/// <returns>A service object of type <paramref name="serviceType"/>. -or- A null reference
		/// if there is no service object of type <paramref name="serviceType"/>.</returns>
		/// <remarks>
		/// <para>
		/// Overrides the <see cref="DelegatingEasyUAClient.GetService"/> method to incorporate the services provided
		/// directly by this component.
		/// </para>
		/// </remarks>
		protected override object GetService(Type serviceType)
		{
			// ReSharper disable once InvertIf
			if (serviceType == typeof(IEasyUAClientEnqueuing))
			{
				// Returns this wrapper itself so callers can reach the pull methods through the
				// service lookup even when the client is wrapped further. Other service types go
				// to the base client chain.
				return this;
			}
			// Services not provided by this component are resolved by the delegating base.
			return base.GetService(serviceType);
		}

		/// <summary>
		/// Handler for data change notifications from the base client; both sender and arguments
		/// are required.
		/// </summary>
		private void BaseClientOnDataChangeNotification([NotNull] object sender,
			[NotNull] EasyUADataChangeNotificationEventArgs dataChangeNotificationEventArgs)
		{
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(dataChangeNotificationEventArgs, "dataChangeNotificationEventArgs");
			_dataChangeNotificationEnqueuer.Push(Undelegate(dataChangeNotificationEventArgs));
		}

		private void BaseClientOnEventNotification([NotNull] object sender,
			[NotNull] EasyUAEventNotificationEventArgs eventNotificationEventArgs)
		{
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(eventNotificationEventArgs, "eventNotificationEventArgs");
			_eventNotificationEnqueuer.Push(Undelegate(eventNotificationEventArgs));
		}

		private void BaseClientOnServerConditionChanged([NotNull] object sender,
			[NotNull] EasyUAServerConditionChangedEventArgs serverConditionChangedEventArgs)
		{
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(serverConditionChangedEventArgs, "serverConditionChangedEventArgs");
			_serverConditionChangedEnqueuer.Push(Undelegate(serverConditionChangedEventArgs));
		}

		/// <summary>
		/// Handler for overflow of the data change queue; both sender and arguments are required.
		/// </summary>
		private void DataChangeNotificationEnqueuerOnOverflow([NotNull] object sender, [NotNull] EventArgs eventArgs)
		{
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
		}

		/// <summary>
		/// Handler for the clearing of a data change queue overflow; both arguments are required.
		/// </summary>
		private void DataChangeNotificationEnqueuerOnOverflowClearing([NotNull] object sender, [NotNull] EventArgs eventArgs)
		{
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
		}

		private void EventNotificationEnqueuerOnOverflow([NotNull] object sender, [NotNull] EventArgs eventArgs)
		{
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
		}

		private void EventNotificationEnqueuerOnOverflowClearing([NotNull] object sender, [NotNull] EventArgs eventArgs)
		{
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
		}

		private void ServerConditionChangedEnqueuerOnOverflow([NotNull] object sender, [NotNull] EventArgs eventArgs)
		{
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
		}

		private void ServerConditionChangedEnqueuerOnOverflowClearing([NotNull] object sender, [NotNull] EventArgs eventArgs)
		{
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
		}

		#region Object invariant

		/// <summary>Object invariant.</summary>
		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			// ReSharper disable InvocationIsSkipped
			Contract.Invariant(_dataChangeNotificationEnqueuer != null);
			Contract.Invariant(_eventNotificationEnqueuer != null);
			// All three capacities must be zero or more. Zero is the default for each queue.
			Contract.Invariant(_pullDataChangeNotificationQueueCapacity >= 0);
			Contract.Invariant(_pullEventNotificationQueueCapacity >= 0);
			Contract.Invariant(_pullServerConditionChangedQueueCapacity >= 0);
			Contract.Invariant(_serverConditionChangedEnqueuer != null);
			// ReSharper restore InvocationIsSkipped
		}

		#endregion

		#region Private methods

		/// <summary>
		/// These getters read through the public properties, so any capacity set later is the value
		/// they return.
		/// </summary>
		private int GetPullDataChangeNotificationQueueCapacity()
		{
			return PullDataChangeNotificationQueueCapacity;
		}

		private int GetPullEventNotificationQueueCapacity()
		{
			return PullEventNotificationQueueCapacity;
		}

		private int GetPullServerConditionChangedQueueCapacity()
		{
			return PullServerConditionChangedQueueCapacity;
		}

		#endregion

		#region Fields

		/// <summary>
		/// Each queue starts with a capacity of zero unless it is configured otherwise.
		/// </summary>
		public const int DefaultPullDataChangeNotificationQueueCapacity = 0;
		public const int DefaultPullEventNotificationQueueCapacity = 0;
		public const int DefaultPullServerConditionChangedQueueCapacity = 0;

		// Data change notification enqueuing and dequeuing facilities
		[NotNull]
		private readonly Enqueuer<EasyUADataChangeNotificationEventArgs> _dataChangeNotificationEnqueuer;

		// Event notification enqueuing and dequeuing facilities
		[NotNull]
		private readonly Enqueuer<EasyUAEventNotificationEventArgs> _eventNotificationEnqueuer;

		/// <summary>
		/// Backing fields for the three capacities; each must stay zero or more under the object
		/// invariant.
		/// </summary>
		private int _pullDataChangeNotificationQueueCapacity;
		private int _pullEventNotificationQueueCapacity;
		private int _pullServerConditionChangedQueueCapacity;

		// Server condition changed enqueuing and dequeuing facilities
		[NotNull]
		private readonly Enqueuer<EasyUAServerConditionChangedEventArgs> _serverConditionChangedEnqueuer;

		#endregion
	}
}
