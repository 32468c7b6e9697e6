using System;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// Delegating client that implements the dequeuing interface in software mode, acting as a queue between
    /// a <see cref="PulledClient"/> and an actual service.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Instead of the event being delivered by the thread the underlying DA technology is calling it from
    /// (e.g. by a thread from a limited COM thread pool), the events are consumed by their own threads of this class,
    /// which can be calling the event handler as much as needed.
    /// </para>
    /// <para>
    /// On the consuming side, this class translates the pulling of events to actual calling of the event handlers
    /// via native event firing.
    /// </para>
    /// </remarks>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Dequeuing")]
    [System.Runtime.InteropServices.ComVisible(false)]
    [BaseLib.Annotations.Designable(false)]
    [BaseLib.Testing.InheritTesters(false)]
    public partial class DequeuingEasyDAClient : DelegatingEasyDAClient, IEasyDAClientDequeuing
    {
        #region Constants and Fields

        /// <summary>
        /// Default requested capacity of the event queue.
        /// </summary>
        public const int DefaultItemChangedQueueCapacityRequest = 1000;

        /// <summary>
        /// Polling timeout when polling the item changed queue.
        /// </summary>
        public const int DefaultItemChangedQueuePollingTimeout = 2000;

        /// <summary>
        /// Set once disposal starts and never cleared; being volatile, the polling threads see the
        /// change without locking.
        /// </summary>
        private volatile bool _disposed;

        /// <summary>
        /// Set to 1 once the polling loop has been started.
        /// </summary>
        private int _pollingStarted;

        #endregion

        #region Construction and Destruction

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="baseClient">Base client.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DequeuingEasyDAClient([NotNull] IEasyDAClient baseClient)
            : base(baseClient)
        {
            // The base constructor has already run with baseClient by the time this check fails,
            // so a null still ends in an exception, just after base construction.
            ContractUtils.RequiresNotNull(baseClient, "baseClient");
            ItemChangedQueueCapacityRequest = DefaultItemChangedQueueCapacityRequest;
            ItemChangedQueuePollingTimeout = DefaultItemChangedQueuePollingTimeout;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Pulling of a single event is not supported by this client.
        /// </summary>
        /// <param name="millisecondsTimeout">Timeout, in milliseconds (not used).</param>
        /// <returns>Never returns; always throws <see cref="NotSupportedException"/>.</returns>
        public override EasyDAItemChangedEventArgs PullItemChanged(int millisecondsTimeout)
        {
            // Events are handed out by this client's own threads, so callers cannot pull them one
            // at a time.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Pulling of multiple events is not supported by this client.
        /// </summary>
        /// <param name="millisecondsTimeout">Timeout, in milliseconds (not used).</param>
        /// <returns>Never returns; always throws <see cref="NotSupportedException"/>.</returns>
        public override EasyDAItemChangedEventArgs[] PullMultipleItemChanges(int millisecondsTimeout)
        {
            // Batch pulling is refused for the same reason as single pulls; events reach consumers
            // only through the handlers.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Internal implementation: Subscribes to multiple items.
        /// </summary>
        /// <returns>Array of handles of the subscriptions created. Note: The size of the array is the same
        /// as the size of the argument. In case of a failure, the element of the array is 0.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
        {
            // Polling starts before the subscribe call, so the queue capacity is set before any
            // item can produce a change. Only the first call starts the loop.
            if (Interlocked.CompareExchange(ref _pollingStarted, 1, 0) == 0)
                StartPolling();
            // The returned array matches the argument in length, with 0 marking each subscription
            // that failed.
            return base.SubscribeMultipleItems(itemSubscriptionArgumentsArray);
        }

        /// <summary>
        /// Actual capacity request to be sent to server.
        /// </summary>
        public int ItemChangedQueueCapacityRequest { get; set; }

        /// <summary>
        /// Timeout value for polling operation.
        /// </summary>
        public int ItemChangedQueuePollingTimeout { get; set; }

        #endregion

        #region Overrides

        /// <summary>Releases the resources used by this instance, if any.</summary>
        /// <param name="disposing">True if <b>Dispose</b> method was used
        /// to initiate the disposal, False if it was initiated by a destructor.</param>
        protected override void Dispose(bool disposing)
        {
            // Avoid unhandled exception on main thread (and thus, disposing the whole process),
            // when another thread using this object has already been disposed.
            _disposed = true;
            // The flag is set before base disposal so that a loop running on another thread can
            // see it while the base client is being torn down.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Gets the service (additional interface) of this object.
        /// </summary>
        /// <param name="serviceType">Type of the service. Should be a .NET interface or another type.</param>
        /// <returns>
        /// Reference to the object that implements the service.
        /// If this class does not provide the service, the request is passed on to the base class.
        /// </returns>
        protected override object GetService(Type serviceType)
        {
            // Only this type answers for the dequeuing interface; every other request goes to the
            // delegating base.
            if (serviceType == typeof(IEasyDAClientDequeuing))
                return this;
            return base.GetService(serviceType);
        }

        #endregion

        #region Event Handlers

        /// <summary>Event handler.</summary>
        private void EventingError([NotNull] Exception exception)
        {
            // The only effect is the null check, so a null exception throws here and any other
            // exception is ignored.
            ContractUtils.RequiresNotNull(exception, "exception");
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Starts polling loop. It is an exception to try to start the polling loop multiple times.
        /// </summary>
        private void StartPolling()
        {
            // set requested queue capacity
            var clientPulling = BaseClient.GetService<IEasyDAClientEnqueuing>();
            // A base client without the enqueuing service keeps its own queue size, and the
            // request is silently skipped.
            if (clientPulling != null)
                clientPulling.PullItemChangedQueueCapacity = ItemChangedQueueCapacityRequest;
            // BeginInvoke runs the loop on a thread-pool thread and returns at once. EndInvoke is
            // never called, so an exception thrown by the loop is not observed here.
            Action action = ItemChangedPollLoop;
            // With the null arguments there is no completion callback and no state object.
            action.BeginInvoke(null, null);
        }

        /// <summary>
        /// Contract invariant method.
        /// </summary>
        [JetBrains.Annotations.UsedImplicitly]
        [System.Diagnostics.Contracts.ContractInvariantMethod]
        private void ObjectInvariant()
        {
        }
        #endregion
    }
}
