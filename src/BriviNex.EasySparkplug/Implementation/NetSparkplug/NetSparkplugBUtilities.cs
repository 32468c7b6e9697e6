/*
 * Builds version B Metric objects from metric records and wraps newly created version B metrics as
 * metric records. Record creation goes through NetSparkplugUtilities.SafeCreateMetric and gives
 * null instead of a record when that call returns null.
 */
using JetBrains.Annotations;
using SparkplugNet.VersionB.Data;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasySparkplug.Implementation.NetSparkplug
{
    /// <summary>
    /// Utilities for for Sparkplug messages, using the SparkplugNet .NET classes for Sparkplug, version B.
    /// </summary>
    internal static class NetSparkplugBUtilities
    {
        [NotNull]
        public static Metric CreateMetricFromMetricRecord([NotNull] NetSparkplugMetricRecord metricRecord)
        {
            // Every record field is copied onto the new Metric. Initializer assignments run after
            // the constructor, so the converted Timestamp set below replaces the value passed to
            // the constructor.
            return new Metric(metricRecord.DataType, metricRecord.Value, metricRecord.Timestamp)
            {
                Alias = metricRecord.Alias, IsHistorical = metricRecord.IsHistorical,
                IsTransient = metricRecord.IsTransient, MetaData = metricRecord.MetaData, Name = metricRecord.Name,
                Properties = metricRecord.Properties,
                Timestamp = NetSparkplugUtilities.SdkTimestampFromNullableDateTimeOffset(metricRecord.Timestamp)
            };
        }

        [CanBeNull]
        public static NetSparkplugMetricRecord CreateMetricRecord(
            [CanBeNull] string name, DataType dataType, [CanBeNull] object value)
        {
            Metric metric = NetSparkplugUtilities.SafeCreateMetric(name, dataType, value);
            // A null from SafeCreateMetric is handed back to the caller as a null record rather
            // than wrapped.
            if (metric == null)
                return null;
            return new NetSparkplugBMetricRecord(metric);
        }
    }
}
