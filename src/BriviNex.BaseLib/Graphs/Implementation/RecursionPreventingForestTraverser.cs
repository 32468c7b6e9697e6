/*
 * Wraps a forest traverser so that children are descended into at most once for each node in a
 * shared set. Every wrapper created from another shares that set, so a node that reappears
 * anywhere, as in a cycle A -> B -> A, is still yielded as an item but reports no children.
 */
using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Graphs.Internal;

namespace BriviNex.BaseLib.Graphs.Implementation;

internal class RecursionPreventingForestTraverser<T> : IForestTraverser<T>
{
    [NotNull, ItemCanBeNull]
    private readonly ISet<T> _traversedNodeSet;

    [NotNull]
    private readonly IForestTraverser<T> _forestTraverser;

    public RecursionPreventingForestTraverser([NotNull] IForestTraverser<T> forestTraverser,
        [NotNull, ItemCanBeNull] ISet<T> traversedNodeSet)
    {
        this._traversedNodeSet = traversedNodeSet;
        this._forestTraverser = forestTraverser;
    }

    #region IForestTraverser interface implementation
    IForestTraverser IForestTraverser.GetChildTraverser()
    {
        return GetChildTraverser();
    }

    /// <summary>
    /// The node is checked and recorded when its children are requested, not when it is visited. A
    /// visited node whose children are never asked for stays unrecorded. The node is recorded
    /// before the inner child traverser is fetched, so it stays recorded even if it has no
    /// children.
    /// </summary>
    public IForestTraverser<T> GetChildTraverser()
    {
        T node = Current;

        // Is the node already recorded.
        // If so, then break recursion: A<->B   eg. A A A A A A A ... (always current node A)
        if (this._traversedNodeSet.Contains(node))
            return null;

        // Add the node to the set
        this._traversedNodeSet.AddNew(node);

        var childForestTraverser = this._forestTraverser.GetChildTraverser();
        // A null child means the item has no children; any non-null child shares the same set.
        return childForestTraverser is null ? null : new RecursionPreventingForestTraverser<T>(childForestTraverser, this._traversedNodeSet);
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
