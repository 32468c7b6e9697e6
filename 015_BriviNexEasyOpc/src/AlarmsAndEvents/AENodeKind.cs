using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
/// <summary>
/// Provides classification of OPC Alarms&amp;Events (OPC-A&amp;E) nodes.
/// </summary>
[CLSCompliant(true)]
[ComVisible(true)]
[Description("Provides classification of OPC Alarms&Events (OPC-A&E) nodes.")]
[Designable]
[Guid("313FDC7C-69A0-46F4-B8DF-36319F987750")]
public enum AENodeKind
{
    /// <summary>
    /// The node kind is not set.
    /// </summary>
    [Description("The node kind is not set.")]
    None = 0,

    /// <summary>
    /// The node is an event source.
    /// </summary>
    [Description("The node is an event source.")]
    Source = 1,

    /// <summary>
    /// The node is an event area.
    /// </summary>
    [Description("The node is an event area.")]
    Area = 2,

    /// <summary>
    /// The node is a root.
    /// </summary>
    [Description("The node is a root.")]
    Root = 3,
}
}
