using System;
using System.Collections.Generic;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using JetBrains.Annotations;
using BriviNex.EasyOpc.AlarmsAndEvents.Extensions;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Reactive
{
    /// <summary>
    /// A client handles subscription encapsulated in an <see cref="IDisposable"/>.
    /// We use <see cref="IDisposable"/> to avoid memory leaks.
    /// </summary>
    internal class AEEventsSubscription : IDisposable
    {
        /// <summary>
        /// Guards against running the unsubscribe and OnCompleted a second time when Dispose is
        /// called again.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Constructor.
        /// </summary>
        public AEEventsSubscription(
            [NotNull] AEClientReactive reactive,
            [NotNull] IEasyAEClient client,
            [NotNull] IObserver<EasyAENotificationEventArgs> observer,
            [NotNull] IEnumerable<int> handles)
        {
            Reactive = reactive;
            Client = client;
            Observer = observer;
            Handles = handles;
        }

        /// <summary>
        /// Performs recipe-standard object disposal.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // There is no finalizer: Client and Observer are managed objects, which must not be
            // called from one. The call follows the standard dispose pattern for derived classes.
            GC.SuppressFinalize(this);
        }

        /// <summary>Gets the client.</summary>
        [NotNull]
        public IEasyAEClient Client { get; }

        /// <summary>Gets the event handles.</summary>
        [NotNull]
        public IEnumerable<int> Handles { get; }

        /// <summary>Gets the observer.</summary>
        [NotNull]
        public IObserver<EasyAENotificationEventArgs> Observer { get; }

        /// <summary>
        ///     Gets the reactive.
        /// </summary>
        [NotNull]
        public AEClientReactive Reactive { get; }

        /// <summary>
        /// Dispose implementation method.
        /// </summary>
        /// <param name="disposing"><b>True</b> if the method call results from a direct call, <b>false</b> if from GC.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed && disposing)
            {
                // Unsubscribes before completing the observer so no further notifications arrive
                // after OnCompleted; if either call throws, the flag stays false and a later call
                // tries again.
                Client.UnsubscribeMultipleEvents(Handles);
                Observer.OnCompleted();
                // Be sure to set this flag true when disposing, so that no subsequent calls
                // have effect. This also holds for the derived class.
                _disposed = true;
            }
        }


        /// <summary>
        /// Object invariant checker.
        /// </summary>
        [UsedImplicitly]
        // ReSharper disable once UnusedMember.Local
        private void ObjectInvariant()
        {
        }
    }
}
