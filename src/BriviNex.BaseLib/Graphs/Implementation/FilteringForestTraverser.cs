/*
 * Wraps a forest traverser so that each level yields only the items the predicate accepts. Child
 * traversers of the inner traverser are wrapped again with the same predicate, so the filter
 * applies at every depth. Children of a rejected item are never reached, because MoveNext moves
 * past that item before GetChildTraverser can be asked for it.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Graphs.Internal;

namespace BriviNex.BaseLib.Graphs.Implementation;

internal class FilteringForestTraverser<T> : IForestTraverser<T>
{
    [NotNull]
    private readonly IForestTraverser<T> _forestTraverser;

    [NotNull]
    private readonly Func<T, bool> _predicate;

    public FilteringForestTraverser([NotNull] IForestTraverser<T> forestTraverser, [NotNull] Func<T, bool> predicate)
    {
        this._forestTraverser = forestTraverser;
        this._predicate = predicate;
    }

    #region IForestTraverser interface implementation
    IForestTraverser IForestTraverser.GetChildTraverser()
    {
        return this.GetChildTraverser();
    }

    public IForestTraverser<T> GetChildTraverser()
    {
        var childTraverser = this._forestTraverser.GetChildTraverser();
        return childTraverser is null ? null : new FilteringForestTraverser<T>(childTraverser, this._predicate);
    }

    public void Dispose()
    {
        this._forestTraverser.Dispose();
    }

    /// <summary>
    /// Keeps advancing the inner traverser until an item passes the predicate or the level ends.
    /// For example, with items 1, 2, 3 and predicate x &gt; 1, the first call stops on 2 and the
    /// third call returns false.
    /// </summary>
    public bool MoveNext()
    {
        while (true)
        {
            if (!this._forestTraverser.MoveNext())
                return false;
            if (this._predicate(this.Current))
                return true;
        }
    }

    public void Reset()
    {
        this._forestTraverser.Reset();
    }

    public T Current
    {
        get { return this._forestTraverser.Current; }
    }

    object System.Collections.IEnumerator.Current
    {
        get { return this.Current; }
    }
    #endregion
}
