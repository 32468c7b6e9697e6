namespace BriviNex.Office.Excel
{
    using System;
    using System.Diagnostics;
    using System.Runtime.InteropServices;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Diagnostics;

    /// <summary>
    /// A reactive RTD topic.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    public class ReactiveRtdTopic<TValue> : IObserver<TValue>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ReactiveRtdTopic(ReactiveRtdServer<TValue> reactiveRtdServer, IObservable<TValue> observable, bool isBounded)
        {
            Always.RequiresNotNull(reactiveRtdServer, "reactiveRtdServer");
            Always.RequiresNotNull(observable, "observable");

            // ---

            this.IsBounded = isBounded;
            _observable = observable;
            _reactiveRtdServer = reactiveRtdServer;
        }

        /// <summary>
        /// Is this topic bounded?
        /// </summary>
        public bool IsBounded { get; }

        /// <summary>
        /// Is the observable subscribed?
        /// </summary>
        public bool IsSubscribed => _subscription != null;

        /// <summary>
        /// The observable that this topic is subscribed to.
        /// </summary>
        public IObservable<TValue> Observable => _observable;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly IObservable<TValue> _observable;

        /// <summary>
        /// Reactive RTD server related to this topic.
        /// </summary>
        public ReactiveRtdServer<TValue> ReactiveRtdServer => _reactiveRtdServer;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly ReactiveRtdServer<TValue> _reactiveRtdServer;

        /// <summary>
        /// Subscribe to the observable.
        /// </summary>
        /// <exception>
        /// 	<cref ref="InvalidOperationException"/>
        /// </exception>
        [Throws(typeof(InvalidOperationException))]
        public void Subscribe()
        {
            // Subscribing twice is a state error. Unsubscribe must come first.
            Always.RequiresState(!this.IsSubscribed);

            // The topic observes itself, so OnNext and OnError are routed to the server.
            _subscription = _observable.Subscribe(this);
        }

        /// <summary>
        /// Unsubscribe from the observable.
        /// </summary>
        /// <exception>
        /// 	<cref ref="InvalidOperationException"/>
        /// </exception>
        [Throws(typeof(InvalidOperationException))]
        public void Unsubscribe()
        {
            Always.RequiresState(this.IsSubscribed);

            _subscription.Dispose();
            // Cleared so IsSubscribed turns false and a later Subscribe is allowed.
            _subscription = null;
        }

        public void OnNext(TValue value)
        {
            _reactiveRtdServer.NextUpdate(this, value);
        }

        public void OnError(Exception error)
        {
            // After an error the observable ends, and the error text stays as the cell's last
            // value.
            _reactiveRtdServer.ErrorUpdate(this, error);
        }

        public void OnCompleted()
        {
            // Deliberately not forwarding this from the observable to the RTD consumer.
        }

        IDisposable _subscription;

        void ObjectInvariant()
        {
        }
    }
}
