using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.Engine;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.EasyDAClientServiceReference;
using BriviNex.EasyOpc.Implementations.Service.Internal;

namespace BriviNex.EasyOpc.Implementations.Service.DataAccess
{
	#region Class WcfEasyDAClient

	/// <summary>
	/// Easy OPC&#174;-DA Client, implemented using a WCF service client.
	/// </summary>
	internal class WcfEasyDAClient : IDisposable, IEasyDAClient, IServiceProvider, IEasyDAClientConsumption, IEasyDAClientEnqueuing,
		IEasyDAClientSettings
	{
		#region Construction

		/// <summary>
		/// Initializes a new instance of the <see cref="WcfEasyDAClient"/> class.
		/// </summary>
		public WcfEasyDAClient([NotNull] EndpointDescriptor providerEndpointDescriptor
			) : this(Check.PassThroughNonNull(providerEndpointDescriptor, nameof(providerEndpointDescriptor)), DefaultClientBinding)
		{
		}

		/// <summary>
		/// Lock object that serializes connection setup and guards the cached client and the
		/// failure state.
		/// </summary>
		[NotNull] private readonly object _serialize = new object();

		/// <summary>
		/// Initializes a new instance of the <see cref="WcfEasyDAClient"/> class.
		/// </summary>
		/// <param name="providerEndpointDescriptor">
		///   A <see cref="EndpointDescriptor">EndpointDescriptor</see> object
		///   that specifies the endpoint address to which to connect.
		/// </param>
		/// <param name="clientBinding">The binding used to communicate with the endpoint.</param>
		public WcfEasyDAClient([NotNull] EndpointDescriptor providerEndpointDescriptor, [NotNull] Binding clientBinding)
		{
			// The binding is stored as given and used only when the client is first created;
			// setting ClientBinding after connection does not affect the existing client.
			_providerEndpointDescriptor = providerEndpointDescriptor;
			_clientBinding = clientBinding;
			// The retrial period starts at DefaultConnectionRetrialPeriod, 30000 ms.
			ConnectionRetrialPeriod = DefaultConnectionRetrialPeriod;
		}

		/// <summary>
		/// Finalizes an instance of the <see cref="WcfEasyDAClient"/> class.
		/// </summary>
		~WcfEasyDAClient()
		{
			Dispose(false);
		}

		#endregion

		#region Public Static Properties

		/// <summary>
		/// Gets the value of <see cref="ClientBinding"/> that is set in the initial instances.
		/// </summary>
		[NotNull]
		public static Binding DefaultClientBinding
		{
			// A new binding is built on every read, so instances never share or mutate one common
			// binding object. Security is off, messages use binary encoding, WebSockets are never
			// used, and the receive limit is Int32.MaxValue so large result arrays are not
			// rejected.
			get
			{
				return new NetHttpBinding(BasicHttpSecurityMode.None, true)
					       {
						       MaxReceivedMessageSize = Int32.MaxValue,
						       MessageEncoding = NetHttpMessageEncoding.Binary,
						       WebSocketSettings = {TransportUsage = WebSocketTransportUsage.Never},
					       };
			}
		}

		#endregion

		#region Private Static Methods

		private static void CheckResult([CanBeNull] Object value)
		{
		}

		[UsedImplicitly]
		private static void ClassInvariant()
		{
		}

		[NotNull]
		private static ProcedureCallException CreateProcedureCallException([NotNull] CommunicationException communicationException)
		{
			return new ProcedureCallException(Resource1.ServiceEasyDAClient_CreateProcedureCallException_CommunicationException,
				communicationException);
		}

		[NotNull]
		private static ProcedureCallException CreateProcedureCallException([NotNull] Exception exception)
		{
			return new ProcedureCallException(Resource1.ServiceEasyDAClient_CreateProcedureCallException_Exception, exception);
		}

		[NotNull]
		private static ProcedureCallException CreateProcedureCallException([NotNull] ResultException resultException)
		{
			return new ProcedureCallException(Resource1.ServiceEasyDAClient_CreateProcedureCallException_ResultException, resultException);
		}

		[NotNull]
		private static ProcedureCallException CreateProcedureCallException([NotNull] TimeoutException timeoutException)
		{
			return new ProcedureCallException(
				Resource1.ServiceEasyDAClient_CreateProcedureCallException_TimeoutException, timeoutException);
		}

		#endregion

		#region IDisposable Members

		/// <summary>
		/// Releases resources used by this object.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			// Finalization is suppressed once resources have been released deterministically.
			GC.SuppressFinalize(this);
		}

