// Event notifications of one OPC-A&E subscription and the queue that hands them over to NetApiAeSubscriptions.
using System;
using System.Collections.Generic;
using System.Threading;
using JetBrains.Annotations;
using Opc.Ae;

namespace BriviNex.EasyOpc.Implementation.NetApi.AlarmsAndEvents
{
    /// <summary>
    /// One callback of an OPC-A&amp;E subscription: the notifications, with the refresh flags they came with.
    /// </summary>
    internal sealed class NetApiOpcAeEventNotifications
    {
        public NetApiOpcAeEventNotifications(Guid subscriptionId, [CanBeNull, ItemNotNull] EventNotification[] notifications,
            bool refresh, bool lastRefresh)
        {
            SubscriptionId = subscriptionId;
            Notifications = notifications;
            Refresh = refresh;
            LastRefresh = lastRefresh;
        }

        /// <summary>
        /// The subscription the notifications belong to.
        /// </summary>
        public Guid SubscriptionId { get; }

        [CanBeNull, ItemNotNull]
        public EventNotification[] Notifications { get; }

        /// <summary>
        /// The notifications are a part of a refresh.
        /// </summary>
        public bool Refresh { get; }

        /// <summary>
        /// The notifications end a refresh.
        /// </summary>
        public bool LastRefresh { get; }
    }

    /// <summary>
    /// Receives the notifications of one OPC-A&amp;E subscription from the server and passes them, in the order they
    /// came, to the callback set on it. The callback runs on a thread pool thread, one batch at a time.
    /// </summary>
    /// <remarks>
    /// Notifications that arrive while no callback is set wait until one is set; resetting the callback drops
    /// them.
    /// </remarks>
    internal sealed class NetApiOpcAeEventNotificationsQueue
    {
        public NetApiOpcAeEventNotificationsQueue(Guid subscriptionId)
        {
            _subscriptionId = subscriptionId;
        }

        /// <summary>
        /// The handler given to the server for the subscription (an <see cref="EventChangedEventHandler"/>).
        /// </summary>
        public void Subscription_EventChanged([CanBeNull, ItemNotNull] EventNotification[] notifications, bool refresh,
            bool lastRefresh)
        {
            lock (_queue)
            {
                _queue.Enqueue(new NetApiOpcAeEventNotifications(_subscriptionId, notifications, refresh, lastRefresh));
                StartDelivery();
            }
        }

        public void SetCallback([NotNull] Action<NetApiOpcAeEventNotifications> callback)
        {
            lock (_queue)
            {
                _callback = callback;
                StartDelivery();
            }
        }

        public void ResetCallback()
        {
            lock (_queue)
            {
                _callback = null;
                _queue.Clear();
            }
        }

        // Called under the lock.
        private void StartDelivery()
        {
            if (_delivering || _callback == null || _queue.Count == 0)
                return;
            _delivering = true;
            ThreadPool.QueueUserWorkItem(_ => Deliver());
        }

        private void Deliver()
        {
            for (;;)
            {
                Action<NetApiOpcAeEventNotifications> callback;
                NetApiOpcAeEventNotifications notifications;
                lock (_queue)
                {
                    if (_callback == null || _queue.Count == 0)
                    {
                        _delivering = false;
                        return;
                    }
                    callback = _callback;
                    notifications = _queue.Dequeue();
                }
                try
                {
                    callback(notifications);
                }
                catch (Exception)
                {
                    // A failing receiver must not stop the delivery of the later notifications.
                }
            }
        }

        private readonly Guid _subscriptionId;

        [NotNull, ItemNotNull]
        private readonly Queue<NetApiOpcAeEventNotifications> _queue = new Queue<NetApiOpcAeEventNotifications>();

        [CanBeNull]
        private Action<NetApiOpcAeEventNotifications> _callback;

        private bool _delivering;
    }
}
