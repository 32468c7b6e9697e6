/*
 * Applies a caller-given transformation to one forest level, seen as a sequence of (value, child
 * traverser) pairs, and serves the result as a forest traverser. The transformer decides both the
 * items of the level and each item's child traverser. It may reorder, drop or relabel items, and
 * it must supply children of the result type itself.
 */
using static System.Diagnostics.Contracts.Contract;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Graphs.Internal;

namespace BriviNex.BaseLib.Graphs.Implementation;

internal class TransformingForestTraverser<TSource, TResult> : IForestTraverser<TResult>
{
    [NotNull]
    private readonly IEnumerator<(TResult value, IForestTraverser<TResult> childTraverser)> _transformedTupleEnumerator;

    public TransformingForestTraverser([NotNull] IForestTraverser<TSource> forestTraverser,
        [NotNull] Func<IEnumerable<(TSource value, IForestTraverser<TSource> childTraverser)>,
        IEnumerable<(TResult value, IForestTraverser<TResult> childTraverser)>> transformer)
    {
        var sourceTupleEnumerable = forestTraverser.ToTupleEnumerable();
        // The transformer runs once, here, and its output is read lazily through this single
        // enumerator. Reset, MoveNext and Dispose all act on that enumerator.
        this._transformedTupleEnumerator = transformer(sourceTupleEnumerable).GetEnumerator();
        Assume(this._transformedTupleEnumerator != null);
    }

    #region IForestTraverser interface implementation
    IForestTraverser IForestTraverser.GetChildTraverser()
    {
        return GetChildTraverser();
    }

    public IForestTraverser<TResult> GetChildTraverser()
    {
        // Both this and Current read the pair at the current position, so they are meaningful only
        // after MoveNext has returned true.
        var (_, childTraverser) = this._transformedTupleEnumerator.Current;
        return childTraverser;
    }

    public void Dispose()
    {
        this._transformedTupleEnumerator.Dispose();
    }

    public bool MoveNext()
    {
        return this._transformedTupleEnumerator.MoveNext();
    }

    public void Reset()
    {
        this._transformedTupleEnumerator.Reset();
    }

    public TResult Current
    {
        get
        {
            var (value, _) = this._transformedTupleEnumerator.Current;
            return value;
        }
    }

    object System.Collections.IEnumerator.Current
    {
        get { return Current; }
    }
    #endregion
}
