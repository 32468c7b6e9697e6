using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Threading;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Algorithms;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Widgets
{
    /// <remarks>
    /// <para>
    /// A notification is delivered by calling its handler, on the <see cref="SynchronizationContext"/> of the widget
    /// if it has one. With <see cref="QueueNotifications"/> (or an explicit request to enqueue), notifications are
    /// put into a bounded queue and delivered in order by a private thread of the widget; otherwise they are delivered
    /// before the raising method returns. Exceptions thrown by the handlers are caught and passed to
    /// <see cref="CallbackError"/> (or <see cref="SendCallbackError"/>).
    /// </para>
    /// </remarks>
    public partial class NotifyingWidget : IComponentNotify
    {
        /// <summary>
        /// Capacity of the bounded queue of notifications.
        /// </summary>
        [DefaultValue(100000)]
        [Description("Capacity of the notification queue.")]
        public int NotificationQueueCapacity { get; set; } = 100000;

        /// <summary>
        /// The idle time before the internal thread executing the queued notifications is stopped (in milliseconds).
        /// </summary>
        [DefaultValue(60000)]
        [Description("The idle time before the internal thread executing the queued notifications is stopped (in milliseconds).")]
        public int NotificationQueueIdleTimeToSleep { get; set; } = 60000;

        /// <summary>
        /// Calls the action, catching (and tracing) any exception it throws.
        /// </summary>
        /// <param name="name">Name of the source place, used when reporting an exception.</param>
        /// <param name="action">The action to call.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected static void SafeCriticalCallback([NotNull] string name, [NotNull] Action action)
        {
            Always.RequiresNotNull(name, nameof(name));
            Always.RequiresNotNull(action, nameof(action));

            try
            {
                action();
            }
            catch (Exception exception)
            {
                Trace.TraceError("Exception in critical callback \"{0}\": {1}", name, exception);
            }
        }

        /// <summary>
        /// Initializes a new instance of this class with serialized data.
        /// </summary>
        protected NotifyingWidget([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            Always.RequiresNotNull(info, nameof(info));
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Only the base state, CustomReference, is written. SynchronizationContext is not part
            // of the stored data and is not restored on deserialization.
            Always.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// For internal library use only.
        /// </summary>
        /// <param name="other">For internal library use only.</param>
        /// <returns>For internal library use only.</returns>
        public bool ValueEquals(object other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // Exact type match is required, so a Widget and a NotifyingWidget are never value-equal.
            if (other.GetType() != GetType())
                return false;
            return ValueEquals((NotifyingWidget) other);
        }

        /// <summary>
        /// Reuses the inherited ToString, which returns the runtime type name.
        /// </summary>
        string ComTypes._NotifyingWidget.DisplayString => ToString();

        object ComTypes._NotifyingWidget.Clone() => DeepClone();

        /// <summary>
        /// Overrides Widget.Clone so a caller holding a Widget reference gets a copy made by this
        /// class's DeepClone.
        /// </summary>
        public override object Clone() => DeepClone();

        /// <summary>
        /// Gives COM clients the runtime type through the default interface.
        /// </summary>
        Type ComTypes._NotifyingWidget.GetType() => GetType();

        /// <summary>
        /// For internal library use only.
        /// </summary>
        [Browsable(false)]
        [CanBeNull]
        [DefaultValue(null)]
        [Description("Contains synchronization context used by the object when performing asynchronous operations (including event notifications).")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(true)]
        [XmlIgnore]
        [ValidValue(null)]
        public SynchronizationContext SynchronizationContext { get; set; }

        /// <summary>
        /// Determines whether the component will deliver all notifications in a queued manner.
        /// </summary>
        [DefaultValue(true)]
        [Description("Determines whether the component will deliver all notifications in a queued manner.")]
        protected bool QueueNotifications { get; set; } = true;

        /// <summary>
        /// A handler of a notification.
        /// </summary>
        [ComVisible(false)] // Generic delegates are not callable from COM.
        protected delegate void Handler<in TEventArgs>([NotNull] object sender, [NotNull] TEventArgs e);

        /// <summary>
        /// Raises a notification, queued or not according to <see cref="QueueNotifications"/>.
        /// </summary>
        /// <param name="handler">The handler to call; nothing is done when it is <see langword="null"/>.</param>
        /// <param name="eventArgs">The event arguments.</param>
        [SecuritySafeCritical]
        protected void Raise<TEventArgs>([CanBeNull] Handler<TEventArgs> handler, [NotNull] TEventArgs eventArgs)
        {
            Always.RequiresNotNull(eventArgs, nameof(eventArgs));
            Deliver(handler, eventArgs, QueueNotifications);
        }

        /// <inheritdoc/>
        void IComponentNotify.Raise<TEventArgs>(EventHandler<TEventArgs> handler, TEventArgs eventArgs, bool? enqueue)
        {
            Always.RequiresNotNull(eventArgs, nameof(eventArgs));
            Deliver(handler == null ? null : new Handler<TEventArgs>(handler.Invoke), eventArgs, enqueue ?? QueueNotifications);
        }

        /// <summary>
        /// For internal library use only.
        /// </summary>
        /// <param name="name">Name of the source place of the exception.</param>
        /// <param name="exception">Exception that was thrown.</param>
        protected virtual void CallbackError([NotNull] string name, [NotNull] Exception exception)
        {
            Always.RequiresNotNull(name, nameof(name));
            Always.RequiresNotNull(exception, nameof(exception));
            Trace.TraceWarning("Exception in callback \"{0}\": {1}", name, exception);
        }

        /// <summary>
        /// For internal library use only.
        /// </summary>
        /// <param name="name">Name of the source place of the exception.</param>
        /// <param name="exception">Exception that was thrown.</param>
        protected virtual void SendCallbackError([NotNull] string name, [NotNull] Exception exception)
        {
            Always.RequiresNotNull(name, nameof(name));
            Always.RequiresNotNull(exception, nameof(exception));
            Trace.TraceWarning("Exception when sending callback \"{0}\" to the synchronization context: {1}", name, exception);
        }

        /// <summary>
        /// Method that is called when the notification enqueuing overflows because memory at disposal required
        /// exceeds the preset limit.
        /// </summary>
        /// <param name="boundedQueueCapacity">Capacity of the bounded queue.</param>
        protected virtual void OnNotificationEnqueuerOverflow([ValueLimits(1, Int32.MaxValue)] int boundedQueueCapacity)
        {
            if (boundedQueueCapacity < 1)
                throw new ArgumentOutOfRangeException(nameof(boundedQueueCapacity));
        }

        /// <summary>
        /// Method that is called as soon as normal operation of the notification enqueuing can resume.
        /// </summary>
        /// <param name="overflowCount">Count of notifications that were dismissed during the overflow.</param>
        protected virtual void OnNotificationEnqueuerOverflowClearing([ValueLimits(1, Int64.MaxValue)] long overflowCount)
        {
            if (overflowCount < 1)
                throw new ArgumentOutOfRangeException(nameof(overflowCount));
        }

        /// <summary>
        /// For internal library use only.
        /// </summary>
        /// <param name="other"></param>
        /// <returns>For internal library use only.</returns>
        protected bool ValueEquals([NotNull] NotifyingWidget other)
        {
            Always.RequiresNotNull(other, nameof(other));
            return base.ValueEquals(other);
        }

        /// <summary>
        /// Stops the delivery of queued notifications.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Enqueuer<Action> enqueuer;
                lock (_serializeDelivery)
                {
                    _deliveryStopped = true;
                    enqueuer = _notificationEnqueuer;
                    _notificationEnqueuer = null;
                }
                Thread deliveryThread = _deliveryThread;
                // A handler that disposes the widget runs on the delivery thread, which then ends by itself.
                if (deliveryThread != null && deliveryThread != Thread.CurrentThread)
                    deliveryThread.Join(DeliveryPollTimeout * 4);
                enqueuer?.Dispose();
            }
            base.Dispose(disposing);
        }

        private static void Callback<TEventArgs>([NotNull] object state)
        {
            Always.RequiresNotNull(state, nameof(state));
            var callbackState = (CallbackState<TEventArgs>) state;
            NotifyingWidget notifyingWidget = callbackState.NotifyingWidget;
            notifyingWidget.SafeCallback(callbackState.Handler.GetType().ToString(),
                () => callbackState.Handler(notifyingWidget, callbackState.EventArgs));
        }

        [NotNull]
        private NotifyingWidget DeepClone() => new NotifyingWidget(this);

        private void Construct()
        {
            // SynchronizationContext.Current is null on threads that have none installed, such as
            // plain thread-pool threads. That is why the property is CanBeNull.
            SynchronizationContext = SynchronizationContext.Current;
        }

        private void Deliver<TEventArgs>([CanBeNull] Handler<TEventArgs> handler, [NotNull] TEventArgs eventArgs, bool enqueue)
        {
            if (handler == null)
                return;

            var callbackState = new CallbackState<TEventArgs>(handler, this, eventArgs);
            if (enqueue)
            {
                lock (_serializeDelivery)
                {
                    Enqueuer<Action> enqueuer = AssureDelivery();
                    if (enqueuer != null)
                    {
                        enqueuer.Push(() => Invoke<TEventArgs>(callbackState));
                        return;
                    }
                }
            }
            Invoke<TEventArgs>(callbackState);
        }

        private void Invoke<TEventArgs>([NotNull] CallbackState<TEventArgs> callbackState)
        {
            SynchronizationContext synchronizationContext = SynchronizationContext;
            if (synchronizationContext != null && synchronizationContext != SynchronizationContext.Current)
                SafeSendCallback(callbackState.Handler.GetType().ToString(), synchronizationContext, Callback<TEventArgs>, callbackState);
            else
                Callback<TEventArgs>(callbackState);
        }

        /// <summary>
        /// Creates the notification queue and its delivery thread when needed.
        /// </summary>
        /// <returns>The notification queue, or <see langword="null"/> when the widget is being disposed.</returns>
        [CanBeNull]
        private Enqueuer<Action> AssureDelivery()
        {
            lock (_serializeDelivery)
            {
                if (_deliveryStopped)
                    return null;
                if (_notificationEnqueuer == null)
                {
                    var enqueuer = new Enqueuer<Action>(() => NotificationQueueCapacity);
                    enqueuer.Overflow += (sender, args) =>
                        SafeCriticalCallback(nameof(OnNotificationEnqueuerOverflow), () => OnNotificationEnqueuerOverflow(enqueuer.BoundedQueueCapacity));
                    enqueuer.OverflowClearing += (sender, args) =>
                        SafeCriticalCallback(nameof(OnNotificationEnqueuerOverflowClearing), () => OnNotificationEnqueuerOverflowClearing(enqueuer.OverflowCount));
                    _notificationEnqueuer = enqueuer;
                    _deliveryThread = new Thread(() => DeliveryLoop(enqueuer))
                    {
                        IsBackground = true,
                        Name = $"{GetType().Name} notifications",
                    };
                    _deliveryThread.Start();
                }
                return _notificationEnqueuer;
            }
        }

        private void DeliveryLoop([NotNull] Enqueuer<Action> enqueuer)
        {
            int idleTime = 0;
            while (!_deliveryStopped)
            {
                Action[] actions = enqueuer.PullMultiple(DeliveryBatchSize, DeliveryPollTimeout);
                if (actions.Length == 0)
                {
                    idleTime += DeliveryPollTimeout;
                    if (idleTime < NotificationQueueIdleTimeToSleep)
                        continue;
                    // Idle long enough: the thread stops, and the next queued notification starts a new one.
                    lock (_serializeDelivery)
                    {
                        actions = enqueuer.PullMultiple(DeliveryBatchSize, 0);
                        if (actions.Length == 0)
                        {
                            if (_notificationEnqueuer == enqueuer)
                            {
                                _notificationEnqueuer = null;
                                _deliveryThread = null;
                            }
                            enqueuer.Dispose();
                            return;
                        }
                    }
                }
                idleTime = 0;
                foreach (Action action in actions)
                    action();
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void SafeCallback([NotNull] string name, [NotNull] Action action)
        {
            Always.RequiresNotNull(name, nameof(name));
            Always.RequiresNotNull(action, nameof(action));

            try
            {
                action();
            }
            catch (Exception exception)
            {
                CallbackError(name, exception);
            }
        }

        /// <summary>
        /// Only state may be null. The name, context and callback are required.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void SafeSendCallback([NotNull] string name,
            [NotNull] SynchronizationContext synchronizationContext,
            [NotNull] SendOrPostCallback callback, [CanBeNull] object state)
        {
            Always.RequiresNotNull(name, nameof(name));
            Always.RequiresNotNull(synchronizationContext, nameof(synchronizationContext));
            Always.RequiresNotNull(callback, nameof(callback));

            try
            {
                synchronizationContext.Send(callback, state);
            }
            catch (Exception exception)
            {
                SendCallbackError(name, exception);
            }
        }

        private const int DeliveryBatchSize = 256;

        private const int DeliveryPollTimeout = 250;

        [NonSerialized]
        [NotNull]
        private readonly object _serializeDelivery = new object();

        [NonSerialized]
        [CanBeNull]
        private Enqueuer<Action> _notificationEnqueuer;

        [NonSerialized]
        [CanBeNull]
        private Thread _deliveryThread;

        [NonSerialized]
        private volatile bool _deliveryStopped;

        /// <summary>
        /// A state record for a callback.
        /// </summary>
        /// <typeparam name="TEventArgs"></typeparam>
        private sealed class CallbackState<TEventArgs>
        {
            public CallbackState([NotNull] Handler<TEventArgs> handler,
                [NotNull] NotifyingWidget notifyingWidget, [NotNull] TEventArgs eventArgs)
            {
                Handler = handler;
                NotifyingWidget = notifyingWidget;
                EventArgs = eventArgs;
            }

            [NotNull]
            public NotifyingWidget NotifyingWidget { get; }

            [NotNull]
            public Handler<TEventArgs> Handler { get; }

            [NotNull]
            public TEventArgs EventArgs { get; }
        }
    }
}
