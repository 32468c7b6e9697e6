using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

using SparkplugNet.Core.Node;
using SparkplugNet.VersionB.Data;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasySparkplug.Implementation.NetSparkplug
{
    /// <summary>
    /// A representation of a .NET Sparkplug node.
    /// </summary>
    // Intentional abstract class.
    internal abstract class NetSparkplugNodeRecord : NetSparkplugComponentRecord
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NetSparkplugNodeRecord"/> class.
        /// </summary>
        /// <param name="connectionDescriptor">
        /// An object that uniquely characterizes the collection of nodes and devices that combine into a single Sparkplug system.
        /// </param>
        /// <param name="connectionParameters">
        /// An object that describes the parameters used when connecting to the system.
        /// </param>
        /// <param name="netSparkplugEdgeNodeProvider">The provider of the edge node.</param>
        protected NetSparkplugNodeRecord(
            [NotNull] SparkplugConnectionDescriptor connectionDescriptor,
            [NotNull] SparkplugConnectionParameters connectionParameters,
            [NotNull] NetSparkplugEdgeNodeProvider netSparkplugEdgeNodeProvider)
        : base(Check.PassThroughNonNull(connectionDescriptor, nameof(connectionDescriptor)),
            Check.PassThroughNonNull(connectionParameters, nameof(connectionParameters)),
            Check.PassThroughNonNull(netSparkplugEdgeNodeProvider, nameof(netSparkplugEdgeNodeProvider)))
        {
            // The provider was already checked for null when it was passed to the base
            // constructor, so it is stored as is.
            NetSparkplugEdgeNodeProvider = netSparkplugEdgeNodeProvider;
        }

        [CanBeNull]
        public SparkplugNodeOptions SdkSparkplugNodeOptions
        {
            // This is a cast over the base options; it throws if the base holds options of another
            // type, and gives null while none are set.
            get => (SparkplugNodeOptions) SdkSparkplugBaseOptions;
            protected set => SdkSparkplugBaseOptions = value;
        }

        /// <summary>
        /// Gets or sets the value of the "Birth/death sequence number" on the Sparkplug node.
        /// </summary>
        /// <value>
        /// The "Birth/death sequence number" on the Sparkplug node.
        /// </value>
        public abstract byte BirthDeathSequenceNumber { get; set; }

        [NotNull]
        protected NetSparkplugEdgeNodeProvider NetSparkplugEdgeNodeProvider { get; }

        /// <summary>
        /// Errors are returned rather than thrown, so callers must check the result before using
        /// the options.
        /// </summary>
        [CanBeNull]
        protected Exception CreateSdkSparkplugNodeOptions([CanBeNull] out SparkplugNodeOptions sdkSparkplugNodeOptions)
        {
            // The out parameter is cleared first so that every return path leaves it defined.
            sdkSparkplugNodeOptions = default;

            // Options.
            Exception exception = GetSdkSparkplugOptionsData(NetSparkplugEdgeNodeProvider.EdgeNodeId,
                out string hostName, out int port, out string username, out string password,
                out string clientParameters, out TimeSpan keepAliveInterval, out var sparkplugMqttProtocolVersion,
                out var tlsParameters, out var websocketParameters);
            // On failure the out parameter stays default (null), and no options object is built.
            if (exception != null)
            {
                return exception;
            }

            string scadaHostIdentifier = NetSparkplugEdgeNodeProvider.PrimaryHostId;
            string groupIdentifier = NetSparkplugEdgeNodeProvider.GroupId;
            string edgeNodeId = NetSparkplugEdgeNodeProvider.EdgeNodeId;
            // When websocket parameters are present, the host name is replaced by their URI,
            // because the SDK gives the URI priority and this keeps the two values consistent.
            if (websocketParameters != null) // URI has priority, in the SDK.
            {
                hostName = websocketParameters.Uri;
            }
            // Rebirth and republishing of device metrics on reconnect are turned off in the SDK,
            // so after a reconnect births must be published by callers of PublishNodeBirth and
            // PublishDeviceBirth. The options carry the token of this record's cancellation
            // source, so cancelling it affects the SDK node.
            sdkSparkplugNodeOptions = new SparkplugNodeOptions(hostName, port, username, password,
                clientParameters, scadaHostIdentifier, keepAliveInterval, sparkplugMqttProtocolVersion,
                tlsParameters, websocketParameters, groupIdentifier, edgeNodeId, CancellationTokenSource.Token)
            {
                PublishNodeBirthOnReconnect = false,
                PublishKnownDeviceMetricsOnReconnect = false,
                ScadaHostIdentifier = scadaHostIdentifier,
            };
            // A null return means success; the caller must then use the out parameter.
            return null;
        }

        [NotNull]
        public abstract Task PublishDeviceBirth([NotNull] IEnumerable<NetSparkplugMetricRecord> metricRecords,
            [NotNull] string deviceId);

        /// <summary>
        /// The identification mode decides whether metrics go out by name or by alias.
        /// </summary>
        [NotNull]
        public abstract Task PublishDeviceData([NotNull] IEnumerable<NetSparkplugMetricRecord> metricRecords,
            [NotNull] string deviceId, SparkplugMetricIdentificationMode metricIdentificationMode);

        [NotNull]
        public abstract Task PublishDeviceDeath([NotNull] string deviceId);

        /// <summary>
        /// May return null, so callers must check before publishing the record.
        /// </summary>
        [CanBeNull]
        public abstract NetSparkplugMetricRecord CreateMetricRecord([CanBeNull] string name, DataType dataType, [CanBeNull] object value);

        [NotNull]
        public abstract Task PublishNodeBirth([NotNull] IEnumerable<NetSparkplugMetricRecord> metricRecords);

        [NotNull]
        public abstract Task PublishNodeData([NotNull] IEnumerable<NetSparkplugMetricRecord> metricRecords,
            SparkplugMetricIdentificationMode metricIdentificationMode);
    }
}
