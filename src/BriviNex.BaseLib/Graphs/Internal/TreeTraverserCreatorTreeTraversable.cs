using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Graphs.Internal;

/// <summary>
/// Provides a method for accessing a <see cref="BriviNex.BaseLib.Graphs.Internal.ITreeTraverser{T}"/> instance.
/// </summary>
[ComVisible(false)]
public class TreeTraverserCreatorTreeTraversable<T> : ITreeTraversable<T>
{
    #region Fields
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Func<ITreeTraverser<T>> _treeTraverserCreator;
    #endregion

    #region Construction and destruction
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="treeTraverserCreator">
    /// The creator of the tree traverser.
    /// </param>
    public TreeTraverserCreatorTreeTraversable([NotNull] Func<ITreeTraverser<T>> treeTraverserCreator)
    {
        Always.RequiresNotNull(treeTraverserCreator, nameof(treeTraverserCreator));

        _treeTraverserCreator = treeTraverserCreator;
    }
    #endregion

    #region ITreeTraversable<T> Members
    ITreeTraverser ITreeTraversable.GetTreeTraverser() => GetTreeTraverser();

    /// <summary>
    /// Invokes the creator on every call, so each caller gets its own traverser.
    /// </summary>
    public ITreeTraverser<T> GetTreeTraverser() => _treeTraverserCreator();
    #endregion
}
