/*
 * Wraps a forest traverser so that every item is still yielded, but only items that pass the
 * predicate expose their children. Each child traverser is wrapped with the same predicate. Unlike
 * filtering, the items on a level are unchanged; only the descent below rejected items is cut.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Graphs.Internal;

namespace BriviNex.BaseLib.Graphs.Implementation;

internal class RestrictingForestTraverser<T> : IForestTraverser<T>
{
    [NotNull]
    private readonly IForestTraverser<T> _forestTraverser;

    [NotNull]
    private readonly Func<T, bool> _predicate;

    public RestrictingForestTraverser([NotNull] IForestTraverser<T> forestTraverser, [NotNull] Func<T, bool> predicate)
    {
        this._forestTraverser = forestTraverser;
        this._predicate = predicate;
    }

    #region IForestTraverser interface implementation
    IForestTraverser IForestTraverser.GetChildTraverser()
    {
        return GetChildTraverser();
    }

    /// <summary>
    /// The predicate is evaluated on every call. For example, with x &lt; 10 an item 12 is still
    /// returned by MoveNext and Current, but this returns null for it.
    /// </summary>
    public IForestTraverser<T> GetChildTraverser()
    {
        var result = Current;
        if (!this._predicate(result))
            return null;

        var childForestTraverser = this._forestTraverser.GetChildTraverser();
        return childForestTraverser is null ? null : new RestrictingForestTraverser<T>(childForestTraverser, this._predicate);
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

    public T Current
    {
        get { return this._forestTraverser.Current; }
    }

    object System.Collections.IEnumerator.Current
    {
        get { return Current; }
    }
    #endregion
}
