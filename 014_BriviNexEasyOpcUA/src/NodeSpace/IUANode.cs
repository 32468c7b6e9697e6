namespace BriviNex.EasyOpc.UA.NodeSpace
{
using System.Runtime.InteropServices;

/// <summary>
/// Interface implemented by an <see cref="BriviNex.BaseLib.NodeSpace.Node"/> that is also a UA node.
/// </summary>
/// <remarks>
/// <para>
/// This interface is mostly for internal use.
/// </para>
/// </remarks>
[ComVisible(false)]
public interface IUANode
{
    /// <summary>
    /// UA node kind.
    /// </summary>
    UANodeKind NodeKind { get; }
} // IUANode
}