		#endregion

		#region IServiceProvider Members

		/// <summary>
		/// Gets the service object of the specified type.
		/// </summary>
		/// <param name="serviceType">
		/// An object that specifies the type of service object to get.
		/// </param>
		/// <returns>
		/// A service object of type <paramref name="serviceType"/>, or null if there is no service object
		/// of type <paramref name="serviceType"/>.
		/// </returns>
		[CanBeNull]
		Object IServiceProvider.GetService([NotNull] Type serviceType)
		{
			// Only this instance's own interfaces are served; any other type yields null.
			if (serviceType == typeof (IDisposable))
				return this;
			if (serviceType == typeof (IEasyDAClient))
				return this;
			if (serviceType == typeof (IEasyDAClientConsumption))
				return this;
			if (serviceType == typeof (IEasyDAClientEnqueuing))
				return this;
			if (serviceType == typeof (IEasyDAClientSettings))
				return this;
			return null;
		}

		#endregion

		#region IEasyDAClientConsumption Members

		#region Public Properties

		/// <summary>
		/// Handle ranges specific to this client (<b>Int32Range</b>[]).
		/// </summary>
		/// <remarks>
		/// <para>
		/// A <b>handle</b> is assigned to a subscribed item, and can be used afterwards
		/// in place of item descriptor to identify the subscribed item.
		/// </para>
		/// </remarks>
		public IEnumerable<Int32Range> HandleRanges
		{
			get { return Call(providerClient => providerClient.HandleRanges); }
		}

		/// <summary>
		/// <b>OpcTechnologies</b> supported at this level.
		/// </summary>
		public OpcTechnologies SupportedTechnologies
		{
			get { return Call(providerClient => providerClient.SupportedTechnologies); }
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Returns a value indicating whether the given value of handle belongs to some active item subscription.
		/// </summary>
		/// <returns>
		/// True if the given value of handle belongs to some active item subscription.
		/// </returns>
		/// <param name="handle">A handle to query.</param>
		public bool IsKnownItemSubscriptionHandle(int handle)
		{
			return Call(providerClient => providerClient.IsKnownItemSubscriptionHandle(handle));
		}

		/// <summary>
		/// Reads values and other data about multiple items specified by their descriptors.
		/// </summary>
		/// <returns>An array of <see cref="DAVtqResult"/> objects.</returns>
		/// <param name="argumentsArray">An array of <see cref="DAReadItemArguments"/> to identify item and specify behavior.</param>
		[NotNull]
		public DAVtqResult[] ReadMultipleItems([NotNull] DAReadItemArguments[] argumentsArray)
		{
			return CallNotNull(providerClient => providerClient.ReadMultipleItems(argumentsArray));
		}

		/// <summary>
		/// Reads values of multiple items, without other information else than (possibly) an error.
		/// </summary>
		/// <returns>An array of <see cref="ValueResult"/> objects.</returns>
		/// <param name="argumentsArray">An array of <see cref="DAReadItemArguments"/> to identify item and specify behavior.</param>
		[NotNull]
		public ValueResult[] ReadMultipleItemValues([NotNull] DAReadItemArguments[] argumentsArray)
		{
			return CallNotNull(providerClient => providerClient.ReadMultipleItemValues(argumentsArray));
		}

		/// <summary>
		/// Reads values of multiple properties of multiple items.
		/// </summary>
		/// <returns>An array of <b>ValueResult</b> objects.</returns>
		[NotNull]
		public ValueResult[] GetMultiplePropertyValues([NotNull] DAPropertyArguments[] argumentsArray)
		{
			return CallNotNull(providerClient => providerClient.GetMultiplePropertyValues(argumentsArray));
		}

		/// <summary>
		/// Writes data to multiple items specified by their descriptors.
		/// </summary>
		/// <returns>An array of <see cref="OperationResult"/> objects.</returns>
		[NotNull]
		public OperationResult[] WriteMultipleItems([NotNull] DAItemVtqArguments[] argumentsArray)
		{
			return CallNotNull(providerClient => providerClient.WriteMultipleItems(argumentsArray));
		}

		/// <summary>
		/// Writes values to multiple items specified by their descriptors.
		/// </summary>
		/// <returns>An array of <see cref="OperationResult"/> objects.</returns>
		[NotNull]
		public OperationResult[] WriteMultipleItemValues([NotNull] DAItemValueArguments[] argumentsArray)
		{
			return CallNotNull(providerClient => providerClient.WriteMultipleItemValues(argumentsArray));
		}

		/// <summary>
		/// Returns a collection of OPC DA servers available on specific network node.
		/// </summary>
		/// <returns>
		/// A <see cref="ServerElementCollection"/> representing OPC DA servers available on specific network node.
		/// </returns>
		/// <param name="location">
		/// The remote machine <b>Location</b> (hostname, domain name, IP address), or <b>null</b> (<b>Nothing</b> in VB) for the local machine.
		/// </param>
		/// <param name="technologies">The technologies of servers to browse for.</param>
		public ServerElementCollection BrowseServers(string location, OpcTechnologies technologies)
		{
			return CallNotNull(providerClient => providerClient
				.BrowseServers(location, technologies)
				);
		}

		/// <summary>
		/// Returns a collection of <see cref="DANodeElement"/> objects, representing nodes in the address
		/// space of an OPC DA server.
		/// </summary>
		/// <returns>
		/// A collection of <see cref="DANodeElement"/> objects, representing nodes in the address
		/// space of an OPC DA server.
		/// </returns>
		/// <param name="serverDescriptor"><see cref="ServerDescriptor"/> specifying the OPC DA server.</param>
		/// <param name="parentNodeDescriptor">
		///   <see cref="DANodeDescriptor"/> specifying the node with which to start the browsing operation.
		/// </param>
		/// <param name="browseParameters">Parameters of the browsing operation.</param>
		[NotNull]
		public DANodeElementCollection BrowseNodes([NotNull] ServerDescriptor serverDescriptor,
			DANodeDescriptor parentNodeDescriptor, DABrowseParameters browseParameters)
		{
			// The returned elements are copied into a new DANodeElementCollection, and a null from
			// the service is rejected before that.
			return new DANodeElementCollection(CallNotNull(providerClient =>
				providerClient.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters)
				));
		}

