using System.Collections.Generic;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Graphs;

// The rest of TreeTraversalEnumerator<T> (TreeTraversalEnumerator.cs): moving through
// the tree in pre-order (depth first), with a stack of tree traversors, one for each level.
internal sealed partial class TreeTraversalEnumerator<T>
{
	/// <summary>
	/// Advances the enumerator to the next node of the tree: the first child of the current node if it has children,
	/// otherwise its next sibling, or the next sibling of the nearest ancestor that has one.
	/// </summary>
	/// <returns><c>true</c> if the enumerator was advanced to a node; <c>false</c> if the traversal has ended.</returns>
	public bool MoveNext()
	{
		// Descend into the children of the node returned last, unless the enumerator was reset since.
		if (_yieldedState is not null && ReferenceEquals(_traversalStateStack.Peek(), _yieldedState))
		{
			ITreeTraversor<T> childTraversor = TopTreeTraversor.GetChildTraversor();
			if (childTraversor is not null)
				MoveToChild(childTraversor);
		}
		_yieldedState = null;

		while (true)
		{
			if (TopTreeTraversor.MoveNext())
			{
				_yieldedState = _traversalStateStack.Peek();
				return true;
			}

			// The root level has no more nodes: the traversal has ended.
			if (_traversalStateStack.Count == 1)
				return false;

			// This level has no more nodes: continue with the next sibling of the parent.
			_traversalStateStack.Pop().TreeTraversor.Dispose();
		}
	}

	/// <summary>
	/// The traversal state whose current node was returned last, or <c>null</c>.
	/// </summary>
	[CanBeNull]
	private TraversalState _yieldedState;
}
