using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Forms.Design;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Identifies time units.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This type is used, for instance, in the UI user control
    /// <b>BriviNex.BaseLib.Forms.TimespanUserControl</b> where it defines a combination of units
    /// that can be used for entering a <b>System.TimeSpan</b> value.
    /// </para>
    /// </remarks>
    [ComVisible(false)]
    [DisplayName2("Time Units")]
    [Editor(typeof (FlagsEnumEditor), typeof (UITypeEditor))]
    [Designable]
    [Flags]
    public enum TimeUnits
    {
        /// <summary>
        /// None.
        /// </summary>
        None = 0,

        /// <summary>
        /// Days.
        /// </summary>
        Days = 0x1,

        /// <summary>
        /// Hours.
        /// </summary>
        Hours = 0x2,

        /// <summary>
        /// Minutes.
        /// </summary>
        Minutes = 0x4,

        /// <summary>
        /// Seconds.
        /// </summary>
        Seconds = 0x8,

        /// <summary>
        /// Milliseconds.
        /// </summary>
        Milliseconds = 0x10,

        /// <summary>
        /// All time units.
        /// </summary>
        All = Days | Hours | Minutes | Seconds | Milliseconds,
	Default = 0x20,
}
}
