using JetBrains.Annotations;

namespace BriviNex.EasySparkplug.Implementation
{
    /// <summary>
    /// Core callbacks for callbacks on individual metrics,
    /// used in the implementation of the Sparkplug application.
    /// </summary>
    internal interface ISparkplugApplicationMetricCallbacks : ISparkplugCallbacks
    {
        // Mirroring events on the public interface; refer to the documentation on the public interface
        // for the semantics of the members.

        void OnBirth(SparkplugComponentTypes componentType, [NotNull] string groupId,
            [NotNull] string edgeNodeId, [NotNull] string deviceId, [NotNull] string metricName,
            [NotNull] SparkplugMetadata metadata, [NotNull] SparkplugMetricData metricData,
            bool isSynthesized);

        /// <summary>
        /// Unlike OnBirth, this has no synthesized flag, so the handler cannot tell synthesized
        /// data apart here.
        /// </summary>
        void OnData(SparkplugComponentTypes componentType, [NotNull] string groupId,
            [NotNull] string edgeNodeId, [NotNull] string deviceId, [NotNull] string metricName,
            [NotNull] SparkplugMetadata metadata, [NotNull] SparkplugMetricData metricData);

        /// <summary>
        /// Carries no metadata or value, only the identity of the metric that has gone out of
        /// scope.
        /// </summary>
        void OnDeath(SparkplugComponentTypes componentType, [NotNull] string groupId,
            [NotNull] string edgeNodeId, [NotNull] string deviceId, [NotNull] string metricNam);
    }
}
