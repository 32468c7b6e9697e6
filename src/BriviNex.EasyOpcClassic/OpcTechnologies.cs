using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc
{
    /// <summary>
    /// OPC Classic technologies (the transport a server is reached with), as flags.
    /// </summary>
    /// <remarks>
    /// <see cref="OpcTechnologiesExtension.GetDisplayText"/> names the three base flags; <see cref="None"/> is zero.
    /// The remaining names are the ones the .NET API layer, the COM security initialization and the simulated
    /// clients use for the same technologies.
    /// </remarks>
    [Flags]
    [ComVisible(true)]
    [Description("OPC Classic technologies.")]
    public enum OpcTechnologies
    {
        /// <summary>No technology.</summary>
        None = 0,

        /// <summary>The technology is not known.</summary>
        Unknown = 1,

        /// <summary>OPC over COM/DCOM ("OPC-COM").</summary>
        Com = 2,

        /// <summary>OPC XML over HTTP ("OPC-XML").</summary>
        Xml = 4,

        /// <summary>All technologies.</summary>
        All = Unknown | Com | Xml,

        /// <summary>Used where the technology is not known on the call path (the same as <see cref="Unknown"/>).</summary>
        Default = Unknown,

        /// <summary>OPC Data Access over COM (the technology that needs COM security initialization).</summary>
        Da = Com,

        /// <summary>OPC Data Access over COM, as set by the .NET API server for "opcda" URLs.</summary>
        DaCom = Com,

        /// <summary>OPC Data Access over COM: item paths are access paths and browse elements carry no item path.</summary>
        DAAutomation = Com,

        /// <summary>OPC XML-DA, as set by the .NET API server for "http" and "https" URLs.</summary>
        DaXml = Xml,

        /// <summary>OPC XML-DA: a value may come without quality, which then counts as good.</summary>
        DARecoveMT = Xml,

        /// <summary>OPC Alarms and Events (COM only).</summary>
        OpcAlarmsAndEvents = Com,

        /// <summary>OPC Unified Architecture (never the technology of an OPC Classic server descriptor).</summary>
        UA = 8,

        /// <summary>OPC Classic over COM, the technology whose proxies/stubs the PS boxing registers.</summary>
        Classic = Com,

        /// <summary>The same as <see cref="Unknown"/> (the name the technology licensing uses).</summary>
        OpcUnknown = Unknown,

        /// <summary>The same as <see cref="Com"/> (the name the technology licensing uses).</summary>
        OpcCom = Com,

        /// <summary>The same as <see cref="Xml"/> (the name the technology licensing uses).</summary>
        OpcXml = Xml,
    }
}
