/*
 * Shared base for application records built on SparkplugNet. It holds the application provider and
 * turns that provider's connection settings and host id into SDK application options. Derived
 * records call CreateSdkSparkplugApplicationOptions to get those options, and they implement
 * metric creation plus the command and state publishing members. The typed options property reads
 * and writes the same storage that the base record keeps for its SDK options.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

using SparkplugNet.Core.Application;
using SparkplugNet.Core.Enumerations;
using SparkplugNet.VersionB.Data;

namespace BriviNex.EasySparkplug.Implementation.NetSparkplug
{
    /// <summary>
    /// A record of a Sparkplug Application that was created with the NetSparkplug SDK.
    /// </summary>
    internal abstract class NetSparkplugApplicationRecord : NetSparkplugComponentRecord
    {
        /// <summary>
        /// Arguments are null-checked on their way to the base, and the provider is also kept here
        /// under its application-specific type.
        /// </summary>
        protected NetSparkplugApplicationRecord(
            [NotNull] SparkplugConnectionDescriptor connectionDescriptor,
            [NotNull] SparkplugConnectionParameters connectionParameters,
            [NotNull] NetSparkplugApplicationProvider netSparkplugApplicationProvider)
            : base(
                connectionDescriptor.PassThroughNonNull(nameof(connectionDescriptor)),
                connectionParameters.PassThroughNonNull(nameof(connectionParameters)),
                netSparkplugApplicationProvider.PassThroughNonNull(nameof(netSparkplugApplicationProvider))
                )
        {
            NetSparkplugApplicationProvider = netSparkplugApplicationProvider;
        }

        /// <summary>
        /// Only derived records can set this; nothing in this class writes it.
        /// </summary>
        public DateTime DeathTimestamp { get; protected set; }

        /// <summary>
        /// Views the base record's options through a cast, so a read throws InvalidCastException if
        /// the base holds options of another type, while null reads as null.
        /// </summary>
        [CanBeNull]
        public SparkplugApplicationOptions SdkSparkplugApplicationOptions
        {
            get => (SparkplugApplicationOptions)SdkSparkplugBaseOptions;
            protected set => SdkSparkplugBaseOptions = value;
        }

        [NotNull]
        protected NetSparkplugApplicationProvider NetSparkplugApplicationProvider { get; }

        /// <summary>
        /// Returns null on success with the options in the out parameter; on failure it returns the
        /// exception and leaves the out parameter null, which is why that parameter is cleared
        /// first.
        /// </summary>
        [CanBeNull]
        protected Exception CreateSdkSparkplugApplicationOptions([CanBeNull] out SparkplugApplicationOptions sdkSparkplugApplicationOptions)
        {
            sdkSparkplugApplicationOptions = null;

            // Create SDK options (using the base class)
            Exception exception =
                GetSdkSparkplugOptionsData(
                    NetSparkplugApplicationProvider.HostId,
                    out string serverUrl,
                    out int servertcpPort,
                    out string username,
                    out string password,
                    out string clientCertificateThumbprint,
                    out TimeSpan messageTimeout,
                    out SparkplugMqttProtocolVersion protocolVersion,
                    out var tlsOptions,
                    out var webSocketOptions
                    );

            // A failure here ends the method before any options object is built.
            if (exception is not null)
                return exception;

            // Correctly set hostId
            string hostId = NetSparkplugApplicationProvider.HostId;

            // Read other application-specific options
            var isAnnounced = NetSparkplugApplicationProvider.IsAnnounced;

            // When WebSocket options are present, their URI replaces the server URL given to the
            // SDK, while the TCP port is still passed unchanged.
            if (webSocketOptions is not null)
                serverUrl = webSocketOptions.Uri;

            // The options carry the record's cancellation token, so cancelling that source reaches
            // the SDK through these options.
            sdkSparkplugApplicationOptions = new SparkplugApplicationOptions(
                serverUrl,
                servertcpPort,
                username,
                password,
                clientCertificateThumbprint,
                hostId,
                messageTimeout,
                protocolVersion,
                tlsOptions,
                webSocketOptions,
                isAnnounced,
                CancellationTokenSource.Token
                );

            return null;
        }

        /// <summary>
        /// Implementations may return null when a metric cannot be created, so callers must check
        /// the result.
        /// </summary>
        [CanBeNull]
        public abstract NetSparkplugMetricRecord CreateMetricRecord([CanBeNull] string name, DataType dataType, [CanBeNull] object value);

        [NotNull]
        public abstract Task PublishDeviceCommand([NotNull] IEnumerable<NetSparkplugMetricRecord> metricRecords, [NotNull] string groupId, [NotNull] string edgeNodeId, [NotNull] string deviceId, SparkplugMetricIdentificationMode metricIdentificationMode);

        [NotNull]
        public abstract Task PublishNodeCommand([NotNull] IEnumerable<NetSparkplugMetricRecord> metricRecords, [NotNull] string groupId, [NotNull] string edgeNodeId, SparkplugMetricIdentificationMode metricIdentificationMode);

        [NotNull]
        public abstract Task PublishStateOnline();
    }
}
