using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.EasySparkplug.OperationModel;

namespace BriviNex.EasySparkplug
{
    /// <summary>
    /// Contains events raised by the Sparkplug metric.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Description("Contains events raised by the Sparkplug metric.")]
    [ExceptionContractAnnotation(true)]
    [PublicAPI]
    public interface ISparkplugMetricEvents : IStartableEvents
    {
        /// <summary>
        /// Raised for obtaining the Sparkplug metric read data.
        /// </summary>
        [Description("Raised for obtaining the Sparkplug metric read data.")]
        [DisplayName("Read")]
        event SparkplugMetricReadEventHandler Read;

        /// <summary>
        /// Raised for supplying the Sparkplug metric write data.
        /// </summary>
        [Description("Raised for supplying the Sparkplug metric write data.")]
        [DisplayName("Write")]
        event SparkplugMetricWriteEventHandler Write;
    }
}