		/// <summary>
		/// Returns the <b>access paths</b> of a node in the address space of an OPC DA server.
		/// </summary>
		/// <returns>
		/// An array of strings with the <b>access paths</b> of a node in the address space of an OPC DA server.
		/// </returns>
		/// <param name="serverDescriptor"><b>ServerDescriptor</b> specifying the OPC DA server.</param>
		/// <param name="nodeDescriptor"><b>NodeDescriptor</b> specifying the node.</param>
		[NotNull]
		public string[] BrowseAccessPaths([NotNull] ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
		{
			return CallNotNull(providerClient =>
				providerClient.BrowseAccessPaths(serverDescriptor, nodeDescriptor)
				);
		}

		/// <summary>
		/// Returns a collection of <b>DAPropertyElement</b> objects representing <b>property</b> objects of a node in the address space of an OPC DA server.
		/// </summary>
		/// <returns>
		/// A collection of <b>DAPropertyElement</b> objects representing <b>property</b> objects of a node in the address space of an OPC DA server.
		/// </returns>
		/// <param name="serverDescriptor"><b>ServerDescriptor</b> specifying the OPC DA server.</param>
		/// <param name="nodeDescriptor"><b>DANodeDescriptor</b> specifying the node.</param>
		[NotNull]
		public DAPropertyElementCollection BrowseProperties([NotNull] ServerDescriptor serverDescriptor,
			DANodeDescriptor nodeDescriptor)
		{
			return CallNotNull(providerClient =>
				providerClient.BrowseProperties(serverDescriptor, nodeDescriptor)
				);
		}

		/// <summary>
		/// Subscribes several items.
		/// </summary>
		/// <returns>An array of handles for the item subscriptions.</returns>
		/// <param name="itemSubscriptionArgumentsArray">
		/// An array of <see cref="EasyDAItemSubscriptionArguments"/> to define behavior of each item subscription.
		/// </param>
		[NotNull]
		public int[] SubscribeMultipleItems([NotNull] EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
		{
			return CallNotNull(providerClient =>
				providerClient.SubscribeMultipleItems(itemSubscriptionArgumentsArray)
				);
		}

		/// <summary>
		/// Modifies subscriptions for multiple items.
		/// </summary>
		public void ChangeMultipleItemSubscriptions([NotNull] DAHandleGroupArguments[] argumentsArray)
		{
			Call(providerClient =>
				providerClient.ChangeMultipleItemSubscriptions(argumentsArray)
				);
		}

		/// <summary>
		/// Unsubscribes items, by enumerating their handles.
		/// </summary>
		public void UnsubscribeMultipleItems(IEnumerable<int> handlesToUnsubscribe)
		{
			// The handles are materialized into an array before sending, because the service
			// contract takes an array and the enumeration must not be run lazily on the remote
			// side. A null sequence throws here.
			Call(providerClient =>
				providerClient.UnsubscribeMultipleItems(handlesToUnsubscribe.ToArray())
				);
		}

		/// <summary>
		/// Unsubscribes all items&#151;&#151;i.e., terminates all subscriptions so far opened
		/// by the Easy Client.
		/// </summary>
		public void UnsubscribeAllItems()
		{
			Call(providerClient => providerClient.UnsubscribeAllItems());
		}

		/// <summary>
		/// Pulls ItemChanged event argument from the queue, possibly waiting until one becomes available.
		/// </summary>
		/// <returns>
		/// <see cref="EasyDAItemChangedEventArgs">EasyDAItemChangedEventArgs</see> object that was the first object found
		/// in the queue, or <b>null</b> if no item was found in the queue for the duration given by <paramref name="millisecondsTimeout"/> parameter.
		/// </returns>
		/// <param name="millisecondsTimeout">
		/// Specifies the number of milliseconds to wait in case that there are no events
		/// in the queue.
		/// </param>
		public EasyDAItemChangedEventArgs PullItemChanged(int millisecondsTimeout)
		{
			// Null is a normal result when nothing arrives within the timeout, so Call is used
			// rather than CallNotNull.
			return Call(providerClient => providerClient.PullItemChanged(millisecondsTimeout));
		}

		/// <summary>
		/// Pulls <b>ItemChanged</b> event arguments from the queue; waits up to a specified
		/// number of milliseconds if no item changed events are present.
		/// </summary>
		/// <returns>
		/// An array of <b>EasyDAItemChangedEventArgs</b> objects that were found in the queue.
		/// </returns>
		/// <param name="millisecondsTimeout">
		/// Specifies the number of milliseconds to wait in case that there are no events
		/// in the queue.
		/// </param>
		public EasyDAItemChangedEventArgs[] PullMultipleItemChanges(int millisecondsTimeout)
		{
			// The service may return null here as well; this method passes that through.
			return Call(providerClient => providerClient.PullMultipleItemChanges(millisecondsTimeout));
		}

		#endregion

		#region Public Events

		/// <summary>
		/// Event that is raised when one or several items subscribed for notification(s) change.
		/// </summary>
		[field: NonSerialized]
		public event EasyDAItemChangedEventHandler ItemChanged;

		/// <summary>
		/// Event that is raised when a failure occurs in event delivery machinery.
		/// </summary>
		[field: NonSerialized]
		public event FailureEventHandler EventingFailure;

		#endregion

		#endregion

		#region IEasyDAClientSettings Members

		/// <summary>
		/// Gets or sets value of the Client's binding.
		/// Defaults to <see cref="DefaultClientBinding"/>.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		public Binding ClientBinding
		{
			get { return _clientBinding; }
			set { _clientBinding = value; }
		}

		/// <summary>
		/// Gets or sets the period (in milliseconds) during which a failed connection is not retried.
		/// Defaults to <see cref="DefaultConnectionRetrialPeriod"/>.
		/// </summary>
		public int ConnectionRetrialPeriod
		{
			get { return _connectionRetrialPeriod; }
			set { _connectionRetrialPeriod = value; }
		}

		/// <summary>
		/// Event that is raised when a failure occurs to the communication channel.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler ConnectionFaulted;

		/// <summary>
		///   Gets or sets capacity of the internal <i>ItemChanged</i> event queue.
		/// </summary>
		public int PullItemChangedQueueCapacity
		{
			get { return Call(providerClient => providerClient.PullItemChangedQueueCapacity); }
			// Settings are stored on the service side, so each get or set is a remote call that
			// connects first and may throw ProcedureCallException.
			set { Call(providerClient => providerClient.PullItemChangedQueueCapacity = value); }
		}

		/// <summary>
		/// Instance parameters to use for this Client.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		public EasyDAInstanceParameters InstanceParameters
		{
			// Reading these settings requires a non-null object; a null from the service is
			// reported as an error.
			get { return CallNotNull(providerClient => providerClient.InstanceParameters); }
			set { Call(providerClient => providerClient.InstanceParameters = value); }
		}

		/// <summary>
		/// Parameters used when the Client is isolated.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		public EasyDAAdaptableParameters IsolatedParameters
		{
			get { return CallNotNull(providerClient => providerClient.IsolatedParameters); }
			set { Call(providerClient => providerClient.IsolatedParameters = value); }
		}

		/// <summary>
		/// Specifies whether the Client is to be isolated from others.
		/// </summary>
		public bool Isolated
		{
			get { return Call(providerClient => providerClient.Isolated); }
			set { Call(providerClient => providerClient.Isolated = value); }
		}

		#endregion

		#region Private Methods

		#region Dispose

		/// <summary>
		/// Safe to call more than once; only the first call has any effect. From the finalizer
		/// (disposing false) the provider client is not touched, because it may already have been
		/// finalized.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!_disposed)
			{
				if (disposing) // release managed resources
				{
					// Without a prior successful connection there is nothing to release.
					if (_providerClient != null)
					{
						((IDisposable)_providerClient).Dispose();
					}
				}
				_disposed = true;
			}
		}

		#endregion

		/// <summary>
		/// Adapts an action to the Func-based Call; the returned 0 is only a placeholder result and
		/// is never read.
		/// </summary>
		private void Call([NotNull] Action<EasyDAClientProviderClient> performAction)
		{
			Call<Object>(providerClient =>
			{
				performAction(providerClient);
				return 0;
			}
				);
		}

		/// <summary>
		/// Single path for every remote call: connect, invoke, turn communication and timeout
		/// failures into ProcedureCallException, then check non-null results. Connect failures
		/// already arrive as ProcedureCallException and are not wrapped again. A null result is
		/// returned as is; callers that need a value use CallNotNull.
		/// </summary>
		[CanBeNull]
		private TResult Call<TResult>([NotNull] Func<EasyDAClientProviderClient, TResult> callFunction)
		{
			var providerClient = ConnectProviderClient();

			// For exceptions related to communication, wrap them by procedure exceptions.
			TResult callResult;
			try
			{
				callResult = callFunction(providerClient);
			}
			catch (CommunicationException communicationException)
			{
				throw CreateProcedureCallException(communicationException);
			}
			catch (TimeoutException timeoutException)
			{
				throw CreateProcedureCallException(timeoutException);
			}

			// Check results in a uniform way.
			if (callResult != null)
			{
				try
				{
					CheckResult(callResult);
				}
				catch (ResultException resultException)
				{
					throw CreateProcedureCallException(resultException);
				}
			}
			return callResult;
		}

		/// <summary>
		/// For operations whose result must exist: a null result is reported as a
		/// ProcedureCallException wrapping a ResultException that names the expected type, e.g.
		/// "Result of type 'System.String[]' must not be null."
		/// </summary>
		[NotNull]
		private TResult CallNotNull<TResult>([NotNull] Func<EasyDAClientProviderClient, TResult> callFunction)
			where TResult : class
		{
			var result = Call(callFunction);
			if (result == null)
				throw CreateProcedureCallException(new ResultException(
					String.Format(CultureInfo.CurrentCulture, "Result of type '{0}' must not be null.", typeof (TResult))));
			return result;
		}


		[NotNull]
		private Binding CreateBinding()
		{
			return ClientBinding;
		}

		[NotNull]
		private EasyDAClientProviderClient CreateProviderClient([NotNull] EndpointAddress endpointAddress)
		{
			return new EasyDAClientProviderClient(CreateBinding(), endpointAddress);
		}

		private void CommunicationObjectOnFaulted([NotNull] Object sender, [NotNull] EventArgs eventArgs)
		{
			// A new empty EventArgs is raised with the faulting channel as sender. The faulted
			// cached client is released here, so the next call connects again.
			lock (_serialize)
			{
				if (_providerClient != null &&
				    ((ICommunicationObject)_providerClient).State == CommunicationState.Faulted)
				{
					((ICommunicationObject)_providerClient).Faulted -= CommunicationObjectOnFaulted;
					((ICommunicationObject)_providerClient).Abort();
					_providerClient = null;
				}
			}
			ConnectionFaulted?.Invoke(sender, new EventArgs());
		}

		/// <summary>
		/// Connects lazily on first use and then always returns the same cached client, under one
		/// lock so concurrent first calls create only one client. A cached client that faults is
		/// dropped by the Faulted handler, so the next call creates a new one.
		/// </summary>
		[NotNull]
		private EasyDAClientProviderClient ConnectProviderClient()
		{
			lock (_serialize)
			{
				if (_providerClient != null)
					return _providerClient;

				// We are connecting; if we are in the "connection wait period", throw the exception immediately.
				if (_providerClientConnectException != null &&
				    !TimePlus.IsIntervalOver(_providerClientConnectExceptionTick, ConnectionRetrialPeriod))
					throw _providerClientConnectException;

				EasyDAClientProviderClient providerClient;
				try
				{
					providerClient = InternalConnectProviderClient();
				}
				catch (ProcedureCallException connectException)
				{
					// Only ProcedureCallException is remembered for the retrial period; any other
					// exception from connecting passes through and the next call tries again at
					// once.
					_providerClientConnectException = connectException;
					// The tick is a wrapping 32-bit millisecond count, so the elapsed-time test is
					// left to TimePlus.IsIntervalOver rather than a plain comparison.
					_providerClientConnectExceptionTick = Environment.TickCount;
					throw;
				}

				// A successful connect clears the failure state so that a later failure starts a
				// fresh retrial period.
				_providerClientConnectException = null;
				_providerClientConnectExceptionTick = 0;
				_providerClient = providerClient;
				((ICommunicationObject)_providerClient).Faulted += CommunicationObjectOnFaulted;
				return providerClient;
			}
		}

		/// <summary>
		/// Address conversion is done here so that a malformed endpoint URI is reported as
		/// ProcedureCallException, which lets ConnectProviderClient remember it for the retrial
		/// period like any other connect failure.
		/// </summary>
		[NotNull]
		private EasyDAClientProviderClient InternalConnectProviderClient()
		{
			EndpointAddress endpointAddress;
			try
			{
				endpointAddress = _providerEndpointDescriptor.ToEndpointAddress();
			}
			catch (UriFormatException uriFormatException)
			{
				throw CreateProcedureCallException(uriFormatException);
			}

			// Creating the client object does not itself contact the service; transport errors
			// surface on the first actual call inside Call.
			return CreateProviderClient(endpointAddress);
		}

		#region Object invariant.

		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}

