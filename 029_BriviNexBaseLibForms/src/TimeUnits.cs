using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Forms;

/// <summary>
/// Time units represented as bit flags.
/// </summary>
/// <seealso cref="TimeUnitCombination"/>
[ComVisible(false)]
[Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, BriviNex.BaseLibDesign, Version=5.40.251.1, " +
        "Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
[Designable]
[Flags]
public enum TimeUnits
{
    /// <summary>No time unit.</summary>
    None = 0,

    /// <summary>Days.</summary>
    Days = 1,

    /// <summary>Hours.</summary>
    Hours = 1 << 1,

    /// <summary>Minutes.</summary>
    Minutes = 1 << 2,

    /// <summary>Seconds.</summary>
    Seconds = 1 << 3,

    /// <summary>Milliseconds.</summary>
    Milliseconds = 1 << 4,

    /// <summary>All time units.</summary>
    All = Days | Hours | Minutes | Seconds | Milliseconds,
}
