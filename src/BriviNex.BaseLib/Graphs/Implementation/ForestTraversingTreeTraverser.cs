/*
 * Adapts a forest traverser to the tree traverser interface. Each instance stands for one node,
 * whose value is held in Node, and enumerating it yields one tree traverser for each item on the
 * level below. Moving, resetting and disposing pass straight to the wrapped forest traverser.
 */
using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Graphs.Internal;

namespace BriviNex.BaseLib.Graphs.Implementation;

internal class ForestTraversingTreeTraverser<T> : ITreeTraverser<T>
{
    [NotNull]
    private readonly IForestTraverser<T> _forestTraverser;

    /// <summary>
    /// node is the value of the item whose children forestTraverser walks, and it may be null or
    /// default.
    /// </summary>
    public ForestTraversingTreeTraverser([NotNull] IForestTraverser<T> forestTraverser, [CanBeNull] T node)
    {
        this._forestTraverser = forestTraverser;
        Node = node;
    }

    #region IEnumerator<ITreeTraverser<T>> interface implementation
    public bool MoveNext()
    {
        return this._forestTraverser.MoveNext();
    }

    public void Reset()
    {
        this._forestTraverser.Reset();
    }

    /// <summary>
    /// For an item without children this returns null rather than an empty traverser, so consumers
    /// must test for null. Otherwise each read builds a new traverser over the child forest
    /// traverser, with the current item as its Node.
    /// </summary>
    public ITreeTraverser<T> Current
    {
        get
        {
            var childForestTraverser = this._forestTraverser.GetChildTraverser();
            if (childForestTraverser is null)
            {
                // We reached a leaf, there are no more children
                return null;
            }
            else
            {
                var node = this._forestTraverser.Current;
                return new ForestTraversingTreeTraverser<T>(childForestTraverser, node);
            }
        }
    }

    object System.Collections.IEnumerator.Current
    {
        get { return Current; }
    }

    object ITreeTraverser.Node
    {
        get { return Node; }
    }
    #endregion

    /// <summary>
    ///   Performs application-defined tasks associated with freeing, releasing, or resetting
    ///   unmanaged resources.
    /// </summary>
    public void Dispose()
    {
        this._forestTraverser.Dispose();
    }

    [CanBeNull]
    public T Node { get; }
}
