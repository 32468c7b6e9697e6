using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc
{
    /// <summary>
    /// Families of OPC Classic servers (specifications), as flags.
    /// </summary>
    [Flags]
    [ComVisible(true)]
    [Description("Families of OPC Classic servers.")]
    public enum ServerFamilies
    {
        /// <summary>No family.</summary>
        None = 0,

        /// <summary>OPC Data Access.</summary>
        OpcDataAccess = 1,

        /// <summary>OPC Data Access (short name).</summary>
        DA = OpcDataAccess,

        /// <summary>OPC Alarms and Events.</summary>
        OpcAlarmsAndEvents = 2,

        /// <summary>OPC Alarms and Events (short name).</summary>
        Ae = OpcAlarmsAndEvents,

        /// <summary>All families.</summary>
        All = OpcDataAccess | OpcAlarmsAndEvents,
    }
}
