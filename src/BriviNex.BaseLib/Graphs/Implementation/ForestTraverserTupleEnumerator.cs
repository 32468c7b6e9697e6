/*
 * Presents one level of a forest traverser as an enumerator of pairs, each pairing the current
 * item with that item's child traverser, so the level can be consumed as an ordinary sequence of
 * tuples. Moving, resetting and disposing pass straight to the wrapped traverser.
 */
using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;

using BriviNex.BaseLib.Graphs.Internal;

namespace BriviNex.BaseLib.Graphs.Implementation;

internal class ForestTraverserTupleEnumerator<T> : IEnumerator<(T value, IForestTraverser<T> childTraverser)>
{
    [NotNull]
    private readonly IForestTraverser<T> _forestTraverser;

    public ForestTraverserTupleEnumerator([NotNull] IForestTraverser<T> forestTraverser)
    {
        this._forestTraverser = forestTraverser;
    }

    #region IEnumerator<(T, IForestTraverser<T>)> interface implementation
    object System.Collections.IEnumerator.Current
    {
        get { return Current; }
    }

    public void Dispose()
    {
        this._forestTraverser.Dispose();
    }

    public bool MoveNext()
    {
        return this._forestTraverser.MoveNext();
    }

    public void Reset()
    {
        this._forestTraverser.Reset();
    }

    /// <summary>
    /// GetChildTraverser is called on every read, so two reads at one position may give two
    /// distinct child traversers. The child part is whatever the inner traverser returns, including
    /// null.
    /// </summary>
    public (T value, IForestTraverser<T> childTraverser) Current
    {
        get { return (this._forestTraverser.Current, this._forestTraverser.GetChildTraverser()); }
    }
    #endregion
}
