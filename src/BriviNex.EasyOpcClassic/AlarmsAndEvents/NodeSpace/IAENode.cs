// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.AlarmsAndEvents.NodeSpace
{
using System.Runtime.InteropServices;

/// <summary>
/// Represents an OPC-A&amp;E node.
/// </summary>
/// <exclude />
[ComVisible(false)]
public interface IAENode
{
/// <summary>
/// Kind of this node. Is one of the <see cref="AENodeKind" /> instances.
/// </summary>
AENodeKind NodeKind { get; }

} // interface IAENode

} // namespace BriviNex.EasyOpc.AlarmsAndEvents.NodeSpace
