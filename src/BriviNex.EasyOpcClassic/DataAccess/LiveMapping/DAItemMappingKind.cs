using System.ComponentModel;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
    /// <summary>
    /// Which part of an OPC-DA item operation result a mapping (or binding) carries.
    /// </summary>
    [ComVisible(true)]
    [Description("Which part of an OPC-DA item operation result a mapping carries.")]
    public enum DAItemMappingKind
    {
        /// <summary>The value.</summary>
        Value = 0,

        /// <summary>The value, timestamp and quality.</summary>
        Vtq,

        /// <summary>The timestamp (UTC).</summary>
        Timestamp,

        /// <summary>The timestamp (local).</summary>
        TimestampLocal,

        /// <summary>The quality.</summary>
        Quality,

        /// <summary>The whole operation result.</summary>
        Result,

        /// <summary>The exception of a failed operation.</summary>
        Exception,

        /// <summary>The error code of the operation.</summary>
        ErrorCode,

        /// <summary>The error message of the operation.</summary>
        ErrorMessage,

        /// <summary>The status information of the operation.</summary>
        StatusInfo,
    }
}
