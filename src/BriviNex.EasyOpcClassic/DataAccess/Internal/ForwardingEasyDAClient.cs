using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Internal
{

/// <summary>
/// Implements <see cref="IEasyDAClient"/> by forwarding the calls to an inner <see cref="IEasyDAClient"/>.
/// </summary>
[ComVisible(false)]
[Designable(false)]
[DisplayName("Forwarding Easy OPC-DA Client")]
public class ForwardingEasyDAClient : Object2, IEasyDAClient, IDisposable, IServiceProvider
{
	// ------------------------------------------------------------------------
	// Construction and destruction

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="innerClient">The inner client.</param>
	public ForwardingEasyDAClient([NotNull] IEasyDAClient innerClient)
	{
		// A null inner client is rejected here, before the InnerClient setter runs, so the
		// setter's own null check is never the first to fail.
		Always.RequiresNotNull(innerClient, nameof(innerClient));
		InnerClient = innerClient;
	}

	/// <summary>
	/// The finalizer passes false, so InnerDispose neither unhooks events nor disposes the inner
	/// client; those steps touch other managed objects and run only from Dispose().
	/// </summary>
	~ForwardingEasyDAClient()
	{
		Dispose(false);
	}

	/// <summary>
	/// Releases the resources used by the object.
	/// </summary>
	public void Dispose()
	{
		Dispose(true);
		// After an explicit Dispose the finalizer has nothing left to do, so it is suppressed.
		GC.SuppressFinalize(this);
	}

	[CanBeNull]
	object IServiceProvider.GetService([NotNull] Type serviceType)
	{
		Always.RequiresNotNull(serviceType, nameof(serviceType));
		// Requests made through the explicit IServiceProvider interface for IEasyDAClient are
		// answered with this wrapper, so callers never get the inner client behind it.
		if (serviceType == typeof(IEasyDAClient))
			return this;
		// Every other type goes through the virtual GetService, so overrides in derived wrappers
		// also apply to requests made through the interface.
		return GetService(serviceType);
	}

	// ------------------------------------------------------------------------
	/// <inheritdoc cref="IEasyDAClient.PullItemChangedQueueCapacity"/>
	public int PullItemChangedQueueCapacity
	{
		get => InnerClient.PullItemChangedQueueCapacity;
		set
		{
			// A negative capacity is rejected here, so the inner client only ever receives zero or
			// more.
			Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
			InnerClient.PullItemChangedQueueCapacity = value;
		}
	}

	// ------------------------------------------------------------------------
	// Properties

	/// <summary>
	/// Gets the inner OPC Data Access client.
	/// </summary>
	[Description("Inner client to which the functionality is forwarded.")]
	[DisplayName("Inner Client")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1721:PropertyNamesShouldNotMatchGetMethods", Justification = "Object2 defines 'GetInterface' method.")]
	[InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	public IEasyDAClient InnerClient
	{
		get => _innerClient;
		protected set
		{
			Always.RequiresNotNull(value, nameof(value));
			// Assigning the same instance again returns early, so no event handlers are added a
			// second time.
			if (ReferenceEquals(value, _innerClient))
				return;
			// During construction there is no previous client yet, so there is nothing to unhook.
			if (HasInnerClient())
				UnhookInnerClientEvents();
			_innerClient = value;
			// Handlers are attached after the field is assigned, so they always match the client
			// that _innerClient currently refers to.
			_innerClient.EventingFailure += InnerClientOnEventingFailure;
			_innerClient.ItemChanged += InnerClientOnItemChanged;
		}
	}

	// ------------------------------------------------------------------------

	/// <summary>
	/// Gets the OPC technologies supported.
	/// </summary>
	[Description("Gets the OPC technologies supported.")]
	[DisplayName("Supported Technologies")]
	public virtual OpcTechnologies SupportedTechnologies => InnerClient.SupportedTechnologies;

	// ------------------------------------------------------------------------
	/// <inheritdoc cref="IEasyDAClient.GetItemSubscriptionArguments"/>
	[Pure]
	[MustUseReturnValue]
	public virtual EasyDAItemSubscriptionArguments GetItemSubscriptionArguments(int handle)
	{
		return InnerClient.GetItemSubscriptionArguments(handle);
	}

	/// <inheritdoc cref="IEasyDAClient.IsKnownItemSubscriptionHandle"/>
	[Pure]
	[MustUseReturnValue]
	public virtual bool IsKnownItemSubscriptionHandle(int handle)
	{
		return InnerClient.IsKnownItemSubscriptionHandle(handle);
	}

	// ------------------------------------------------------------------------
	/// <inheritdoc cref="IEasyDAClient.ReadMultipleItems"/>
	public virtual DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
	{
		// Null elements are rejected here, so the inner client is not the first to see them.
		Always.RequiresAllNotNull(argumentsArray, nameof(argumentsArray));
		return InnerClient.ReadMultipleItems(argumentsArray);
	}

	/// <inheritdoc cref="IEasyDAClient.GetMultiplePropertyValues"/>
	public virtual ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
	{
		Always.RequiresAllNotNull(argumentsArray, nameof(argumentsArray));
		return InnerClient.GetMultiplePropertyValues(argumentsArray);
	}

	/// <inheritdoc cref="IEasyDAClient.WriteMultipleItems"/>
	public virtual OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
	{
		Always.RequiresAllNotNull(argumentsArray, nameof(argumentsArray));
		return InnerClient.WriteMultipleItems(argumentsArray);
	}

	/// <summary>
	/// Writes values of multiple OPC items.
	/// </summary>
	/// <param name="argumentsArray">Parameters for the operation.</param>
	/// <returns>An array of operation results that corresponds to the <paramref name="argumentsArray"/> parameter.</returns>
	public virtual OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
	{
		Always.RequiresAllNotNull(argumentsArray, nameof(argumentsArray));
		return InnerClient.WriteMultipleItemValues(argumentsArray);
	}

	// ------------------------------------------------------------------------
	/// <inheritdoc cref="IEasyDAClient.BrowseServers"/>
	public virtual ServerElementCollection BrowseServers([ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string location,
		OpcTechnologies technologies)
	{
		Always.RequiresNotNull(location, nameof(location));
		return InnerClient.BrowseServers(location, technologies);
	}

	/// <inheritdoc cref="IEasyDAClient.BrowseNodes"/>
	public virtual DANodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor,
		DANodeDescriptor parentNodeDescriptor, DABrowseParameters browseParameters)
	{
		Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
		Always.RequiresNotNull(parentNodeDescriptor, nameof(parentNodeDescriptor));
		Always.RequiresNotNull(browseParameters, nameof(browseParameters));
		return InnerClient.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
	}

	/// <inheritdoc cref="IEasyDAClient.BrowseAccessPaths"/>
	public virtual string[] BrowseAccessPaths(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
	{
		Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
		Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
		return InnerClient.BrowseAccessPaths(serverDescriptor, nodeDescriptor);
	}

	/// <inheritdoc cref="IEasyDAClient.BrowseProperties"/>
	public virtual DAPropertyElementCollection BrowseProperties(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
	{
		Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
		Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
		return InnerClient.BrowseProperties(serverDescriptor, nodeDescriptor);
	}

	// ------------------------------------------------------------------------
	/// <inheritdoc cref="IEasyDAClient.SubscribeMultipleItems"/>
	public virtual int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
	{
		Always.RequiresAllNotNull(itemSubscriptionArgumentsArray, nameof(itemSubscriptionArgumentsArray));
		return InnerClient.SubscribeMultipleItems(itemSubscriptionArgumentsArray);
	}

	/// <inheritdoc cref="IEasyDAClient.ChangeMultipleItemSubscriptions"/>
	public virtual void ChangeMultipleItemSubscriptions(DAHandleGroupArguments[] argumentsArray)
	{
		Always.RequiresAllNotNull(argumentsArray, nameof(argumentsArray));
		InnerClient.ChangeMultipleItemSubscriptions(argumentsArray);
	}

	/// <inheritdoc cref="IEasyDAClient.UnsubscribeMultipleItems(System.Collections.Generic.IEnumerable{int})"/>
	public virtual void UnsubscribeMultipleItems(IEnumerable<int> handlesToUnsubscribe)
	{
		Always.RequiresNotNull(handlesToUnsubscribe, nameof(handlesToUnsubscribe));
		InnerClient.UnsubscribeMultipleItems(handlesToUnsubscribe);
	}

	/// <inheritdoc cref="IEasyDAClient.UnsubscribeAllItems()"/>
	public virtual void UnsubscribeAllItems()
	{
		InnerClient.UnsubscribeAllItems();
	}
	
	// ------------------------------------------------------------------------
	/// <inheritdoc cref="IEasyDAClient.PullMultipleItemChanges"/>
	[Throws(typeof(ArgumentOutOfRangeException))]
	public virtual EasyDAItemChangedEventArgs[] PullMultipleItemChanges([ValueLimits(1, int.MaxValue)] int maximumCount, [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
	{
		// maximumCount must be at least 1, as stated by the ValueLimits attribute.
		Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1, nameof(maximumCount));
		// Valid timeouts run from -1 upward, as stated by the ValueLimits attribute on
		// millisecondsTimeout.
		Always.Requires<ArgumentOutOfRangeException>(BaseLib.Threading.Utilities.TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));
		return InnerClient.PullMultipleItemChanges(maximumCount, millisecondsTimeout);
	}


	// ------------------------------------------------------------------------
	// Events

	/// <summary>
	/// Raised for every significant change in an OPC item subscribed to by the <see cref="SubscribeItem(string,EasyDAItemChangedEventHandler)"/> method or its relatives.
	/// </summary>
	[Description("Raised for every significant change in an OPC item subscribed to by the SubscribeItem method.")]
	[DisplayName("Item Changed")]
	[field: NonSerialized]
	public event EasyDAItemChangedEventHandler ItemChanged;

	/// <summary>
	/// Occurs when a failure of the eventing infrastructure occurs.
	/// </summary>
	[Description("Raised when a failure in the eventing infrastructure occurs.")]
	[DisplayName("Eventing Failure")]
	[field: NonSerialized]
	public event FailureEventHandler EventingFailure;

	// ------------------------------------------------------------------------

	/// <summary>
	/// Returns a string that represents the current object.
	/// </summary>
	/// <returns>
	/// A string that represents the current object.
	/// </returns>
	/// <filterpriority>2</filterpriority>
	public override string ToString()
	{
		return $"{GetType().Name}";
	}

	// ------------------------------------------------------------------------
	// Protected members

	// ------------------------------------------------------------------------
	/// <summary>
	/// Performs application-defined tasks associated with freeing,
	/// releasing, or resetting unmanaged resources.
	/// </summary>
	protected virtual void Dispose(bool disposing)
	{
		// The _disposed flag makes repeated Dispose calls, or a finalizer run after Dispose, do
		// nothing.
		if (!_disposed)
		{
			// The flag is set only after InnerDispose returns, so if InnerDispose throws, a later
			// call will try again.
			InnerDispose(disposing);
			_disposed = true;
		}
	}

	/// <summary>
	/// Disposes the inner client.
	/// </summary>
	protected virtual void DisposeInnerClient()
	{
		// The wrapper owns the inner client, and disposing the wrapper disposes the inner client
		// too.
		(InnerClient as IDisposable)?.Dispose();
	}

	/// <summary>
	/// Gets the service.
	/// </summary>
	/// <param name="serviceType">Type of the service.</param>
	/// <returns></returns>
	[CanBeNull]
	protected virtual object GetService([NotNull] Type serviceType)
	{
		Always.RequiresNotNull(serviceType, nameof(serviceType));

		// IDisposable and IEasyDAClient resolve to this wrapper, so disposal and calls pass
		// through its overrides.
		if (serviceType == typeof(IDisposable))
			return this;
		if (serviceType == typeof(IEasyDAClient))
			return this;
		return InnerClient.GetService(serviceType);
	}

	// ------------------------------------------------------------------------
	/// <summary>
	/// Inner client eventing failure.
	/// </summary>
	/// <param name="sender">The sender.</param>
	/// <param name="failureEventArgs">The <see cref="FailureEventArgs"/> instance containing the event data.</param>
	protected virtual void InnerClientOnEventingFailure([NotNull] object sender, [NotNull] FailureEventArgs failureEventArgs)
	{
		Always.RequiresNotNull(sender, nameof(sender));
		Always.RequiresNotNull(failureEventArgs, nameof(failureEventArgs));
		// The event is raised again with this wrapper as the sender; the sender passed in from the
		// inner client is dropped.
		InvokeEventingFailureEventHandler(EventingFailure, failureEventArgs);
	}

	/// <summary>
	/// Client item changed.
	/// </summary>
	/// <param name="sender">The sender.</param>
	/// <param name="itemChangedEventArgs">The <see cref="EasyDAItemChangedEventArgs"/> instance containing the event data.</param>
	protected virtual void InnerClientOnItemChanged([NotNull] object sender, [NotNull] EasyDAItemChangedEventArgs itemChangedEventArgs)
	{
		Always.RequiresNotNull(sender, nameof(sender));
		Always.RequiresNotNull(itemChangedEventArgs, nameof(itemChangedEventArgs));
		// Subscribers see this wrapper as the sender, not the inner client.
		InvokeItemChangedEventHandler(ItemChanged, itemChangedEventArgs);
	}

	/// <summary>
	/// Called when inner client is being disposed.
	/// </summary>
	protected virtual void InnerDispose(bool disposing)
	{
		if (disposing)
		{
			// Events are unhooked before the inner client is disposed, so no late event arrives at
			// a disposed wrapper.
			UnhookInnerClientEvents();
			DisposeInnerClient();
		}
	}

	/// <summary>
	/// Raises the <see cref="EventingFailure"/> event.
	/// </summary>
	/// <param name="eventingFailureEventHandler">The event handler to additionally invoke inside the method, or <c>null</c>.</param>
	/// <param name="failureEventArgs">The <see cref="FailureEventArgs"/> instance containing the event data.</param>
	protected virtual void InvokeEventingFailureEventHandler([CanBeNull] FailureEventHandler eventingFailureEventHandler,
		[NotNull] FailureEventArgs failureEventArgs)
	{
		Always.RequiresNotNull(failureEventArgs, nameof(failureEventArgs));
		if (eventingFailureEventHandler != null)
			eventingFailureEventHandler(this, failureEventArgs);
	}

	/// <summary>
	/// Invokes the <see cref="ItemChanged"/> event handler, and the event handler provided as an operation argument.
	/// </summary>
	protected void InvokeItemChangedEventAndCallback([NotNull] EasyDAItemChangedEventArgs itemChangedEventArgs)
	{
		Always.RequiresNotNull(itemChangedEventArgs, nameof(itemChangedEventArgs));
		// The class-level ItemChanged event is invoked first, then the callback carried in the
		// subscription arguments.
		InvokeItemChangedEventHandler(ItemChanged, itemChangedEventArgs);
		InvokeItemChangedEventHandler(itemChangedEventArgs.Arguments.Callback, itemChangedEventArgs);
	}

	/// <summary>
	/// Raises the <see cref="ItemChanged"/> event.
	/// </summary>
	/// <param name="itemChangedEventHandler">The event handler to additionally invoke inside the method, or <c>null</c>.</param>
	/// <param name="itemChangedEventArgs">The <see cref="EasyDAItemChangedEventArgs"/> instance containing the event data.</param>
	protected virtual void InvokeItemChangedEventHandler([CanBeNull] EasyDAItemChangedEventHandler itemChangedEventHandler,
		[NotNull] EasyDAItemChangedEventArgs itemChangedEventArgs)
	{
		Always.RequiresNotNull(itemChangedEventArgs, nameof(itemChangedEventArgs));
		if (itemChangedEventHandler != null)
			itemChangedEventHandler(this, itemChangedEventArgs);
	}

	// ------------------------------------------------------------------------

	private bool HasInnerClient()
	{
		// The field is null only while the constructor is still running, before the first
		// assignment.
		return _innerClient != null;
	}

	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}

	/// <summary>
	/// Must be called only while _innerClient is non-null.
	/// </summary>
	private void UnhookInnerClientEvents()
	{
		_innerClient.EventingFailure -= InnerClientOnEventingFailure;
		_innerClient.ItemChanged -= InnerClientOnItemChanged;
	}

	// ------------------------------------------------------------------------

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private IEasyDAClient _innerClient;

	/// <summary>
	/// Accessed only from Dispose(bool); no lock guards it.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool _disposed;
}

}
