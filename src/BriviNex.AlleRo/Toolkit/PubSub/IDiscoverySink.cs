/*
 * Receives discovery announcements read from a PubSub connection, with one callback per
 * announcement kind (application, data set writer configuration, connection, server endpoints,
 * status) and one for errors. Each callback gets the connection configuration and a receipt time
 * given both as a tick count and a DateTimeOffset; all but OnError also get the publisher ID as an
 * untyped object.
 */
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using Opc.Ua;

using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.Sdk.PubSub;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub
{
    /// <summary>
    /// Intended for internal use only. Its declaration is public because there's a possibility of an
    /// application developer providing a custom implementation if needed.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    public interface IDiscoverySink
    {
        /// <summary>
        /// timestamp is separate from the receipt time; the description and capabilities may be
        /// null, and capability entries may themselves be null.
        /// </summary>
        void OnApplicationDescription(long tickReceived, DateTimeOffset dateTimeOffsetReceived,
            [NotNull] PubSubConnectionDataType pubSubConnectionData, [NotNull] object publisherId,
            DateTime timestamp, [CanBeNull] ApplicationDescription applicationDescription,
            [CanBeNull, ItemCanBeNull] StringCollection applicationCapabilities);

        /// <summary>
        /// Writer group and data set writer data may both be null; statusCode accompanies them.
        /// </summary>
        void OnDataSetWriterConfiguration(long tickReceived, DateTimeOffset dateTimeOffsetReceived,
            [NotNull] PubSubConnectionDataType pubSubConnectionData, [NotNull] object publisherId,
            ushort dataSetWriterId,
            [CanBeNull] WriterGroupDataType writerGroupData, [CanBeNull] DataSetWriterDataType dataSetWriterData,
            StatusCode statusCode);

        void OnError(long tick, DateTimeOffset dateTimeOffset, [NotNull] OperationResult operationResult,
            [NotNull] PubSubConnectionDataType pubSubConnectionData, [NotNull] PubSubLocators pubSubLocators);

        void OnPubSubConnection(long tickReceived, DateTimeOffset dateTimeOffsetReceived,
            [NotNull] PubSubConnectionDataType pubSubConnectionData, [NotNull] object publisherId,
            [CanBeNull] PubSubConnectionDataType announcedPubSubConnectionData);

        /// <summary>
        /// Endpoints may be null or hold null entries, with statusCode passed beside them.
        /// </summary>
        void OnServerEndpoints(long tickReceived, DateTimeOffset dateTimeOffsetReceived,
            [NotNull] PubSubConnectionDataType pubSubConnectionData, [NotNull] object publisherId,
            [CanBeNull, ItemCanBeNull] EndpointDescriptionCollection endpoints, StatusCode statusCode);

        void OnStatus(long tickReceived, DateTimeOffset dateTimeOffsetReceived,
            [NotNull] PubSubConnectionDataType pubSubConnectionData, [NotNull] object publisherId,
            DateTime timestamp, bool isCyclic, PubSubState pubSubState, DateTime nextReportTime,
            [NotNull] string messageMappingName);
    }
}
