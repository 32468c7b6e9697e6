using JetBrains.Annotations;

namespace BriviNex.EasySparkplug.Implementation
{
    /// <summary>
    /// Core callbacks for callbacks on Sparkplug payloads,
    /// used in the implementation of the Sparkplug application.
    /// </summary>
    internal interface ISparkplugApplicationPayloadCallbacks : ISparkplugCallbacks
    {
        // Mirroring events on the public interface; refer to the documentation on the public interface
        // for the semantics of the members.

        void OnBirth(SparkplugComponentTypes componentType, [NotNull] string groupId,
            [NotNull] string edgeNodeId, [NotNull] string deviceId, [NotNull] SparkplugPayload payload, bool isSynthesized);

        /// <summary>
        /// Delivers the whole payload rather than single metrics, so one call may cover many metric
        /// values.
        /// </summary>
        void OnData(SparkplugComponentTypes componentType, [NotNull] string groupId,
            [NotNull] string edgeNodeId, [NotNull] string deviceId, [NotNull] SparkplugPayload payload);

        /// <summary>
        /// Signals that the edge node or device identified by these IDs is gone; no payload comes
        /// with it.
        /// </summary>
        void OnDeath(SparkplugComponentTypes componentType, [NotNull] string groupId,
            [NotNull] string edgeNodeId, [NotNull] string deviceId);
    }
}
