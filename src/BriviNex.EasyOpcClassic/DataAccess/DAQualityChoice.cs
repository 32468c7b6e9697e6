/*
 * Gives the two-bit quality choice, which is the top two bits of a DAQualities byte. For example,
 * 0xc0 >> 6 = 3 (Good) and 0x40 >> 6 = 1 (Uncertain).
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.EasyOpc.DataAccess
{
#pragma warning disable CS1591

/// <summary>
/// The QualityChoice bit field, i.e. the most significant part of the OPC quality flags.
/// </summary>
[ComVisible(true)]
[CLSCompliant(true)]
[Description("The QualityChoice bit field, i.e. the most significant part of the OPC quality flags.")]
[Designable]
[DisplayName2("OPC-DA Quality Choice")]
[Guid("73377C37-A4E3-4FB4-B764-E77F1732AA58")]
public enum DAQualityChoice
{
    /// <summary>
    /// This is also the enum default.
    /// </summary>
    [Description("Bad. Value is not useful for reasons indicated by the Substatus.")]
    Bad = 0x0,
    /// <summary>
    /// Value 2 has no member, so top bits 10 cast to an unnamed value.
    /// </summary>
    [Description("Uncertain. The quality of the value is uncertain for reasons indicated by the Substatus.")]
    Uncertain = 0x1,
    [Description("Good. The Quality of the value is Good.")]
    Good = 0x3,
}

#pragma warning restore CS1591
}
