using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// Flags that are set to indicate the limit status of the value.
    /// </summary>
    [ComVisible(true)]
    [Guid("12813C32-5BFF-47B8-BC64-2D9579820076")]
    [Designable]
    [Description("Flags that are set to indicate the limit status of the value.")]
    public enum UALimitInfo
    {
        /// <summary>
        /// The value is free to change.
        /// </summary>
        [Description("The value is free to change.")]
        None = 0x0,

        /// <summary>
        /// The value is at the lower limit for the data source.
        /// </summary>
        [Description("The value is at the lower limit for the data source.")]
        Low = 0x1,

        /// <summary>
        /// The value is at the higher limit for the data source.
        /// </summary>
        [Description("The value is at the higher limit for the data source.")]
        High = 0x2,

        /// <summary>
        /// The value is constant and cannot change.
        /// </summary>
        [Description("The value is constant and cannot change.")]
        Constant = 0x3,
    }
}
