using Action = System.Action;
using Array = System.Array;
using Exception = System.Exception;

namespace BriviNex.EasyOpc.DataAccess.Implementation;

/// <summary>
/// Class that implements client-side events queue (dequeue and similar operations).
/// </summary>
[Designable(false)]
[InheritTesters(false)]
internal class DequeuingEasyDAClient : ForwardingEasyDAClient, IEasyDAClientDequeuing
{
    #region Constants

    /// <summary>
    /// Only a default for ItemChangedQueueCapacityRequest; nothing shown reads that property.
    /// </summary>
    public const int DefaultItemChangedQueueCapacityRequest = 1000;

    /// <summary>
    /// Default poll wait in milliseconds, so a disposed client's loop notices _disposed within
    /// about this long after its last pull returns.
    /// </summary>
    public const int DefaultItemChangedQueuePollingTimeout = 2000;

    #endregion

    #region Construction and Destruction

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="innerClient">The client object to wrap.</param>
    public DequeuingEasyDAClient([NotNull] IEasyDAClient innerClient)
        : base(Always.PassThroughNonNull(innerClient, nameof(innerClient)))
    {
        // Both properties start at their defaults and can be changed before the first subscribe
        // starts polling.
        ItemChangedQueueCapacityRequest = DefaultItemChangedQueueCapacityRequest;
        ItemChangedQueuePollingTimeout = DefaultItemChangedQueuePollingTimeout;
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Runs on a background worker until disposal. Each pass pulls every queued change, waiting up
    /// to ItemChangedQueuePollingTimeout for one, then delivers the changes in queue order.
    /// </summary>
    private void ItemChangedPollLoop()
    {
        while (!_disposed)
        {
            EasyDAItemChangedEventArgs[]? eventArgsArray;
            try
            {
                eventArgsArray =
                    InnerClient.PullMultipleItemChanges(Int32.MaxValue, ItemChangedQueuePollingTimeout);
            }
            catch (ProcedureCallException exception)
            {
                // A failed pull is reported as an eventing failure, and polling then goes on with
                // the next pull.
                EventingError(exception);
                continue;
            }
            // An empty array just loops again; a null result is skipped the same way.
            if (eventArgsArray != null)
            {
                foreach (EasyDAItemChangedEventArgs eventArgs in eventArgsArray)
                {
                    // The ItemChanged event is raised before the per-subscription callback, and
                    // both run on the polling thread.
                    InnerClientOnItemChanged(this, eventArgs);
                    eventArgs.Arguments.Callback?.Invoke(this, eventArgs);
                }
            }
        }
    }

    #endregion

    #region Overridden Base Class Methods

    /// <summary>
    /// Dequeues at maximum <paramref name="maximumCount"/> item change events from the queue,
    /// waiting up to <paramref name="millisecondsTimeout"/> milliseconds for the event if the queue is empty.
    /// </summary>
    /// <param name="maximumCount">Maximum number of events to obtain with the call.</param>
    /// <param name="millisecondsTimeout">
    /// Total time to wait for new events, in milliseconds.
    /// A negative value means infinity.
    /// </param>
    /// <returns>Array of item change event arguments objects that were dequeued.</returns>
    [Throws(typeof(ArgumentOutOfRangeException))]
    public override EasyDAItemChangedEventArgs[] PullMultipleItemChanges(
        [ValueLimits(ValueLimits.MinimumOne, int.MaxValue)] int maximumCount,
        [ValueLimits(ValueLimits.UnlimitedByNegativeValue, int.MaxValue)] int millisecondsTimeout)
    {
        // Callers cannot pull directly, because the background loop consumes the inner queue
        // itself.
        throw new NotSupportedException().SetErrorId("BriviNex.{75D7D74D}");
    }

    /// <summary>
    /// Subscribes to data change notifications for a group of items.
    /// </summary>
    /// <param name="itemSubscriptionArgumentsArray">Arguments of the item subscriptions.</param>
    /// <returns>
    /// Array of handles of the subscriptions;
    /// corresponding to elements of <paramref name="itemSubscriptionArgumentsArray"/>
    /// </returns>
    public override int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
    {
        // Starts the polling loop unless one is already running, so several subscribe calls do
        // not leave several loops pulling from the same inner queue.
        StartItemChangedPolling();
        return base.SubscribeMultipleItems(itemSubscriptionArgumentsArray);
    }

    /// <summary>
    /// Disposes the object.
    /// </summary>
    /// <param name="disposing">Value indicating whether the method is being called from <c>Dispose()</c> method.</param>
    protected override void Dispose(bool disposing)
    {
        // Set before base disposal so the loop stops after its current pull instead of starting a
        // new one.
        _disposed = true;
        base.Dispose(disposing);
    }

    /// <summary>
    /// Returns an object that is an implementation of the requested service.
    /// </summary>
    /// <param name="serviceType">The service to be retrieved.</param>
    /// <returns>An object that is an implementation of the service identified by <paramref name="serviceType"/>, or <c>null</c> if no such service can be found.</returns>
    protected override object? GetService(Type serviceType)
    {
        // This wrapper answers for the dequeuing service itself; any other type is passed to the
        // base.
        if (serviceType == typeof(IEasyDAClientDequeuing))
            return this;
        return base.GetService(serviceType);
    }

    #endregion

    #region Private Methods

    private void EventingError([NotNull] Exception exception)
    {
        InnerClientOnEventingFailure(this, new FailureEventArgs(exception));
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    private void StartItemChangedPolling()
    {
        if (System.Threading.Interlocked.CompareExchange(ref _pollingRunning, 1, 0) != 0)
            return;
        Action action = () =>
        {
            try { ItemChangedPollLoop(); }
            finally { System.Threading.Interlocked.Exchange(ref _pollingRunning, 0); }
        };
        BriviNex.BaseLib.Threading.Parallelism.Maximum.Start(action, null);
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Gets or sets the requested capacity of the item changed queue.
    /// </summary>
    public int ItemChangedQueueCapacityRequest
    {
        get => _itemChangedQueueCapacityRequest;
        set => _itemChangedQueueCapacityRequest = value;
    }

    /// <summary>
    /// Gets or sets the value of the timeout (in milliseconds) that will be used when polling the queue.
    /// </summary>
    /// <remarks>
    /// The polling thread repeatedly does a <c>PullMultipleItemChanges()</c> call with
    /// <c>ItemChangedQueuePollingTimeout</c> passed.
    /// </remarks>
    public int ItemChangedQueuePollingTimeout
    {
        get => _itemChangedQueuePollingTimeout;
        set => _itemChangedQueuePollingTimeout = value;
    }

    #endregion

    #region Private Fields

    /// <summary>
    /// Volatile because the polling thread reads the flag written by Dispose on another thread.
    /// </summary>
    private volatile bool _disposed = false;

    // Nonzero while a polling loop runs.
    private int _pollingRunning;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _itemChangedQueueCapacityRequest;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _itemChangedQueuePollingTimeout;

    #endregion
}
