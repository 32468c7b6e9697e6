using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// A value that defines the Deadband type and behavior.
    /// </summary>
    [ComVisible(true)]
    [Guid("2D7655CB-74E7-4118-8EFC-BDB8731D4F57")]
    [Designable]
    [Description("A value that defines the Deadband type and behavior.")]
    public enum UADeadbandType
    {
        /// <summary>
        /// No Deadband calculation should be applied.
        /// </summary>
        [Description("No Deadband calculation should be applied.")]
        None = 0x0,

        /// <summary>
        /// Absolute Deadband.
        /// </summary>
        [Description("Absolute Deadband.")]
        Absolute = 0x1,

        /// <summary>
        /// Percent Deadband.
        /// </summary>
        [Description("Percent Deadband.")]
        Percent = 0x2,
    }
}
