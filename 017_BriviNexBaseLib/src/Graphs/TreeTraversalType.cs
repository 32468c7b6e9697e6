namespace BriviNex.BaseLib.Graphs;

/// <summary>
/// Type of the tree traversal.
/// </summary>
[ComVisible(false)]
public enum TreeTraversalType
{
	/// <summary>
	/// No such value exists.
	/// </summary>
	None,

	/// <summary>
	/// Depth first search.
	/// </summary>
	DepthFirst,

	/// <summary>
	/// Breadth first search (BFS).
	/// </summary>
	BreadthFirst
}
