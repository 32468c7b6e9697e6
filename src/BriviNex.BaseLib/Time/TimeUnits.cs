using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.BaseLib.Time;

/// <summary>
/// Represents time units.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[DisplayName2("Time Units")]
[Description("Represents time units.")]
[Editor("BriviNex.BaseLib.Forms.Design.FlagsEnumEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
    "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
[Designable]
[Flags]
public enum TimeUnits
{
    /// <summary>
    /// No unit.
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
    /// Seconds and milliseconds.
    /// </summary>
    SecondsAndLess = Seconds + Milliseconds,

    /// <summary>
    /// All units.
    /// </summary>
    All = Days + Hours + Minutes + Seconds + Milliseconds,

    /// <summary>
    /// The default units (all units).
    /// </summary>
    Default = All
}
