using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.DataAccess.NodeSpace
{
/// <summary>
/// A general OPC-DA node.
/// </summary>
[ComVisible(false)]
public interface IDANode
{
	/// <summary>
	/// DA node kind.
	/// </summary>
	DANodeKind NodeKind { get; }
}
}
