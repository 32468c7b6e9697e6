/*
 * Extends the SDK subscription manager so that each subscription built by its CreateSubscription
 * is a ToolkitSubscription, and adds lookup by Id and a change event. The base's private message
 * limit and subscription table are reached through FieldInfo objects. These are resolved once for
 * the type and read again on every property access, so the values always reflect the base's
 * current state.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Reflection;
using JetBrains.Annotations;
using Opc.Ua;
using Opc.Ua.Server;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;


namespace BriviNex.EasyOpc.UA.Toolkit.Sdk
{
    internal class ToolkitSubscriptionManager : SubscriptionManager
    {
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly FieldInfo m_maxMessageCountFieldInfo =
            typeof(SubscriptionManager).GetRequiredField("m_maxMessageCount", BindingFlags.NonPublic | BindingFlags.Instance);

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly FieldInfo m_subscriptionsFieldInfo =
            typeof(SubscriptionManager).GetRequiredField("m_subscriptions", BindingFlags.NonPublic | BindingFlags.Instance);

        public ToolkitSubscriptionManager([NotNull] IServerInternal server,
            [NotNull] ApplicationConfiguration configuration)
            : base(Check.PassThroughNonNull(server, nameof(server)), Check.PassThroughNonNull(configuration, nameof(configuration)))
        {
            // Kept so that CreateSubscription can pass the server to each new subscription.
            ServerInternal = server;
        }

        [CanBeNull]
        public ISubscription FindSubscription(uint subscriptionId)
        {
            // Looks up the Id in the base's live concurrent table; an unknown Id returns null
            // rather than throwing.
            return m_subscriptions.TryGetValue(subscriptionId, out ISubscription subscription) ? subscription : null;
        }

        protected uint m_maxMessageCount => (uint)m_maxMessageCountFieldInfo.GetValue(this);

        [NotNull]
        [ElementsNotNull]
        protected ConcurrentDictionary<uint, ISubscription> m_subscriptions =>
            (ConcurrentDictionary<uint, ISubscription>)m_subscriptionsFieldInfo.GetValue(this);

        [field: NonSerialized]
        public event SubscriptionEventHandler SubscriptionChanged;

        [NotNull]
        protected IServerInternal ServerInternal { get; }

        [NotNull]
        protected override ISubscription CreateSubscription(
            [NotNull] OperationContext context, uint subscriptionId, double publishingInterval, uint lifetimeCount,
            uint keepAliveCount, uint maxNotificationsPerPublish, byte priority, bool publishingEnabled)
        {
            // The session comes from the operation context. The base's current m_maxMessageCount
            // is read through reflection at creation time and passed on to the new subscription.
            return new ToolkitSubscription(ServerInternal, context.Session, subscriptionId, publishingInterval,
                lifetimeCount, keepAliveCount, maxNotificationsPerPublish, priority, publishingEnabled, m_maxMessageCount);
        }

        protected internal virtual void OnSubscriptionChanged([NotNull] ISubscription subscription)
        {
            // Raised with the subscription and false as the flag argument; with no handlers
            // attached, nothing happens.
            SubscriptionChanged?.Invoke(subscription, false);
        }
    }
}
