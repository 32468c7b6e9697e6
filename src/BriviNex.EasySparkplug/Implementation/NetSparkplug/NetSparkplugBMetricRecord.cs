/*
 * Exposes a Sparkplug B SDK Metric through the version-neutral metric record. Each property reads
 * the wrapped metric directly, and each settable one writes straight to it, so changes made
 * through the record change the SDK metric itself. Timestamp is the only property converted on the
 * way, using NetSparkplugUtilities.
 */
using JetBrains.Annotations;


using BriviNex.BaseLib.Diagnostics;

using SparkplugNet.VersionB.Data;

namespace BriviNex.EasySparkplug.Implementation.NetSparkplug
{
    internal class NetSparkplugBMetricRecord : NetSparkplugMetricRecord
    {
        #region Construction

        /// <summary>
        /// The metric is null-checked and handed to the base class, and also kept here typed as the
        /// Sparkplug B Metric for the overrides.
        /// </summary>
        public NetSparkplugBMetricRecord([NotNull] Metric sdkMetric)
            : base(Check.PassThroughNonNull(sdkMetric, nameof(sdkMetric)))
        {
            _sdkMetric = sdkMetric;
        }

        #endregion

        #region Overridden NetSparkplugMetricRecord Class

        
        public override ulong? Alias
        {
            get => _sdkMetric.Alias;
            set => _sdkMetric.Alias = value;
        }


        /// <summary>
        /// DataType and IsNull have no setters here; they only reflect the wrapped metric.
        /// </summary>
        public override DataType DataType => _sdkMetric.DataType;


        public override bool? IsHistorical
        {
            get => _sdkMetric.IsHistorical;
            set => _sdkMetric.IsHistorical = value;
        }


        public override bool IsNull => _sdkMetric.IsNull;


        public override bool? IsTransient
        {
            get => _sdkMetric.IsTransient;
            set => _sdkMetric.IsTransient = value;
        }


        public override MetaData MetaData
        {
            get => _sdkMetric.MetaData;
            set => _sdkMetric.MetaData = value;
        }


        public override PropertySet Properties
        {
            get => _sdkMetric.Properties;
            set => _sdkMetric.Properties = value;
        }


        /// <summary>
        /// Converts in both directions between the SDK's timestamp form and a nullable
        /// DateTimeOffset, so callers never handle the raw SDK value.
        /// </summary>
        public override global::System.DateTimeOffset? Timestamp
        {
            get => NetSparkplugUtilities.NullableDateTimeOffsetFromSdkTimestamp(_sdkMetric.Timestamp);
            set => _sdkMetric.Timestamp = NetSparkplugUtilities.SdkTimestampFromNullableDateTimeOffset(value);
        }

        #endregion

        #region Private Instance Fields

        [NotNull]
        private readonly Metric _sdkMetric;

        #endregion
    }
}
