using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// Defines time units to be present in the dialog box.
    /// </summary>
    [Flags]
    [ComVisible(false)]
    [Editor(
        "BriviNex.BaseLib.Design.FlagsEnumEditor, BriviNex.BaseLibDesign, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
        typeof (UITypeEditor))]
    [Designable]
    public enum TimeUnits
    {
        /// <summary>
        /// None.
        /// </summary>
        None = 0,

        /// <summary>
        /// Days.
        /// </summary>
        Days = 1,

        /// <summary>
        /// Hours.
        /// </summary>
        Hours = 2,

        /// <summary>
        /// Minutes.
        /// </summary>
        Minutes = 4,

        /// <summary>
        /// Seconds.
        /// </summary>
        Seconds = 8,

        /// <summary>
        /// Milliseconds.
        /// </summary>
        Milliseconds = 16,

        /// <summary>
        /// Days, hours, minutes, seconds, milliseconds.
        /// </summary>
        All = 31,
    }
}
