namespace BriviNex.BaseLib.ObjectSpace;

/// <summary>
/// A leaf node: a node that has no child nodes.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
public interface ILeaf
{
}
