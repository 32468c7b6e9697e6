using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.Sdk.PubSub;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub
{
    /// <summary>
    /// Represents a notification
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.CLSCompliant(false)]
    public sealed class DataSetNotification : Notification
    {
        /// <summary>
        /// Initializes a new instance of this class, based on its properties.
        /// </summary>
        /// <param name="tickReceived">Tick count (in 100-ns units) when the notification was received</param>
        /// <param name="dateTimeOffsetReceived">Date, time and timezone offset when the notification was received</param>
        /// <param name="notificationHeader">Notification header</param>
        /// <param name="dataSetFieldsData">Data set fields data</param>
        public DataSetNotification(long tickReceived, System.DateTimeOffset dateTimeOffsetReceived,
            [NotNull] NotificationHeader notificationHeader, [NotNull] DataSetFieldsData dataSetFieldsData) : base(
            tickReceived, dateTimeOffsetReceived,
            Always.PassThroughNonNull(notificationHeader))
        {
            // The header is checked in the base constructor, and this check covers the fields data
            // before it is stored.
            Always.RequiresNotNull(dataSetFieldsData, nameof(dataSetFieldsData));

            // Stored by reference; clones made below share this same fields data object.
            DataSetFieldsData = dataSetFieldsData;
        }

        /// <summary>
        /// Data set fields data
        /// </summary>
        [NotNull]
        public DataSetFieldsData DataSetFieldsData { get; }

        /// <summary>
        /// Returns a shallow copy that differs only in its header; the receive time, tick and
        /// fields data are shared with the original.
        /// </summary>
        [NotNull]
        internal DataSetNotification MemberwiseCloneWith([NotNull] NotificationHeader notificationHeader)
        {
            // MemberwiseClone skips the constructors, so the null checks run only through the
            // header setter.
            var other = (DataSetNotification)MemberwiseClone();
            // The base setter rejects a null header and throws before the clone is returned.
            other.NotificationHeader = notificationHeader;
            return other;
        }
    }
}
