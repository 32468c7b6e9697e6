/*
 * Wraps a SparkplugNet version A Kura metric as a generic metric record. DataType is read from the
 * Kura metric each time and mapped to the version B data type through NetSparkplugUtilities.
 * IsNull reports whether the Kura value is null. The settable properties only hold values assigned
 * to this record and are never written into the Kura metric.
 */
using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

using SdkKuraMetric = SparkplugNet.VersionA.Data.KuraMetric;
using SdkDataType = SparkplugNet.VersionA.Data.DataType;
using SdkBMetaData = SparkplugNet.VersionB.Data.MetaData;
using SdkBPropertySet = SparkplugNet.VersionB.Data.PropertySet;


namespace BriviNex.EasySparkplug.Implementation.NetSparkplug
{
    internal class NetSparkplugAMetricRecord : NetSparkplugMetricRecord
    {
        #region Construction

        /// <summary>
        /// The Kura metric is null-checked before the base constructor receives it, and it is kept
        /// for the DataType and IsNull getters.
        /// </summary>
        public NetSparkplugAMetricRecord([NotNull] SdkKuraMetric sdkKuraMetric)
            : base(Check.PassThroughNonNull(sdkKuraMetric, nameof(sdkKuraMetric)))
        {
            this._sdkKuraMetric = sdkKuraMetric;
        }

        #endregion
        
        #region Private Fields

        [NotNull]
        private readonly SdkKuraMetric _sdkKuraMetric;
        
        #endregion

        #region Overriden Members

        /// <summary>
        /// Alias, IsHistorical, IsTransient, MetaData, Properties and Timestamp are plain stored
        /// values that start as null.
        /// </summary>
        public override ulong? Alias { get; set; }

        public override SparkplugNet.VersionB.Data.DataType DataType
        {
            get { return NetSparkplugUtilities.SdkBDataTypeFromSdkADataType(this._sdkKuraMetric.DataType); }
        }

        public override bool? IsHistorical { get; set; }

        public override bool IsNull
        {
            get { return this._sdkKuraMetric.Value == null; }
        }

        public override bool? IsTransient { get; set; }

        public override SdkBMetaData MetaData { get; set; }

        public override SdkBPropertySet Properties { get; set; }

        public override global::System.DateTimeOffset? Timestamp { get; set; }
        #endregion
    }
}
