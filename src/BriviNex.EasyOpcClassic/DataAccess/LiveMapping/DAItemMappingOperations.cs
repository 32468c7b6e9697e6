using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
    /// <summary>
    /// Operations an OPC-DA item mapping (or binding) takes part in, as flags.
    /// </summary>
    [Flags]
    [ComVisible(true)]
    [Description("Operations an OPC-DA item mapping takes part in.")]
    public enum DAItemMappingOperations
    {
        /// <summary>No operation.</summary>
        None = 0,

        /// <summary>Reading.</summary>
        Read = 1,

        /// <summary>Subscribing.</summary>
        Subscribe = 2,

        /// <summary>Reading and subscribing.</summary>
        ReadAndSubscribe = Read | Subscribe,

        /// <summary>Writing.</summary>
        Write = 4,

        /// <summary>All operations.</summary>
        All = Read | Subscribe | Write,
    }
}
