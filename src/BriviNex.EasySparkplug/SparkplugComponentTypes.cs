using System;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Design;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.EasySparkplug
{
    /// <summary>
    /// Represents a valid combination of multiple values of the <see cref="SparkplugComponentType"/> enumeration.
    /// </summary>
    // defines[SPARKPLUG_COMPONENT_TYPES]
    [PublicAPI]
    [Designable(true)]
    [DisplayName2("Sparkplug Component Types")]
    [Flags]
    public enum SparkplugComponentTypes
    {
        /// <summary>
        /// No component type specified.
        /// </summary>
        [Description("No component type specified.")]
        [DisplayName2("None")]
        None = 0,

        /// <summary>
        /// A Sparkplug edge node.
        /// </summary>
        [Description("A Sparkplug edge node.")]
        [DisplayName2("Edge Node")]
        EdgeNode = 1,

        /// <summary>
        /// A Sparkplug device.
        /// </summary>
        [Description("A Sparkplug device.")]
        [DisplayName2("Device")]
        Device = 2,

        /// <summary>
        /// Sparkplug edge node or device.
        /// </summary>
        [Description("Sparkplug edge node or device.")]
        [DisplayName2("Any")]
        Any = EdgeNode + Device,
    }
}
