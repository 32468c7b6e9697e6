using System.Collections;

using BriviNex.BaseLib.Graphs.Internal;

namespace BriviNex.BaseLib.Graphs.Implementation;

/// <summary>
/// Traverses a tree using the source traverser, i.e. casting values to a new type.
/// </summary>
internal class CastingTreeTraverser<T> : ITreeTraverser<T>
{
    #region Fields
    [NotNull]
    private readonly ITreeTraverser _treeTraverser;
    #endregion

    #region Construction and destruction
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="treeTraverser">
    /// The traverser, which supplies the original tree.
    /// </param>
    public CastingTreeTraverser([NotNull] ITreeTraverser treeTraverser)
    {
        _treeTraverser = treeTraverser;
    }
    #endregion

    #region IDisposable Members
    public void Dispose()
    {
        (_treeTraverser as IDisposable)?.Dispose();
    }
    #endregion

    #region IEnumerator<ITreeTraverser<T>> Members
    public bool MoveNext()
    {
        return _treeTraverser.MoveNext();
    }

    public void Reset()
    {
        _treeTraverser.Reset();
    }

    object IEnumerator.Current => Current;

    /// <summary>
    /// A source child that is not an ITreeTraverser&lt;T&gt; is wrapped in a casting
    /// traverser.
    /// </summary>
    public ITreeTraverser<T> Current => _treeTraverser.Current as ITreeTraverser<T> ?? new CastingTreeTraverser<T>((ITreeTraverser)_treeTraverser.Current);
    #endregion

    #region ITreeTraverser<T> Members
    object ITreeTraverser.Node => Node!;

    /// <summary>
    /// A node of a different type throws InvalidCastException when read.
    /// </summary>
    public T Node => (T)_treeTraverser.Node!;
    #endregion
}
