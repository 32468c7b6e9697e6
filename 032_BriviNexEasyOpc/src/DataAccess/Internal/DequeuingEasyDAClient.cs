using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Threading.Extensions;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using Annotations = BriviNex.BaseLib.Annotations;
using Testing = BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess.Internal
{
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Dequeuing")]
    [Annotations.Designable(false)]
    [Testing.InheritTesters(false)]
    internal partial class DequeuingEasyDAClient : DelegatingEasyDAClient, IEasyDAClientDequeuing
    {
        ///  <summary>
        /// Default value of <see cref="ItemChangedQueueCapacityRequest"/>.
        ///  </summary>
        public const int DefaultItemChangedQueueCapacityRequest = 1000;

        ///  <summary>
        /// Default polling timeout of the item changed queue.
        ///  </summary>
        public const int DefaultItemChangedQueuePollingTimeout = 2000;

        ///  <summary>
        /// Set to true when Dispose() has been called.
        ///  </summary>
        private volatile bool _disposed;

        private int _pollingStarted;
        #region Constructor
        ///  <summary>
        /// Initializes a new instance of the class.
        ///  </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DequeuingEasyDAClient([NotNull] IEasyDAClient baseClient)
            : base(baseClient)
        {
            // The null check runs after the base constructor has already received the client, so
            // it reports the argument name but cannot stop the base from seeing a null.
            ContractUtils.RequiresNotNull( baseClient, "baseClient" );
            ItemChangedQueueCapacityRequest = DefaultItemChangedQueueCapacityRequest;
        }
        #endregion // Constructor

        #region PullItemChanged method
        ///  <summary>
        /// Pull instances representing a change of item value.
        ///  </summary>
        /// <param name="millisecondsTimeout">The amount of time to wait, or <see cref="IEventEnqueuing.TimeoutInfinite" />
        /// to wait indefinitely.</param>
        /// <returns>An <see cref="EasyDAItemChangedEventArgs" /> instance that represents the event.</returns>
        public override EasyDAItemChangedEventArgs PullItemChanged(int millisecondsTimeout)
        {
            // Pulling is not offered by this layer; callers reach the queue through the enqueuing
            // client instead.
            throw new NotSupportedException();
        }
        #endregion // PullItemChanged method

        #region PullMultipleItemChanges method
        ///  <summary>
        /// Pull multiple instances representing a change of item value.
        ///  </summary>
        /// <param name="millisecondsTimeout">The amount of time to wait, or <see cref="IEventEnqueuing.TimeoutInfinite" />
        /// to wait indefinitely.</param>
        /// <returns>An array of <see cref="EasyDAItemChangedEventArgs" /> instances that represent the events.</returns>
        public override EasyDAItemChangedEventArgs[] PullMultipleItemChanges(int millisecondsTimeout)
        {
            // Same as the single pull: always throws, whatever the timeout.
            throw new NotSupportedException();
        }
        #endregion // PullMultipleItemChanges method

        #region SubscribeMultipleItems method
        ///  <summary>
        /// Creates multiple new data subscriptions.
        ///  </summary>
        /// <param name="itemSubscriptionArgumentsArray">An array of <see cref="EasyDAItemSubscriptionArguments" /> objects.</param>
        /// <returns>An array of integers representing client handles for the newly subscribed items.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
        {
            // Polling starts before the base subscribes, so the queue capacity request is applied
            // before the first notifications can arrive. Only the first call starts the polling
            // task, so a single task pulls from the queue.
            if (System.Threading.Interlocked.Exchange(ref _pollingStarted, 1) == 0)
                StartPolling();

            return base.SubscribeMultipleItems(itemSubscriptionArgumentsArray);
        }
        #endregion // SubscribeMultipleItems method

        #region ItemChangedQueueCapacityRequest property
        ///  <summary>
        /// Capacity of the event queue for item changes.
        ///  </summary>
        public int ItemChangedQueueCapacityRequest { get; set; }
        #endregion // ItemChangedQueueCapacityRequest property

        #region ItemChangedQueuePollingTimeout property
        ///  <summary>
        /// Polling timeout of the item changed queue in milliseconds.
        ///  </summary>
        public int ItemChangedQueuePollingTimeout { get; set; }
        #endregion // ItemChangedQueuePollingTimeout property

        #region Protected methods
        #region Dispose method
        ///  <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        ///  </summary>
        /// <param name="disposing">Indicates whether the method was invoked from the <see cref="IDisposable.Dispose" /> implementation or from the Finalizer.</param>
        protected override void Dispose(bool disposing)
        {
            // The flag is set before the base releases its resources, so a polling loop reading
            // the volatile field sees the disposal no later than the base does.
            _disposed = true;

            base.Dispose(disposing);
        }
        #endregion // Dispose method

        #region GetService method
        ///  <summary>
        /// Retrieves the requested service.
        ///  </summary>
        /// <param name="serviceType">A <see cref="System.Type" /> object specifying the requested service type.</param>
        /// <returns>An object that represents service provided by <see cref="IServiceProvider" />,
        ///  or a null if the service type is not supported.</returns>
        protected override object GetService(Type serviceType)
        {
            // Answering for the dequeuing interface here lets callers find this layer through
            // GetService on any outer wrapper that delegates to it.
            if (serviceType == typeof(IEasyDAClientDequeuing))
                return this;

            return base.GetService(serviceType);
        }
        #endregion // GetService method

        #endregion // Protected methods

        #region Private methods
        #region EventingError method
        ///  <summary>
        /// Handles an eventing error.
        ///  </summary>
        /// <param name="exception">The exception that was thrown.</param>
        private void EventingError([NotNull] Exception exception)
        {
            // Only the argument is checked; the error itself is not reported or rethrown here.
            ContractUtils.RequiresNotNull( exception, "exception" );
        }
        #endregion // EventingError method
        #endregion // Private methods

        #region ObjectInvariant method
        ///  <summary>
        /// Object invariant method for Code Contracts.
        ///  </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
        #endregion // ObjectInvariant method

        #region StartPolling
        /// <summary>
        /// Pushes the capacity request down to the enqueuing layer, if one exists below, then
        /// starts the poll loop on a background task.
        /// </summary>
        private void StartPolling()
        {
            // Set request on queue capacity
            {
                var provider = BaseClient.GetService<IEasyDAClientEnqueuing>();
                // When no enqueuing layer is below, the capacity request is silently dropped and
                // polling still starts.
                if (provider != null)
                {
                    // The property value is copied as is; unless set, it is
                    // DefaultItemChangedQueueCapacityRequest.
                    provider.PullItemChangedQueueCapacity = ItemChangedQueueCapacityRequest;
                }
            }

            // Start polling task
            Parallelism.Maximum.Start(ItemChangedPollLoop);
        }
        #endregion // StartPolling
    }
}
