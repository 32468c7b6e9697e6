using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Graphs.Internal;

/// <summary>
/// A tree traverser for a node that has no children.
/// </summary>
/// <typeparam name="T">The type of the node.</typeparam>
[ComVisible(false)]
public sealed class EmptyTreeTraverser<T> : ITreeTraverser<T>
{
	/// <summary>
	/// Initializes a new instance of the <see cref="EmptyTreeTraverser{T}"/> class.
	/// </summary>
	/// <param name="node">The node.</param>
	public EmptyTreeTraverser([CanBeNull] T node)
	{
		Node = node;
	}

	/// <summary>
	/// Gets the node.
	/// </summary>
	/// <value>The node.</value>
	public T Node { get; }

	/// <summary>
	/// Moves to the next item.
	/// </summary>
	/// <returns>
	/// <c>true</c> if the tree is successfully moved to next element; false if the end of the tree has been exceeded.
	/// </returns>
	public bool MoveNext()
	{
		// The node has no children, so enumeration ends at once.
		return false;
	}

	/// <summary>
	/// Resets this enumerator to the start.
	/// </summary>
	public void Reset()
	{
	}

	#region IEnumerator members

	/// <summary>
	/// Gets the element at the current item position.
	/// </summary>
	/// <value></value>
	public ITreeTraverser<T> Current
	{
		// There is never a current child, since MoveNext always returns false.
		get { throw new InvalidOperationException().SetErrorId("BriviNex.{6DE8DB02}"); }
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	object IEnumerator.Current
	{
		get { return Current; }
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	object ITreeTraverser.Node
	{
		get { return Node; }
	}

	#endregion

	#region Disposable Members

	/// <summary>
	/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
	/// </summary>
	public void Dispose()
	{
	}

	#endregion
}