		#endregion

		#endregion

		#region Public Constants

		/// <summary>
		/// The default value of <see cref="ConnectionRetrialPeriod">ConnectionRetrialPeriod</see> property.
		/// </summary>
		public const int DefaultConnectionRetrialPeriod = 30000;

		#endregion

		#region Private Fields

		[NotNull] [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Binding _clientBinding;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _connectionRetrialPeriod;
		private bool _disposed;

		/// <summary>
		/// Underlying <b>EasyDAClientProviderClient</b> object instance used internally for communication.
		/// </summary>
		[CanBeNull] private EasyDAClientProviderClient _providerClient;

		/// <summary>
		/// EndpointDescriptor object, specifying connection endpoint of the underlying provider client object.
		/// </summary>
		[NotNull] private readonly EndpointDescriptor _providerEndpointDescriptor;

		/// <summary>
		/// Exception caught in <see cref="ConnectProviderClient"/>, if any. Retained to prevent
		/// connection attempts for period specified by <see cref="ConnectionRetrialPeriod"/> property.
		/// </summary>
		[CanBeNull] private Exception _providerClientConnectException;

		/// <summary>
		/// <see cref="Environment.TickCount"/> at which the <see cref="_providerClientConnectException"/> was caught.
		/// </summary>
		private int _providerClientConnectExceptionTick;

		#endregion
	}

	#endregion
}
