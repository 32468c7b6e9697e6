/*
 * Subclass of the SDK Subscription that exposes whether publishing is enabled by reading the base
 * class's private m_publishingEnabled field through reflection; the FieldInfo is resolved once for
 * the type.
 */
using System.Diagnostics;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using Opc.Ua.Server;


namespace BriviNex.EasyOpc.UA.Toolkit.Sdk
{
    internal class ToolkitSubscription : Subscription
    {
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly FieldInfo m_publishingEnabledFieldInfo =
            typeof(Subscription).GetRequiredField("m_publishingEnabled", BindingFlags.NonPublic | BindingFlags.Instance);

        public ToolkitSubscription([NotNull] IServerInternal server, [NotNull] ISession session, uint subscriptionId,
    double publishingInterval, uint maxLifetimeCount, uint maxKeepAliveCount, uint maxNotificationsPerPublish,
    byte priority, bool publishingEnabled, uint maxMessageCount)
            : base(Check.PassThroughNonNull(server, nameof(server)), Check.PassThroughNonNull(session, nameof(session)),
                subscriptionId, publishingInterval, maxLifetimeCount, maxKeepAliveCount, maxNotificationsPerPublish,
                priority, publishingEnabled, maxMessageCount)
        {
        }

        /// <summary>
        /// Read through reflection on every access, so it returns the base's current value rather
        /// than the constructor argument.
        /// </summary>
        public bool PublishingEnabled => (bool)m_publishingEnabledFieldInfo.GetValue(this);
    }
}
