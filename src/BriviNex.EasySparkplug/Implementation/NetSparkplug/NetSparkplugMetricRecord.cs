using System;
using System.ComponentModel.DataAnnotations;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

using SparkplugNet.Core.Interfaces;
using SparkplugNet.VersionB.Data;
using DataType = SparkplugNet.VersionB.Data.DataType;

namespace BriviNex.EasySparkplug.Implementation.NetSparkplug
{
    /// <summary>
    /// A representation of a .NET Sparkplug metric.
    /// </summary>
    // Intentional abstract class.
    internal abstract class NetSparkplugMetricRecord
    {
        /// <summary>
        /// Name and Value are not duplicated in this class; they always come from this SDK metric.
        /// </summary>
        [NotNull]
        private readonly IMetric _sdkMetric;

        /// <summary>
        /// A metric name, or <c>null</c> if none.
        /// </summary>
        [CanBeNull]
        public string Name => _sdkMetric.Name;

        /// <summary>
        /// A metric alias, or <c>null</c> if none.
        /// </summary>
        public abstract ulong? Alias { get; set; }

        /// <summary>
        /// The data type.
        /// </summary>
        public abstract DataType DataType { get; }

        /// <summary>
        /// The value.
        /// </summary>
        [CanBeNull]
        public object Value => _sdkMetric.Value;

        /// <summary>
        /// A timestamp.
        /// </summary>
        public abstract DateTimeOffset? Timestamp { get; set; }

        /// <summary>
        /// A flag indicating whether the metric is historical.
        /// </summary>
        public abstract bool? IsHistorical { get; set; }

        /// <summary>
        /// A flag indicating whether the metric is transient.
        /// </summary>
        public abstract bool? IsTransient { get; set; }

        /// <summary>
        /// A flag indicating whether the metric's value is a designated <c>null</c> value.
        /// </summary>
        // Although this is defined in the .Value property, we want to be able to use this from C#.
        public abstract bool IsNull { get; }

        /// <summary>
        /// Optional metadata.
        /// </summary>
        [CanBeNull]
        public abstract MetaData MetaData { get; set; }

        /// <summary>
        /// Optional properties.
        /// </summary>
        [CanBeNull]
        public abstract PropertySet Properties { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="NetSparkplugMetricRecord"/> class.
        /// </summary>
        /// <param name="sdkMetric">The underlying SDK metric.</param>
        protected NetSparkplugMetricRecord([NotNull] IMetric sdkMetric)
        {
            // The constructor stores the SDK metric as given; Name and Value read straight through
            // to it, so later changes to that metric show up here.
            _sdkMetric = sdkMetric;
        }

        /// <summary>
        /// A textual representation of the instance, in the form of name and value.
        /// </summary>
        /// <returns>
        /// A textual representation of the instance, in the form of name and value.
        /// </returns>
        [MustUseReturnValue]
        public override string ToString()
        {
            // An empty name and a null name both fall back to the alias, shown with a leading "#";
            // if the alias is also null the text is just "#".
            string nameOrAlias = String.IsNullOrEmpty(Name ?? String.Empty) ? $"#{Alias}" : Name;
            // Without a timestamp the text is empty, but the space before it in the result is
            // still written, so the output reads "name : {type} value".
            string timestampText = Timestamp.HasValue ? $"@{Timestamp}" : "";
            // The doubled braces produce literal braces around the data type, for example "Temp
            // @…: {Float} 21.5".
            return $"{nameOrAlias} {timestampText}: {{{DataType}}} {Value}";
        }
    }
}
