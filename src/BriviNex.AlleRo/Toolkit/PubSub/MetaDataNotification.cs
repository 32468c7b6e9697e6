using Opc.Ua;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub
{
    /// <summary>
    /// Represents a metadata notification
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.CLSCompliant(false)]
    public sealed class MetaDataNotification : Notification
    {
        /// <summary>
        /// Initializes a new instance of this class, based on its properties.
        /// </summary>
        /// <param name="tickReceived">Tick count (in 100-ns units) when the notification was received</param>
        /// <param name="dateTimeOffsetReceived">Date, time and timezone offset when the notification was received</param>
        /// <param name="notificationHeader">Notification header</param>
        /// <param name="publisherId">Publisher Id</param>
        /// <param name="writerGroupName">Writer group name</param>
        /// <param name="dataSetWriterId">Data set writer Id</param>
        /// <param name="dataSetWriterName">Data set writer name</param>
        /// <param name="dataSetMetaData">Data set metadata</param>
        /// <param name="statusCode">Status code</param>
        public MetaDataNotification(long tickReceived, System.DateTimeOffset dateTimeOffsetReceived,
            [NotNull] NotificationHeader notificationHeader,
            [CanBeNull] object publisherId,
            [CanBeNull] string writerGroupName, ushort dataSetWriterId, [CanBeNull] string dataSetWriterName,
            [CanBeNull] DataSetMetaDataType dataSetMetaData, StatusCode statusCode) : base(tickReceived,
            dateTimeOffsetReceived,
            Always.PassThroughNonNull(notificationHeader))
        {
            // Metadata, name fields and publisher id may be null; only the header is required.
            DataSetMetaData = dataSetMetaData;
            DataSetWriterId = dataSetWriterId;
            DataSetWriterName = dataSetWriterName;
            PublisherId = publisherId;
            StatusCode = statusCode;
            WriterGroupName = writerGroupName;
        }

        /// <summary>
        /// Data set metadata
        /// </summary>
        [CanBeNull]
        public DataSetMetaDataType DataSetMetaData { get; }

        /// <summary>
        /// Data set writer Id
        /// </summary>
        public ushort DataSetWriterId { get; private set; }

        /// <summary>
        /// Data set writer name
        /// </summary>
        [CanBeNull]
        public string DataSetWriterName { get; private set; }

        /// <summary>
        /// Publisher Id
        /// </summary>
        [CanBeNull]
        public object PublisherId { get; private set; }

        /// <summary>
        /// Get-only, so the status code is kept even by clones that take new identifiers from a
        /// header.
        /// </summary>
        public StatusCode StatusCode { get; }

        /// <summary>
        /// Writer group name
        /// </summary>
        [CanBeNull]
        public string WriterGroupName { get; private set; }

        /// <summary>
        /// Null members show as empty text in the interpolation. Example output: "P1, G1, 5/W1,
        /// Good".
        /// </summary>
        public override string ToString() =>
            $"{PublisherId}, {WriterGroupName}, {DataSetWriterId}/{DataSetWriterName}, {StatusCode}";

        /// <summary>
        /// Unlike the data set version, the publisher and writer identifiers are also replaced with
        /// those from the new header so they stay consistent with it.
        /// </summary>
        [NotNull]
        internal MetaDataNotification MemberwiseCloneWith([NotNull] NotificationHeader notificationHeader)
        {
            // The metadata and status code are shared with the original; only header-derived
            // fields change.
            var other = (MetaDataNotification)MemberwiseClone();
            // Assigned first so that a null header throws before any other field of the copy is
            // changed.
            other.NotificationHeader = notificationHeader;
            other.PublisherId = notificationHeader.PublisherId;
            other.WriterGroupName = notificationHeader.WriterGroupName;
            other.DataSetWriterId = notificationHeader.DataSetWriterId;
            other.DataSetWriterName = notificationHeader.DataSetWriterName;
            return other;
        }
    }
}
