using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.EasyOpc.UA.Forms
{
/// <summary>
/// Columns for OPC UA data value lists.
/// </summary>
[ComVisible(false)]
[Designable(true)]
[DisplayName2("OPC UA Data Value Columns")]
[System.Flags]
public enum UADataValueColumns
{
    /// <summary>
    /// No columns are displayed.
    /// </summary>
    None = 0,

    /// <summary>
    /// Show the "Value" column.
    /// </summary>
    Value = 0x01
    ,
    /// <summary>
    /// Show the "Source timestamp (UTC)" column.
    /// </summary>
    SourceTimestamp = 0x02
    ,
    /// <summary>
    /// Show the "Source timestamp (local time)" column.
    /// </summary>
    SourceTimestampLocal = 0x04
    ,
    /// <summary>
    /// Show the "Server timestamp (UTC)" column.
    /// </summary>
    ServerTimestamp = 0x08
    ,
    /// <summary>
    /// Show the "Server timestamp (local time)" column.
    /// </summary>
    ServerTimestampLocal = 0x10
    ,
    /// <summary>
    /// Show the "Status code" column.
    /// </summary>
    StatusCode = 0x20
}
}
