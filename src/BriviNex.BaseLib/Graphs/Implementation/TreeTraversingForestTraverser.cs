/*
 * Adapts a tree traverser to the forest traverser interface. Each child tree traverser it
 * enumerates becomes one item, whose value is that child's Node, and whose children come from
 * wrapping the same child traverser again. This is the reverse of ForestTraversingTreeTraverser.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Graphs.Internal;

namespace BriviNex.BaseLib.Graphs.Implementation;

internal class TreeTraversingForestTraverser<T> : IForestTraverser<T>
{
    [NotNull]
    private readonly ITreeTraverser<T> _treeTraverser;

    public TreeTraversingForestTraverser([NotNull] ITreeTraverser<T> treeTraverser)
    {
        this._treeTraverser = treeTraverser;
    }

    #region IForestTraverser interface implementation
    IForestTraverser IForestTraverser.GetChildTraverser()
    {
        return GetChildTraverser();
    }

    public IForestTraverser<T> GetChildTraverser()
    {
        // This returns null when the tree Current is null, such as a leaf from
        // ForestTraversingTreeTraverser.
        var childTreeTraverser = this._treeTraverser.Current;
        return childTreeTraverser == null ? null : new TreeTraversingForestTraverser<T>(childTreeTraverser);
    }

    public void Dispose()
    {
        this._treeTraverser.Dispose();
    }

    public bool MoveNext()
    {
        return this._treeTraverser.MoveNext();
    }

    public void Reset()
    {
        this._treeTraverser.Reset();
    }

    public T Current
    {
        // Each read asks the tree traverser for Current again. With ForestTraversingTreeTraverser
        // underneath, this builds a new child traverser on every read.
        get { return this._treeTraverser.Current.Node; }
    }

    object System.Collections.IEnumerator.Current
    {
        get { return Current; }
    }
    #endregion
}
