using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.PubSub.Services;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub
{
    /// <summary>
    /// Class representing a captured network message (if the network message decoding failed) or a part of a network message (if the network message decoding succeeded).
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.CLSCompliant(false)]
    [Designable(false)]
    public class CaptureNotification : Notification
    {
        /// <summary>
        /// Initializes a new instance of this class, based on its properties.
        /// </summary>
        /// <param name="tickReceived">Tick count (in 100-ns units) when the notification was received</param>
        /// <param name="dateTimeOffsetReceived">Date, time and timezone offset when the notification was received</param>
        /// <param name="notificationHeader">Notification header</param>
        public CaptureNotification(long tickReceived, System.DateTimeOffset dateTimeOffsetReceived, UAPubSubCaptureTypes captureType,
            [NotNull] NotificationHeader notificationHeader)
            : this(tickReceived, dateTimeOffsetReceived, captureType, Always.PassThroughNonNull(notificationHeader),
                null)
        {
        }

        /// <summary>
        /// Initializes a new instance of this class, based on its properties.
        /// </summary>
        /// <param name="tickReceived">Tick count (in 100-ns units) when the notification was received</param>
        /// <param name="dateTimeOffsetReceived">Date, time and timezone offset when the notification was received</param>
        /// <param name="notificationHeader">Notification header</param>
        /// <param name="captureData">Captured data</param>
        public CaptureNotification(long tickReceived, System.DateTimeOffset dateTimeOffsetReceived, UAPubSubCaptureTypes captureType,
            [NotNull] NotificationHeader notificationHeader, [CanBeNull] byte[] captureData)
            : base(tickReceived, dateTimeOffsetReceived, Always.PassThroughNonNull(notificationHeader))
        {
            // The array is stored as given and not copied, so later changes by the caller show
            // through this property. Null is allowed and is what the shorter constructor passes.
            CaptureData = captureData;
            CaptureType = captureType;
        }

        /// <summary>
        /// Captured data
        /// </summary>
        [CanBeNull]
        public byte[] CaptureData { get; }

        /// <summary>
        /// The kind of capture, set by the caller; no check ties it to whether capture data is
        /// present.
        /// </summary>
        public UAPubSubCaptureTypes CaptureType { get; }
    }
}
