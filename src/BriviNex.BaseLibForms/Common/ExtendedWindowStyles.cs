using System;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Extended window styles (WS_EX_*) of the Windows API.
    /// </summary>
    [ComVisible(false)]
    [Flags]
    internal enum ExtendedWindowStyles : uint
    {
        /// <summary>
        /// The window is painted after its siblings beneath it, which therefore show through.
        /// </summary>
        WS_EX_TRANSPARENT = 0x00000020,
    }
}
