/*
 * Converts between metric records and version A Kura metrics. Data types arrive in version B terms
 * and are mapped to version A by NetSparkplugUtilities.SdkADataTypeFromSdkBDataType. The Kura
 * metrics themselves come from NetSparkplugUtilities.SafeCreateKuraMetric. When that returns null,
 * the single-record methods return null and the sequence conversion drops that record.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using SparkplugNet.VersionA.Data;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasySparkplug.Implementation.NetSparkplug
{
    /// <summary>
    /// Utilities for for Sparkplug messages, using the SparkplugNet .NET classes for Sparkplug, version A.
    /// </summary>
    internal static class NetSparkplugAUtilities
    {
        [CanBeNull]
        public static KuraMetric CreateKuraMetricFromMetricRecord([NotNull] NetSparkplugMetricRecord metricRecord)
        {
            // Only name, data type and value reach the Kura metric; other record fields such as
            // timestamp and alias are not used here.
            var dataType = NetSparkplugUtilities.SdkADataTypeFromSdkBDataType(metricRecord.DataType);
            return NetSparkplugUtilities.SafeCreateKuraMetric(metricRecord.Name, dataType, metricRecord.Value);
        }

        [CanBeNull]
        public static NetSparkplugMetricRecord CreateMetricRecord ([CanBeNull] string name,
            SparkplugNet.VersionB.Data.DataType dataType, [CanBeNull] object value)
        {
            var sdkDataType = NetSparkplugUtilities.SdkADataTypeFromSdkBDataType(dataType);
            var kuraMetric = NetSparkplugUtilities.SafeCreateKuraMetric(name, sdkDataType, value);
            if (kuraMetric == null)
                return null;
            return new NetSparkplugAMetricRecord(kuraMetric);
        }


        [ItemNotNull]
        [NotNull]
        public static IEnumerable<KuraMetric> KuraMetricsFromMetricRecords(
            [NotNull] IEnumerable<NetSparkplugMetricRecord> metricRecords)
        {
            // The sequence is lazy, so conversion happens only on enumeration. Each record whose
            // Kura metric comes back null is skipped, so the output can be shorter than the input.
            return Check.PassThroughNonNull(metricRecords, nameof(metricRecords))
                    .Select(CreateKuraMetricFromMetricRecord)
                    .Where(metric => metric != null);
        }
    }
}
