using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Graphs.Internal;

/// <summary>
/// A traverser defined by passing one function to get the node and its children on-demand.
/// </summary>
/// <typeparam name="TNode">The type of the node.</typeparam>
[ComVisible(false)]
public sealed class FunctionDefinedTreeTraverser<TNode> : ITreeTraverser<TNode>
{
	// Constructor(s)

	/// <summary>
	/// Initializes a new instance of the <see cref="FunctionDefinedTreeTraverser{TNode}"/> class.
	/// </summary>
	/// <param name="function">The function.</param>
	public FunctionDefinedTreeTraverser([NotNull] Func<(TNode, IEnumerator<ITreeTraverser<TNode>>)> function)
	{
		Always.RequiresNotNull(function, nameof(function));
		_function = function;
	}

	/// <summary>
	/// Gets the node.
	/// </summary>
	/// <value>The node.</value>
	public TNode Node => Result.Item1;

	// Methods

	/// <summary>
	/// Moves to the next item.
	/// </summary>
	/// <returns>
	/// <c>true</c> if the tree is successfully moved to next element; false if the end of the tree has been exceeded.
	/// </returns>
	public bool MoveNext()
	{
		// The first call runs the function, so the node and children are built only when needed.
		return Result.Item2.MoveNext();
	}

	/// <summary>
	/// Resets this enumerator to the start.
	/// </summary>
	public void Reset()
	{
		Result.Item2.Reset();
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private (TNode, IEnumerator<ITreeTraverser<TNode>>) Result
	{
		get
		{
			lock (_serialize)
			{
				// The nullable tuple marks "not yet computed"; the function runs at most once,
				// under the lock.
				if (_result == null)
				{
					_result = _function();
				}
				return _result.Value;
			}
		}
	}

	#region IEnumerator members

	/// <summary>
	/// Gets the element at the current item position.
	/// </summary>
	/// <value></value>
	public ITreeTraverser<TNode> Current
	{
		// Valid only after MoveNext has returned true on the child enumerator.
		get { return Result.Item2.Current; }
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
		// ReSharper disable once PossibleNullReferenceException
		_result?.Item2.Dispose();
	}

	#endregion

	#region Support Fields

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly Func<(TNode, IEnumerator<ITreeTraverser<TNode>>)> _function;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private (TNode, IEnumerator<ITreeTraverser<TNode>>)? _result;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly object _serialize = new();

	#endregion
}
