using System;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Forms.Design
{
    /// <summary>
    /// Provides a user interface for visually designing an <see cref="Int64"/>, where the value is expressed in
    /// milliseconds (thousands of a second).
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(false)]
    public class MillisecondsInt64Editor: MillisecondsDoubleEditor
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        // ReSharper disable once UnusedMember.Global
        public MillisecondsInt64Editor()
        {
            // Reuses the double-based milliseconds editor unchanged; only the type code differs,
            // so values are read and written as Int64.
            TypeCode = System.TypeCode.Int64;
        }
    }
}
