using static System.Diagnostics.Contracts.Contract;
using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Graphs.Internal;

namespace BriviNex.BaseLib.Graphs.Implementation;

/// <summary>
/// A tree traverser that expands each node at most once. A repeated node is returned as an empty
/// traverser, so it still appears but yields no children.
/// </summary>
internal class RecursionPreventingTreeTraverser<T> : ITreeTraverser<T>
{
    [CanBeNull]
    private ITreeTraverser<T> _current;

    [NotNull, ItemCanBeNull]
    private readonly ISet<T> _traversedNodeSet;

    [NotNull]
    private readonly ITreeTraverser<T> _treeTraverser;

    [NotNull]
    private readonly object _serialize = new object();

    public RecursionPreventingTreeTraverser([NotNull] ITreeTraverser<T> treeTraverser,
        [NotNull] IEqualityComparer<T> equalityComparer) :
        this(Check.PassThroughNonNull(treeTraverser, nameof(treeTraverser)), new HashSet<T>(
            Check.PassThroughNonNull(equalityComparer, nameof(equalityComparer))) { treeTraverser.Node })
    {
        Requires(treeTraverser != null);
        Requires(equalityComparer != null);
    }

    public RecursionPreventingTreeTraverser([NotNull] ITreeTraverser<T> treeTraverser,
        [NotNull, ItemCanBeNull] ISet<T> traversedNodeSet)
    {
        this._traversedNodeSet = traversedNodeSet;
        this._treeTraverser = treeTraverser;
    }

    #region IEnumerator<ITreeTraverser<T>> interface implementation
    public bool MoveNext()
    {
        // The cached child is cleared on every move so that the next read of Current looks at the
        // new node.
        this._current = null;
        return this._treeTraverser.MoveNext();
    }

    public void Reset()
    {
        this._current = null;
        this._treeTraverser.Reset();
    }

    public ITreeTraverser<T> Current
    {
        get
        {
            // The lock makes sure concurrent reads of Current check and add the node to the shared
            // set only once for each position.
            lock (this._serialize)
            {
                // Even if Current gets called multiple times, we should always return the same Current
                if (this._current is null)
                {
                    var childTraverser = this._treeTraverser.Current;
                    // Is the node already recorded.
                    // If so, then break recursion: A<->B   eg. A A A A A A A ... (always current node A)
                    var node = childTraverser.Node;
                    // Checking the set before adding makes the first visit of a node win. Later
                    // visits get EmptyTreeTraverser and stop the descent.
                    if (this._traversedNodeSet.Contains(node))
                    {
                        // Node already traversed. Create an empty traverser for it.
                        this._current = new EmptyTreeTraverser<T>(node);
                    }
                    else
                    {
                        // Node not traversed yet. Add it.
                        this._traversedNodeSet.AddNew(node);
                        this._current = new RecursionPreventingTreeTraverser<T>(childTraverser, this._traversedNodeSet);
                    }
                }
                return this._current;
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
        this._treeTraverser.Dispose();
    }

    public T Node
    {
        get { return this._treeTraverser.Node; }
    }
}
