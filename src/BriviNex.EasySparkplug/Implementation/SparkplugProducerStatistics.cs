/*
 * Holds the publishing statistics of a Sparkplug producer, in one instance created along with the
 * object and never replaced.
 */
using JetBrains.Annotations;

using BriviNex.BaseLib.Timing;

namespace BriviNex.EasySparkplug.Implementation
{
    internal class SparkplugProducerStatistics
    {
        [NotNull]
        public PeriodicActionStatistics PublishingStatistics { get; } = new PeriodicActionStatistics();
    }
}
