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
	BreadthFirst,

	/// <summary>
	/// Pre-order traversal, in which each node comes before its children (the same as <see cref="DepthFirst"/>).
	/// </summary>
	PreOrder = DepthFirst,

	/// <summary>
	/// Depth first pre-order traversal (the same as <see cref="DepthFirst"/>).
	/// </summary>
	DepthFirstPreOrder = DepthFirst,
}
