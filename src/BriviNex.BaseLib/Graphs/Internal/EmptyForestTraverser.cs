using System;
using System.Collections;
using System.Collections.Generic;

using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Graphs.Internal;

/// <summary>
/// A traverser of empty forests.
/// </summary>
/// <typeparam name="T">The type of the node.</typeparam>
internal class EmptyForestTraverser<T> : IForestTraverser<T>
{
	/// <summary>
	/// Gets the child traverser that refers to the children of the current node.
	/// </summary>
	/// <returns>
	/// A traverser whose <see cref="Current"/> node will point to the first child node of the current node,
	/// if any; the traverser moves along its sibling nodes (same level) / children nodes (one level up)
	/// using <see cref="IEnumerator{T}.MoveNext"/> and <see cref="IEnumerator.MoveNext"/>.
	/// </returns>
	/// <exception cref="System.InvalidOperationException">
	/// An attempt to move along the child nodes was made before the tree movement was started.
	/// </exception>
	public IForestTraverser<T> GetChildTraverser()
	{
		// An empty forest never has a current node, so there is no child to descend into.
		throw new InvalidOperationException().SetErrorId("BriviNex.{E338EB41}");
	}

	// IEnumerator members

	/// <summary>
	/// Moves to the next item.
	/// </summary>
	/// <returns>
	/// <c>true</c> if the tree is successfully moved to next element; false if the end of the tree has been exceeded.
	/// </returns>
	public bool MoveNext()
	{
		// Always false, so Current is never valid.
		return false;
	}

	/// <summary>
	/// Resets this enumerator to the start.
	/// </summary>
	public void Reset()
	{
	}


	/// <summary>
	/// Gets the element at the current item position.
	/// </summary>
	/// <value></value>
	public T Current
	{
		// Throws because MoveNext never succeeds.
		get { throw new InvalidOperationException().SetErrorId("BriviNex.{A0C1876C}"); }
	}

	object IEnumerator.Current
	{
		get { return Current; }
	}

	IForestTraverser IForestTraverser.GetChildTraverser()
	{
		return GetChildTraverser();
	}

	// Disposable members

	/// <summary>
	/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
	/// </summary>
	public void Dispose()
	{
	}
}
