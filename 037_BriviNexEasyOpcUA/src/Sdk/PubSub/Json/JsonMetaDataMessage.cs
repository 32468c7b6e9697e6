/*
 * Represents a received or generated JSON discovery message that carries dataset metadata. The
 * base class keeps the timing, origin, publisher, writer group name, message identity and the
 * retain and compressed flags. This class adds the writer id, the writer name and the metadata,
 * all fixed at construction.
 */
using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using Opc.Ua;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Json
{
    [CLSCompliant(false)]
    [ComVisible(false)]
    public class JsonMetaDataMessage : JsonDiscoveryMessage
    {
        /// <summary>
        /// Only origin is checked for null; publisher id, writer group name, writer name and
        /// metadata may all be null.
        /// </summary>
        public JsonMetaDataMessage(
            long tickReceivedOrGenerated, DateTimeOffset dateTimeOffsetReceivedOrGenerated,
            [NotNull] object origin, [CanBeNull] object publisherId, [CanBeNull] string writerGroupName,
            [CanBeNull] string messageId, [CanBeNull] string messageType, DateTime timestamp,
            ushort dataSetWriterId, [CanBeNull] string dataSetWriterName,
            [CanBeNull] DataSetMetaDataType metaData, bool retain, bool compressed)
        : base(tickReceivedOrGenerated, dateTimeOffsetReceivedOrGenerated, origin.PassThroughNonNull(nameof(origin)), publisherId, writerGroupName,
            messageId, messageType, timestamp, retain, compressed)
        {
            DataSetWriterId = dataSetWriterId;
            DataSetWriterName = dataSetWriterName;
            MetaData = metaData;
        }

        public ushort DataSetWriterId { get; }
        [CanBeNull]
        public string DataSetWriterName { get; }
        [CanBeNull]
        public DataSetMetaDataType MetaData { get; }

        /// <summary>
        /// Returns a human readable representation of this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="String"/> that contains a human readable representation of this instance.
        /// </returns>
        [MustUseReturnValue]
        public override string ToString()
        {
            // The metadata name is appended only when metadata is present: a MetaData.Name of
            // "Boiler" adds ", metaData=Boiler", and with no metadata the base text is returned
            // unchanged.
            return
                base.ToString() +
                (MetaData is null ? "" : ", metaData=" + MetaData.Name);
        }
    }
}
