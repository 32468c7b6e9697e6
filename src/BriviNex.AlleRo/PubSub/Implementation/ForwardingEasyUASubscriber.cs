using System;
using System.ComponentModel;
using System.Diagnostics;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;

namespace BriviNex.EasyOpc.UA.PubSub.Implementation;

/// <summary>
/// A class that is used as a base class for an AlleRo Subscriber that forwards its functionality
/// to an inner (enclosed) subscriber provided in constructor.
/// </summary>
[DisplayName("Forwarding AlleRo Subscriber")]
internal class ForwardingEasyUASubscriber : IEasyUASubscriber,
	IDisposable, IServiceProvider
{
	// Dispose() calls Dispose(true)
	public void Dispose()
	{
		// Dispose(true) runs before SuppressFinalize, so the finalizer is skipped only once
		// managed cleanup has been attempted; if Dispose throws, the finalizer still runs later
		// with disposing false.
		this.Dispose(true);
		GC.SuppressFinalize(this);
	}

	[Description("Inner subscriber to which the functionality is delegated.")]
	[DisplayName("Inner Subscriber")]
	[InvalidValue((string?)null, typeof(ArgumentNullException))]
	[NotNull]
	public IEasyUASubscriber InnerSubscriber
	{
		get => this._innerSubscriber;
		protected set
		{
			// Reassigning the same subscriber returns early; otherwise its handlers would be
			// unhooked and then hooked again, with no net change.
			if (ReferenceEquals(value, this._innerSubscriber))
				return;

			// Clean up from an existing inner subscriber
			if (this.HasInnerSubscriber())
				this.UnhookInnerSubscriberEvents();

			// Start using the new inner subscriber
			this._innerSubscriber = value;
			// Every handler subscribed here must be removed in UnhookInnerSubscriberEvents; a
			// handler left attached keeps this wrapper reachable from the inner subscriber and
			// forwards its events after a swap.
			this._innerSubscriber.DataSetMessage += this.InnerSubscriberOnDataSetMessage;
			this._innerSubscriber.EventingFailure += this.InnerSubscriberOnEventingFailure;
			this._innerSubscriber.ResolverAccess += this.InnerSubscriberOnResolverAccess;
			this._innerSubscriber.SubscriptionResolved += this.InnerSubscriberOnSubscriptionResolved;
		}
	}

	// Read/write members

	public int PullDataSetMessageQueueCapacity
	{
		// The queue capacities are not stored here; reading or writing them always goes straight
		// to the current inner subscriber.
		get => this._innerSubscriber.PullDataSetMessageQueueCapacity;
		set => this._innerSubscriber.PullDataSetMessageQueueCapacity = value;
	}

	public int PullResolverAccessQueueCapacity
	{
		get => this._innerSubscriber.PullResolverAccessQueueCapacity;
		set => this._innerSubscriber.PullResolverAccessQueueCapacity = value;
	}

	public int PullSubscriptionResolvedQueueCapacity
	{
		get => this._innerSubscriber.PullSubscriptionResolvedQueueCapacity;
		set => this._innerSubscriber.PullSubscriptionResolvedQueueCapacity = value;
	}

	// Methods

	public virtual void ChangeDataSetSubscription(EasyUADataSetSubscriptionChangeArguments dataSetSubscriptionChangeArguments)
	{
		this._innerSubscriber.ChangeDataSetSubscription(dataSetSubscriptionChangeArguments);
	}

	/// <summary>
	/// The explicit IServiceProvider entry asks for an optional service, so an unknown type gives
	/// null rather than an exception.
	/// </summary>
	[CanBeNull]
	object? IServiceProvider.GetService([NotNull] Type serviceType) =>
		this.GetService(serviceType, false);

	public virtual EasyUASubscribeDataSetArguments GetSubscribeDataSetArguments(int dataSetHandle)
	{
		return this._innerSubscriber.GetSubscribeDataSetArguments(dataSetHandle);
	}

	public virtual bool IsKnownDataSetSubscriptionHandle(int dataSetHandle)
	{
		// This goes through the property rather than the field; both read the same field.
		return this.InnerSubscriber.IsKnownDataSetSubscriptionHandle(dataSetHandle);
	}

	public virtual EasyUASubscribeDataSetArgumentsDictionary GetSubscribeDataSetArgumentsDictionary()
	{
		return this._innerSubscriber.GetSubscribeDataSetArgumentsDictionary();
	}

	[Throws(typeof(ArgumentOutOfRangeException))]
	public virtual EasyUADataSetMessageEventArgs[] PullMultipleDataSetMessages([ValueLimits(1, int.MaxValue)] int maximumCount, [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
	{
		return this._innerSubscriber.PullMultipleDataSetMessages(maximumCount, millisecondsTimeout);
	}

	[Throws(typeof(ArgumentOutOfRangeException))]
	public virtual EasyUAResolverAccessEventArgs[] PullMultipleResolverAccesses([ValueLimits(1, int.MaxValue)] int maximumCount, [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
	{
		return this._innerSubscriber.PullMultipleResolverAccesses(maximumCount, millisecondsTimeout);
	}

	[Throws(typeof(ArgumentOutOfRangeException))]
	public virtual EasyUASubscriptionResolvedEventArgs[] PullMultipleSubscriptionResolvedNotifications([ValueLimits(1, int.MaxValue)] int maximumCount, [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
	{
		return this._innerSubscriber.PullMultipleSubscriptionResolvedNotifications(maximumCount, millisecondsTimeout);
	}

	public virtual int SubscribeDataSet(EasyUASubscribeDataSetArguments subscribeDataSetArguments)
	{
		return this._innerSubscriber.SubscribeDataSet(subscribeDataSetArguments);
	}

	public virtual void UnsubscribeAllDataSets()
	{
		this._innerSubscriber.UnsubscribeAllDataSets();
	}

	public virtual void UnsubscribeDataSet(int dataSetHandle)
	{
		this._innerSubscriber.UnsubscribeDataSet(dataSetHandle);
	}

	// Events

	[field: NonSerialized]
	public event EasyUADataSetMessageEventHandler? DataSetMessage;

	[field: NonSerialized]
	public event FailureEventHandler? EventingFailure;

	[field: NonSerialized]
	public event EasyUAResolverAccessEventHandler? ResolverAccess;

	[field: NonSerialized]
	public event EasyUASubscriptionResolvedEventHandler? SubscriptionResolved;

	// Protected Members

	/// <summary>
	/// This method is invoked by overridden <c>Dispose()</c> method,
	/// or by destructor, and disposes content of the object.
	/// </summary>
	/// <param name="disposing">Specifies whether <c>Dispose()</c> was called,
	/// as opposed to the destructor being invoked.</param>
	protected virtual void Dispose(bool disposing)
	{
		// The _disposed flag makes a repeated Dispose a no-op, so the inner subscriber is disposed
		// at most once.
		if (!this._disposed)
		{
			// Managed objects, including the inner subscriber, are touched only on explicit
			// Dispose; from the finalizer they may already have been finalized.
			if (disposing)
			{
				// Free other state (managed objects).
				this.UnhookInnerSubscriberEvents();
				// Events are unhooked before the inner subscriber is disposed, so events it raises
				// while shutting down do not reach this wrapper's handlers.
				this.InnerSubscriber.Dispose();
			}
			// Note free your own state (unmanaged objects) here, if your class has any.
			this._disposed = true;
		}
	}

	/// <summary>
	/// The wrapper itself answers for IDisposable and IEasyUASubscriber, so callers get the
	/// outermost wrapper and not the inner one; every other type is passed down the chain.
	/// </summary>
	[CanBeNull]
	protected virtual object? GetService([NotNull] Type serviceType, bool isRequired)
	{
		if (serviceType == typeof(IDisposable))
			return this;

		if (serviceType == typeof(IEasyUASubscriber))
			return this;

		// When isRequired is false, an unknown type gives null. When it is true,
		// GetRequiredService throws InvalidOperationException.
		if (!isRequired)
			return this.InnerSubscriber.GetService(serviceType);

		// 'isRequired' is true
		return this.InnerSubscriber.GetRequiredService(serviceType);
	}

	// Event-invocation methods (virtual so that derived classes can do some additional data processing).

	/// <summary>
	/// Called by the inner subscriber's <c>DataSetMessage</c> event.
	/// </summary>
	protected virtual void InnerSubscriberOnDataSetMessage([NotNull] object sender, [NotNull] EasyUADataSetMessageEventArgs dataSetMessageEventArgs)
	{
		// Events from the inner subscriber are re-raised with this wrapper as sender, so handlers
		// never see the inner object.
		this.InvokeDataSetMessageEventHandler(this.DataSetMessage, dataSetMessageEventArgs);
	}

	/// <summary>
	/// Called by the inner subscriber's <c>EventingFailure</c> event.
	/// </summary>
	protected virtual void InnerSubscriberOnEventingFailure([NotNull] object sender, [NotNull] FailureEventArgs failureEventArgs)
	{
		this.InvokeEventingFailureEventHandler(this.EventingFailure, failureEventArgs);
	}

	/// <summary>
	/// Called by the inner subscriber's <c>ResolverAccess</c> event.
	/// </summary>
	protected virtual void InnerSubscriberOnResolverAccess([NotNull] object sender, [NotNull] EasyUAResolverAccessEventArgs resolverAccessEventArgs)
	{
		this.InvokeResolverAccessEventHandler(this.ResolverAccess, resolverAccessEventArgs);
	}

	/// <summary>
	/// Called by the inner subscriber's <c>SubscriptionResolved</c> event.
	/// </summary>
	protected virtual void InnerSubscriberOnSubscriptionResolved([NotNull] object sender, [NotNull] EasyUASubscriptionResolvedEventArgs subscriptionResolvedEventArgs)
	{
		this.InvokeSubscriptionResolvedEventHandler(this.SubscriptionResolved, subscriptionResolvedEventArgs);
	}

	// Event raising helper methods, oriented on which event came via the inner subscriber

	/// <summary>
	/// Generates <c>DataSetMessage</c> event
	/// and calls the corresponding callback.
	/// </summary>
	protected void InvokeDataSetMessageEventAndCallback([NotNull] EasyUADataSetMessageEventArgs dataSetMessageEventArgs)
	{
		// First invoke the event
		this.InvokeDataSetMessageEventHandler(this.DataSetMessage, dataSetMessageEventArgs);

		// Then invoke the callback
		this.InvokeDataSetMessageEventHandler(dataSetMessageEventArgs.Arguments.Callback, dataSetMessageEventArgs);
	}

	// Event invoking methods oriented by event type

	/// <summary>
	/// Actually raise the specified <c>DataSetMessage</c> event.
	/// </summary>
	/// <param name="dataSetMessageEventHandler">The event.</param>
	/// <param name="dataSetMessageEventArgs">Event arguments.</param>
	protected virtual void InvokeDataSetMessageEventHandler([CanBeNull] EasyUADataSetMessageEventHandler? dataSetMessageEventHandler, [NotNull] EasyUADataSetMessageEventArgs dataSetMessageEventArgs)
	{
		// The null-conditional call reads the delegate once; a handler removed on another thread
		// at the same moment cannot cause a NullReferenceException.
		dataSetMessageEventHandler?.Invoke(this, dataSetMessageEventArgs);
	}

	/// <summary>
	/// Actually raise the specified "EventingFailure" event.
	/// </summary>
	/// <param name="eventingFailureEventHandler">The event.</param>
	/// <param name="failureEventArgs">Event arguments.</param>
	protected virtual void InvokeEventingFailureEventHandler([CanBeNull] FailureEventHandler? eventingFailureEventHandler, [NotNull] FailureEventArgs failureEventArgs)
	{
		eventingFailureEventHandler?.Invoke(this, failureEventArgs);
	}

	/// <summary>
	/// Actually raise the specified <c>ResolverAccess</c> event.
	/// </summary>
	/// <param name="resolverAccessEventHandler">The event.</param>
	/// <param name="resolverAccessEventArgs">Event arguments.</param>
	protected virtual void InvokeResolverAccessEventHandler([CanBeNull] EasyUAResolverAccessEventHandler? resolverAccessEventHandler, [NotNull] EasyUAResolverAccessEventArgs resolverAccessEventArgs)
	{
		resolverAccessEventHandler?.Invoke(this, resolverAccessEventArgs);
	}

	/// <summary>
	/// Actually raise the specified <c>SubscriptionResolved</c> event.
	/// </summary>
	/// <param name="subscriptionResolvedEventHandler">The event.</param>
	/// <param name="subscriptionResolvedEventArgs">Event arguments.</param>
	protected virtual void InvokeSubscriptionResolvedEventHandler([CanBeNull] EasyUASubscriptionResolvedEventHandler? subscriptionResolvedEventHandler, [NotNull] EasyUASubscriptionResolvedEventArgs subscriptionResolvedEventArgs)
	{
		subscriptionResolvedEventHandler?.Invoke(this, subscriptionResolvedEventArgs);
	}

	// Public Constructors

	public ForwardingEasyUASubscriber([NotNull] IEasyUASubscriber innerSubscriber)
	{
		// Going through the property setter hooks the inner subscriber's events; assigning the
		// field directly would leave this wrapper deaf to them.
		this.InnerSubscriber = innerSubscriber;
	}

	// Private Destructors

	~ForwardingEasyUASubscriber()
	{
		// Do not re-create Dispose clean-up code here.

		// Call Dispose(false) is optimal for readability and maintainability.
		this.Dispose(false);
	}

	// Private Methods

	private bool HasInnerSubscriber()
	{
		// The field is null only while the constructor's first assignment is in progress, so the
		// setter then skips unhooking.
		return this._innerSubscriber != null;
	}

	// ReSharper disable UnusedMember.Local
	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}
	// ReSharper restore UnusedMember.Local

	private void UnhookInnerSubscriberEvents()
	{
		this._innerSubscriber.DataSetMessage -= this.InnerSubscriberOnDataSetMessage;
		this._innerSubscriber.EventingFailure -= this.InnerSubscriberOnEventingFailure;
		this._innerSubscriber.ResolverAccess -= this.InnerSubscriberOnResolverAccess;
		this._innerSubscriber.SubscriptionResolved -= this.InnerSubscriberOnSubscriptionResolved;
	}

	// Private Variables

	private bool _disposed;

	/// <summary>
	/// Marked non-null, yet it holds null until the constructor assigns InnerSubscriber.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private IEasyUASubscriber _innerSubscriber = default!;
}
