using System;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Threading.Extensions;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Implementation
{

#region Enumerations

#endregion


#region Interfaces

#endregion


#region Delegates

#endregion


#region Classes


/// <summary>
/// A decorator implementing a thread to poll <see cref="IEasyDAClient.PullMultipleItemChanges"/>
/// and emulate dequeuing change queue as provided by native and Net API clients.
/// </summary>
[Designable(false)]
[InheritTesters(false)]
internal class DequeuingEasyDAClient : ForwardingEasyDAClient, IEasyDAClientDequeuing
{
    #region Constructor and Destructor

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="innerClient">
    ///   Client to wrap around and delegate its functionality to.
    /// </param>
    public DequeuingEasyDAClient([NotNull] IEasyDAClient innerClient)
        : base(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
    {
        // Both settings start at their defaults; the polling loop reads the timeout on every pass,
        // so a later change takes effect at the next pull.
        ItemChangedQueueCapacityRequest = DefaultItemChangedQueueCapacityRequest;
        ItemChangedQueuePollingTimeout = DefaultItemChangedQueuePollingTimeout;
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Runs on its own thread until disposal, delivering each pulled change first to the
    /// ItemChanged event path and then to the per-subscription callback, in that order.
    /// </summary>
    private void ItemChangedPollLoop()
    {
        // Disposal is only noticed between pulls, so stopping can lag by up to one polling
        // timeout.
        while (!_disposed)
        {
            EasyDAItemChangedEventArgs[]? itemChangedEventArgsArray;
            try
            {
                // int.MaxValue asks for every queued change at once, so one pass drains the inner
                // queue rather than a fixed batch.
                itemChangedEventArgsArray = InnerClient.PullMultipleItemChanges(int.MaxValue,
                    ItemChangedQueuePollingTimeout);
            }
            catch (ProcedureCallException exception)
            {
                // A failed pull is reported through the eventing-failure event and ends the loop
                // for good; later subscriptions start a new loop.
                EventingError(exception);
                break;
            }
            // A null result, such as from a timeout with nothing queued, simply starts the next
            // pull.
            if (itemChangedEventArgsArray is not null)
            {
                foreach (var itemChangedEventArgs in itemChangedEventArgsArray)
                {
                    InnerClientOnItemChanged(this, itemChangedEventArgs);
                    // The callback comes from the subscription arguments carried by each change,
                    // so changes for different subscriptions can reach different callbacks.
                    var callback = itemChangedEventArgs.Arguments.Callback;
                    callback?.Invoke(this, itemChangedEventArgs);
                }
            }
        }
    }

    private void EventingError([NotNull] Exception exception)
    {
        InnerClientOnEventingFailure(this, new FailureEventArgs(exception));
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    /// <summary>
    /// Starts the polling thread unless one is already running, so a second subscribe call does
    /// not run two loops against the same inner queue.
    /// </summary>
    private void StartItemChangedPolling()
    {
        if (System.Threading.Interlocked.CompareExchange(ref _pollingRunning, 1, 0) != 0)
            return;
        Parallelism.Maximum.Start(() =>
        {
            try { ItemChangedPollLoop(); }
            finally { System.Threading.Interlocked.Exchange(ref _pollingRunning, 0); }
        });
    }

    #endregion

    #region Overridden methods

    /// <summary>
    /// Not supported; change notifications are delivered through events and callbacks instead.
    /// </summary>
    /// <param name="maximumCount">
    /// The maximum number of items to be returned.
    /// </param>
    /// <param name="millisecondsTimeout">
    /// The maximum time (in milliseconds) to wait for items.
    /// </param>
    /// <returns>
    /// Never returns.
    /// </returns>
    /// <exception cref="NotSupportedException">Always thrown.</exception>
    public override EasyDAItemChangedEventArgs[] PullMultipleItemChanges(int maximumCount, int millisecondsTimeout)
    {
        // Pulling is done internally by the polling thread, so outside callers must not compete
        // with it for the same changes.
        throw new NotSupportedException();
    }

    /// <summary>
    /// Subscribe multiple items for change notification (including data access properties).
    /// </summary>
    /// <param name="itemSubscriptionArgumentsArray">
    /// Arguments for the subscription, for each item.
    /// The parameter must not be <b>null</b> and all elements in the array must not be <b>null</b>.
    /// The number of elements in the array determines the number of return values and for loops in out parameters.
    /// </param>
    /// <returns>
    /// An array of unique integer handles identifying the subscriptions for later referencing.
    /// The array is always a new single-dimensional array, with zero-based indexing.
    /// The length of the array is the number of elements in the parameter <paramref name="itemSubscriptionArgumentsArray"/>.
    /// If the parameter <paramref name="itemSubscriptionArgumentsArray"/> is empty, an array with zero elements is returned.
    /// </returns>
    /// <remarks>
    /// <para>
    /// For the method to succeed, each subscription request must specify
    /// either arguments for data access items (<c>Arguments.ItemDescriptor</c>)
    /// (for normal use), or arguments for properties (<c>Arguments.PropertyDescriptor</c>)
    /// to subscribe to a property without creating an item.
    /// </para>
    /// <para>
    /// To get item change events, the application must declare
    /// that the event <see cref="ItemChanged" /> is handled (or that a callback is specified in
    /// <see cref="EasyDAItemSubscriptionArguments"/>).
    /// </para>
    /// </remarks>
    public override int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
    {
        // Begin polling.
        StartItemChangedPolling();

        // Polling starts before the inner subscribe so that no early change waits in the inner
        // queue with nobody pulling it.
        return base.SubscribeMultipleItems(itemSubscriptionArgumentsArray);
    }

    /// <summary>
    /// A protected overridden method.
    /// </summary>
    /// <param name="disposing">
    /// <b>true</b> to release both managed and unmanaged resources;
    /// <b>false</b> to release only unmanaged resources.
    /// </param>
    protected override void Dispose(bool disposing)
    {
        // The flag is set before the base disposal so the polling loop exits after its current
        // pull instead of pulling again.
        _disposed = true;
        base.Dispose(disposing);
    }

    /// <summary>
    /// A protected overridden method.
    /// </summary>
    /// <param name="serviceType">
    /// The type which identifies the service.
    /// </param>
    /// <returns>
    /// The requested service as an object, or <b>null</b>. if the requested service is not available.
    /// </returns>
    protected override object? GetService(Type serviceType)
    {
        // Add support for the "IEasyDAClientDequeuing" service.
        if (serviceType == typeof(IEasyDAClientDequeuing))
            return this;
        return base.GetService(serviceType);
    }

    #endregion

    #region IEasyDAClientDequeuing Members

    /// <summary>
    /// Default value of the property <see cref="ItemChangedQueueCapacityRequest"/>.
    /// </summary>
    public const int DefaultItemChangedQueueCapacityRequest = 1000;

    /// <summary>
    /// Default value of the property <see cref="ItemChangedQueuePollingTimeout"/>.
    /// </summary>
    public const int DefaultItemChangedQueuePollingTimeout = 2000;

    /// <summary>
    /// Requested capacity of the <see cref="ItemChanged"/> event queue.
    /// </summary>
    /// <remarks>
    /// <para>0 denotes an unlimited queue, positive value denote a bounded queue with the specified length.</para>
    /// <para>
    ///   The meaning and potential effect of this setting is exactly the same
    ///   as for <see cref="IEasyDAClient.PullItemChangedQueueCapacity"/>.
    /// </para>
    /// </remarks>
    public int ItemChangedQueueCapacityRequest
    {
        get { return _itemChangedQueueCapacityRequest; }
        set { _itemChangedQueueCapacityRequest = value; }
    }

    /// <summary>
    /// Timeout for polling (in milliseconds)
    /// in thread polling <see cref="IEasyDAClient.PullMultipleItemChanges"/>.
    /// </summary>
    /// <remarks>
    /// Value can be thought as a maximum amount of waiting that
    /// dequeuing pull thread has to do before it is possible to stop polling
    /// for change notifications due to disposal of the client.
    ///
    /// As an indirect effect, a value of <see cref="Timeout.DelayForever"/> will result
    /// in never ending thread that continuously polls.
    /// </remarks>
    public int ItemChangedQueuePollingTimeout
    {
        get { return _itemChangedQueuePollingTimeout; }
        set { _itemChangedQueuePollingTimeout = value; }
    }

    #endregion

    #region Private Fields

    /// <summary>
    /// Volatile so the polling thread sees the disposal flag set from another thread without
    /// caching it.
    /// </summary>
    private volatile bool _disposed;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _itemChangedQueueCapacityRequest;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _itemChangedQueuePollingTimeout;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _pollingRunning;

    #endregion
}

#endregion
}
