using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// Access rights of an OPC-DA item, as flags.
    /// </summary>
    [Flags]
    [ComVisible(true)]
    [Description("Access rights of an OPC-DA item.")]
    public enum DAAccessRights
    {
        /// <summary>No access rights (as a browse filter: no filtering).</summary>
        None = 0,

        /// <summary>The same as <see cref="None"/>.</summary>
        Empty = None,

        /// <summary>The item can be read.</summary>
        Readable = 1,

        /// <summary>The item can be written.</summary>
        Writable = 2,

        /// <summary>The item can be read and written.</summary>
        Both = Readable | Writable,
    }
}
