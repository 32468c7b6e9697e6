/*
 * Wraps an untyped forest traverser so its nodes come out typed as T. Moving and resetting go
 * straight to the wrapped traverser, Current casts each node, and each child forest is wrapped
 * again so the cast holds at every level.
 */
using System.Collections;
using BriviNex.BaseLib.Graphs.Internal;

namespace BriviNex.BaseLib.Graphs.Implementation;

/// <summary>
/// Traverses a forest using the source traverser, i.e. casting values to a new type.
/// </summary>
internal class CastingForestTraverser<T> : IForestTraverser<T>
{
    #region Fields
    [NotNull]
    private readonly IForestTraverser _forestTraverser;
    #endregion

    #region Construction and destruction
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="forestTraverser">
    /// The traverser, which supplies the original forest.
    /// </param>
    public CastingForestTraverser([NotNull] IForestTraverser forestTraverser)
    {
        _forestTraverser = forestTraverser;
    }
    #endregion

    #region IForestTraverser<T> Members
    IForestTraverser? IForestTraverser.GetChildTraverser()
    {
        return GetChildTraverser();
    }

    public IForestTraverser<T>? GetChildTraverser()
    {
        var childForestTraverser = _forestTraverser.GetChildTraverser();
        // A null from the source means the current node has no child forest, so no wrapper is
        // made.
        return childForestTraverser == null ? null : new CastingForestTraverser<T>(childForestTraverser);
    }
    #endregion

    #region IEnumerator<T> members
    /// <summary>
    /// The as-check makes this a no-op when the wrapped traverser is not IDisposable.
    /// </summary>
    public void Dispose()
    {
        (_forestTraverser as IDisposable)?.Dispose();
    }

    public bool MoveNext()
    {
        return _forestTraverser.MoveNext();
    }

    public void Reset()
    {
        _forestTraverser.Reset();
    }

    /// <summary>
    /// A node that is not a T throws InvalidCastException, and a null node throws when T is a
    /// non-nullable value type.
    /// </summary>
    public T Current => (T)_forestTraverser.Current!;
    #endregion

    #region IEnumerator Members
    object IEnumerator.Current => Current!;
    #endregion
}
