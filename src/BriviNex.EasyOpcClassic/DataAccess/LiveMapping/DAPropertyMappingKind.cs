using System.ComponentModel;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
    /// <summary>
    /// Which part of an OPC-DA property read result a mapping (or binding) carries.
    /// </summary>
    [ComVisible(true)]
    [Description("Which part of an OPC-DA property read result a mapping carries.")]
    public enum DAPropertyMappingKind
    {
        /// <summary>The property value.</summary>
        Value = 0,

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
