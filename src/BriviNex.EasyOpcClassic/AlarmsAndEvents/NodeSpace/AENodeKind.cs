using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Design;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.AlarmsAndEvents.NodeSpace
{

/// <summary>
/// Values are persisted and seen by COM clients as integers, so existing numbers must not be
/// renumbered.
/// </summary>
[CLSCompliant(true)]
[ComVisible(true)]
[Guid("313FDC7C-69A0-46F4-B8DF-36319F987750")]
[Description("Provides classification of OPC Alarms&Events (OPC-A&E) nodes.")]
[Designable]
[DisplayName2("OPC-A&E Node Kind")]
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

} // enum AENodeKind

} // namespace BriviNex.EasyOpc.AlarmsAndEvents.NodeSpace
