using static System.Diagnostics.Contracts.Contract;
using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;

using BriviNex.BaseLib.Graphs.Internal;

namespace BriviNex.BaseLib.Graphs.Implementation;

/// <summary>
/// Enumerates a forest depth-first in pre-order. A node is yielded, then its whole subtree through
/// a nested enumerator, then its next sibling.
/// </summary>
internal sealed class ForestTraversalEnumeratorDepthFirst<T> : IEnumerator<T>
{
    private bool _beforeBegin;

    [CanBeNull]
    private ForestTraversalEnumeratorDepthFirst<T> _childEnumerator;

    [NotNull]
    private readonly IForestTraverser<T> _forestTraverser;

    #region Construction

    public ForestTraversalEnumeratorDepthFirst([NotNull] IForestTraverser<T> forestTraverser)
    {
        this._forestTraverser = forestTraverser;
        FirstReset();
    }
    #endregion

    #region IEnumerator interface implementation

    [CanBeNull]
    object IEnumerator.Current
    {
        get { return Current; }
    }

    public bool MoveNext()
    {
        // The first call only moves onto the first root; children are asked for on the following
        // call.
        if (this._beforeBegin)
        {
            // Return the first element/item of the forest
            this._beforeBegin = false;
            return this._forestTraverser.MoveNext();
        }
        if (this._childEnumerator is null)
        {
            // There is no child enumerator. Add it.
            var childForestTraverser = this._forestTraverser.GetChildTraverser();
            // Children are requested for the node yielded last, before the level traverser moves
            // past it.
            if (childForestTraverser != null)
            {
                // Tree has a child. Return its first element.
                this._childEnumerator = new ForestTraversalEnumeratorDepthFirst<T>(childForestTraverser);
                if (this._childEnumerator.MoveNext())
                    return true; // child enumerator result
                // Cannot move to the deep node. Remove it.
                this._childEnumerator = null;
            }
            // No child, or the child was empty. Enumerate next node of the list.
            return this._forestTraverser.MoveNext();
        }
        // We are in deeper level. 
        if (this._childEnumerator.MoveNext())
            // Deeper node was able to move next and yield something
            return true;
        // Deeper node cannot move next. Remove it.
        this._childEnumerator = null;
        // Return next element of this level list.
        return this._forestTraverser.MoveNext();
    }

    public void Reset()
    {
        this._forestTraverser.Reset();
        FirstReset();
    }
        
    public T Current
    {
        get
        {
            // While a child enumerator is active, the current element is the deepest node reached.
            if (this._childEnumerator != null)
            {
                // Return element from the deeper level
                return this._childEnumerator.Current;
            }
            else
            {
                // Return element from current level
                return this._forestTraverser.Current;
            }
        }
    }
    #endregion

    #region IDisposable interface implementation
    /// <summary>
    ///   Performs application-defined tasks associated with freeing, releasing, or resetting
    ///   unmanaged resources.
    /// </summary>
    public void Dispose()
    {
        this._forestTraverser.Dispose();
    }
    #endregion
        
    #region Private methods
    private void FirstReset()
    {
        this._beforeBegin = true;
        this._childEnumerator = null;
    }
    #endregion

    #region Object invariant
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Requires(this._forestTraverser != null);
    }
    #endregion
}
