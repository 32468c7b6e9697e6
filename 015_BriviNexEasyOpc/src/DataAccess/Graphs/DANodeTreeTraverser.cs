/*
 * Walks an OPC-DA address space as a tree, lazily: each traverser wraps one node element and
 * browses that node's children through the supplied delegate only when they are first needed.
 * Enumerating a traverser yields child traversers, and each child is built with its parent's
 * position, so positions chain back to the root. The browse result is cached until Reset. A browse
 * failure is not thrown; it is carried on Node as BrowseException. Setting Current disposes the
 * previous child, so MoveNext and Dispose release the subtree below.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Graphs;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.DataAccess.AddressSpace;

#pragma warning disable 1591 // Missing XML comment for publicly visible type or member

namespace BriviNex.EasyOpc.DataAccess.Graphs
{
internal class DANodeTreeTraverser : ITreeTraverser<DANodeTreePosition>
{
	// ------------------------------------------------------------------
	//  Delegates
	// ------------------------------------------------------------------

	[NotNull]
	public delegate ValueResult<IEnumerable<DANodeElement>> BrowseOneDelegate(
		[NotNull] DANodeDescriptor nodeDescriptor);


	// ------------------------------------------------------------------
	//  Constructors and destructors
	// ------------------------------------------------------------------

	public DANodeTreeTraverser([NotNull] BrowseOneDelegate browseOne, [CanBeNull] DANodeTreePosition parentPosition,
		[NotNull] DANodeElement nodeElement)
	{
		this._browseOne = browseOne;
		this._nodeElement = nodeElement;
		this._parentPosition = parentPosition;
	}


	// ------------------------------------------------------------------
	//  Methods
	// ------------------------------------------------------------------

	public void Dispose()
	{
		this.Current = null;
	}


	public bool MoveNext()
	{
		this.Current = null;
		// Advancing first clears Current, which disposes the previous child traverser. A failed
		// browse yields a null enumerator, so iteration simply ends.
		return this.Enumerator != null && this.Enumerator.MoveNext();
	}


	public void Reset()
	{
		// Clearing the cached result makes the next access browse the node again.
		lock (this._serialize)
		{
			this.Current = null;
			this._enumerator = null;
			this._nodeElementsResult = null;
		}
	}


	[CanBeNull]
	public ITreeTraverser<DANodeTreePosition> Current
	{
		get
		{
			lock (this._serialize)
			{
				if (this._current == null)
				{
					// Thrown when the browse result carries no value to enumerate.
					if (this.Enumerator == null)
						throw new InvalidOperationException();

					// The child is created once per position. Node is rebuilt here, so the child's
					// parent position carries this node's browse exception.
					this._current = new DANodeTreeTraverser(this._browseOne, this.Node, this.Enumerator.Current);
				}

				return this._current;
			}
		}
		set
		{
			lock (this._serialize)
			{
				// Disposing the replaced child clears that child's own Current in turn, so a whole
				// subtree is released.
				this._current?.Dispose();
				this._current = value;
			}
		}
	}


	object IEnumerator.Current => this.Current;


	object ITreeTraverser.Node => this.Node;


	/// <summary>
	/// A new position is built on each access. Reading it triggers the browse, because
	/// BrowseException comes from the cached result.
	/// </summary>
	public DANodeTreePosition Node =>
		new DANodeTreePosition(this._nodeElement, this._parentPosition)
			{ BrowseException = this.NodeElementsResult.Exception };


	[CanBeNull]
	private IEnumerator<DANodeElement> Enumerator
	{
		get
		{
			if (this._enumerator == null)
				this._enumerator = this.NodeElementsResult.Value?.GetEnumerator();
			return this._enumerator;
		}
	}


	[NotNull]
	private ValueResult<IEnumerable<DANodeElement>> NodeElementsResult
	{
		get
		{
			lock (this._serialize)
			{
				if (this._nodeElementsResult == null)
				{
					// Leaf elements skip the delegate and get an empty success, so browseOne is
					// called only for nodes that report children.
					this._nodeElementsResult = this._nodeElement.HasChildren
						? this._browseOne(this._nodeElement)
						: ValueResult.Success(Enumerable.Empty<DANodeElement>());
				}
				return this._nodeElementsResult;
			}
		}
	}


	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}


	// ------------------------------------------------------------------
	// Private state
	// ------------------------------------------------------------------


	[NotNull]
	private BrowseOneDelegate _browseOne;


	[CanBeNull]
	private ITreeTraverser<DANodeTreePosition> _current;


	[CanBeNull]
	private IEnumerator<DANodeElement> _enumerator;


	[NotNull]
	private DANodeElement _nodeElement;


	[CanBeNull]
	private ValueResult<IEnumerable<DANodeElement>> _nodeElementsResult;


	[CanBeNull]
	private readonly DANodeTreePosition _parentPosition;


	[NotNull]
	private readonly object _serialize = new object();
} // class DANodeTreeTraverser
} // namespace BriviNex.EasyOpc.DataAccess.Graphs
