using System;
using JetBrains.Annotations;

namespace BriviNex.EasySparkplug.Implementation
{
    /// <summary>
    /// Core callbacks used by the Sparkplug application and the Sparkplug edge node (Sparkplug producer),
    /// used in their implementation.
    /// </summary>
    internal interface ISparkplugEdgeNodeCallbacks : ISparkplugCallbacks
    {
        /// <summary>
        /// Carries the online flag of the host application together with the time of its STATE
        /// message, for producers whose data source follows the application.
        /// </summary>
        void OnApplicationStatePayload(bool online, DateTime timestamp);

        /// <summary>
        /// Receives one command metric at a time, with the device ID and metric name already split
        /// out of the payload.
        /// </summary>
        void OnCommandMetric(SparkplugComponentTypes componentType, [NotNull] string deviceId,
            [NotNull] string metricName, [NotNull] SparkplugMetricData metricData);

        void OnCommandPayload(SparkplugComponentTypes componentType, [NotNull] string deviceId,
            [NotNull] SparkplugPayload payload);

        /// <summary>
        /// Reports readiness separately from connection, because a connected node may not be ready
        /// yet.
        /// </summary>
        void OnIsReadyChanged(bool isReady);
    }
}
