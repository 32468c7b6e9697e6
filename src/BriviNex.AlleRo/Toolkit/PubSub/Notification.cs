using System;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub
{
    /// <summary>
    /// Represents a notification that comes from the subscriber UAPubSub.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.CLSCompliant(false)]
    [Designable(false)]
    public abstract class Notification : Object2
    {
        /// <summary>
        /// Notification header.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private NotificationHeader _notificationHeader;

        /// <summary>
        /// Base for all subscriber notifications; the tick and wall-clock receive time are fixed
        /// for the life of the object.
        /// </summary>
        protected Notification(long tickReceived, DateTimeOffset dateTimeOffsetReceived,
            [NotNull] NotificationHeader notificationHeader)
        {
            // A negative tick count is rejected with ArgumentOutOfRangeException; zero is
            // accepted.
            Always.Requires<ArgumentOutOfRangeException>(tickReceived >= 0, nameof(tickReceived));
            Always.RequiresNotNull(notificationHeader, nameof(notificationHeader));

            // The receive time is not validated; any DateTimeOffset, including default, is
            // accepted.
            DateTimeOffsetReceived = dateTimeOffsetReceived;
            _notificationHeader = notificationHeader;
            TickReceived = tickReceived;
        }

        /// <summary>
        /// DateTimeOffset of the notification
        /// </summary>
        public DateTimeOffset DateTimeOffsetReceived { get; }

        /// <summary>
        /// Notification header.
        /// </summary>
        [NotNull]
        public NotificationHeader NotificationHeader
        {
            // Never null: both the constructor and the setter reject null.
            get => _notificationHeader;
            // Protected so that only derived clones can swap the header after construction.
            protected set => _notificationHeader = Always.PassThroughNonNull(value);
        }

        /// <summary>
        /// Gets the tick count (in 100-ns units) of the tick when the notification has been
        /// received. The tick count can be used to correlate the time when the notification
        /// was received with other timing events.
        /// </summary>
        public long TickReceived { get; }

        /// <summary>
        /// Empty, so no invariant is checked beyond the constructor and setter guards.
        /// </summary>
        [ThrowsNothing]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
