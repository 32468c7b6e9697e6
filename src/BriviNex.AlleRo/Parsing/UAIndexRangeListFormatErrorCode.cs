namespace BriviNex.EasyOpc.UA.Parsing
{
#region Using Directives

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Internal;

#endregion

/// <summary>
/// Enumeration of possible format error codes in an OPC-UA index range list string.
/// </summary>
[Description("Enumeration of possible format error codes in an OPC-UA index range list string.")]
[Guid("D33F4A85-2480-4A87-AE25-B6575CD4C44A")]
[ComVisible(true)]
[CLSCompliant(true)]
[Designable]
[DisplayName2("OPC-UA Index Range List Format Error Code")]
[SuppressMessage("ReSharper", "InconsistentNaming")]
public enum UAIndexRangeListFormatErrorCode
{
    /// <summary>
    /// No format error in an OPC-UA index range list.
    /// </summary>
    [Description("No format error in an OPC-UA index range list.")]
    None = 0,
    
    /// <summary>
    /// A list of index ranges must have at least two entries.
    /// </summary>
    [Description("A list of index ranges must have at least two entries.")]
    TwoEntriesMinimum = 1,

    /// <summary>
    /// The format of begin index is invalid.
    /// </summary>
    [Description("The format of begin index is invalid.")]
    BeginIndexFormat = 2,

    /// <summary>
    /// Begin index overflow.
    /// </summary>
    [Description("Begin index overflow.")]
    BeginIndexOverflow = 3,

    /// <summary>
    /// The format of end index is invalid.
    /// </summary>
    [Description("The format of end index is invalid.")]
    EndIndexFormat = 4,

    /// <summary>
    /// End index overflow.
    /// </summary>
    [Description("End index overflow.")]
    EndIndexOverflow = 5,

    /// <summary>
    /// Numeric range does not have a valid start index.
    /// </summary>
    [Description("Numeric range does not have a valid start index.")]
    InvalidStartIndex = 6,

    /// <summary>
    /// Numeric range does not have a valid end index.
    /// </summary>
    [Description("Numeric range does not have a valid end index.")]
    InvalidEndIndex = 7,

    /// <summary>
    /// Numeric range does not have a start index that is less than the end index.
    /// </summary>
    [Description("Numeric range does not have a start index that is less than the end index.")]
    StartIndexNotLess = 8,
}
}
