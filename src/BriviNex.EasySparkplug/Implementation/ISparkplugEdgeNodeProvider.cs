using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;

namespace BriviNex.EasySparkplug.Implementation
{
    /// <summary>
    /// Core provider of the Sparkplug edge node.
    /// </summary>
    internal interface ISparkplugEdgeNodeProvider : ISparkplugComponentProvider, IReadOnlyStartable
    {
        /// <summary>
        /// May be null, so the provider must check it before raising any callback.
        /// </summary>
        [CanBeNull]
        ISparkplugEdgeNodeCallbacks Callbacks { get; set; }

        /// <summary>
        /// Sparkplug Edge Node ID.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        string EdgeNodeId { get; }

        /// <summary>
        /// Sparkplug Group ID.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        string GroupId { get; }

        /// <summary>
        /// The Sparkplug Host ID of the associated Host Application.
        /// </summary>
        /// <remarks>
        /// This identification is used to generate Sparkplug Host STATE messages by the Sparkplug Edge Node.
        /// </remarks>
        [NotNull]
        [ThrowsNothing]
        string PrimaryHostId { get; set; }

        // ==========

        byte BirthDeathSequenceNumber { get; set; }

        // ==========

        [CanBeNull]
        [ThrowsNothing]
        Exception PublishDeviceBirth([NotNull] string deviceId, [NotNull] SparkplugPayload payload);

        /// <summary>
        /// A null device ID publishes data for the edge node itself rather than for a device.
        /// </summary>
        [CanBeNull]
        [ThrowsNothing]
        Exception PublishData([CanBeNull] string deviceId, [NotNull] SparkplugPayload payload, bool lastDataOnly,
            SparkplugMetricIdentificationMode metricIdentificationMode);

        /// <summary>
        /// Failures are returned as an exception object instead of being thrown; null means the
        /// publication succeeded.
        /// </summary>
        [CanBeNull]
        [ThrowsNothing]
        Exception PublishDeviceDeath([NotNull] string deviceId);

        /// <summary>
        /// The node birth carries the node's metrics; the device births and data publications are
        /// separate calls.
        /// </summary>
        [CanBeNull]
        [ThrowsNothing]
        Exception PublishNodeBirth([NotNull] SparkplugPayload payload);
    }
}
