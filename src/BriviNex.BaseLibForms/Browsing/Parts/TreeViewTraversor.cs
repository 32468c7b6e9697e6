using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Graphs;


namespace BriviNex.BaseLib.Forms.Browsing.Parts
{

/// <summary>
/// A tree traversor based on TreeView.Nodes.
/// </summary>
[SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "Critically reviewed.")]
internal class TreeViewTraversor<T> : ITreeTraversor<T>, IDisposable
{
    #region Construction

    /// <summary>
    /// A constructor.
    /// </summary>
    public TreeViewTraversor([NotNull] TreeNodeCollection nodes, [NotNull] Func<TreeNode, T> convertTo)
    {
        _nodes = nodes;
        // A fresh traversor starts before the first node, so the first MoveNext scans from index
        // 0.
        _isReseted = true;
        _convertTo = convertTo;
    }

    #endregion

    #region Private Fields

    [NotNull]
    private readonly TreeNodeCollection _nodes;

    [CanBeNull]
    private TreeNode _currentTreeNode;
    private bool _isReseted;

    [NotNull]
    private readonly Func<TreeNode, T> _convertTo;

    #endregion

    #region ITreeTraversor<T> Members

    /// <summary>
    /// Returns child traversor
    /// </summary>
    /// <returns>The enumerator of leaves in the current branch.</returns>
    [NotNull]
    public ITreeTraversor<T> GetChildTraversor()
    {
        if (_currentTreeNode == null)
            throw new InvalidOperationException("Current must not be null.");
        // The child traversor shares the same conversion and starts in the reset state over the
        // current node's children.
        return new TreeViewTraversor<T>(_currentTreeNode.Nodes, _convertTo);
    } // GetChildTraversor

    #endregion

    #region IEnumerator<T> Members

    /// <summary>
    /// Gets the element in the collection at the current position of the enumerator.
    /// </summary>
    public T Current
    {
        get
        {
            if (_currentTreeNode == null)
                throw new InvalidOperationException();

            // The conversion runs again on every read, so Current is not cached; a null result
            // throws even though MoveNext accepted this node earlier.
            T item = _convertTo(_currentTreeNode);
            if (item == null)
                throw new InvalidOperationException();

            return item;
        } //get
    } // Current

    object IEnumerator.Current => Current;

    /// <summary>
    /// Moves to next enumeration, skipping nodes that convert to null.
    /// </summary>
    /// <returns>
    /// True if the enumarator was successfully advanced to the next element;
    /// False is the enumerator has passed the end of the collection and there is no valid element.
    /// </returns>
    public bool MoveNext()
    {
        // Find the searched node index in the collection. If not found, use a different branch.
        int index = -1;
        if (!_isReseted)
        {
            // The position is recomputed from the stored node each time, so if that node was
            // removed from the collection since the last step, enumeration ends instead of
            // resuming at a stale index.
            index = _currentTreeNode == null ? -1 : _nodes.IndexOf(_currentTreeNode);
            if (index < 0)
            {
                _currentTreeNode = null;
                return false;
            }
        }
        else
        {
            _isReseted = false;  // We will search from the beginning, but skip the enumerator reset
        } // if

        int collectionCount = _nodes.Count;
        // The pre-increment moves one past the current node; from the reset state it turns -1 into
        // 0. Nodes whose conversion yields null are skipped, matching the check in Current.
        for (index++; index < collectionCount; index++)
        {
            var nextTreeNode = _nodes[index];
            if (nextTreeNode != null)
            {
                var item = _convertTo(nextTreeNode);
                if (item != null)
                {
                    _currentTreeNode = nextTreeNode;
                    return true;
                } //if
            } //if
        } // for
        // We failed to find any eglible node here
        _currentTreeNode = null;
        return false;
    } // MoveNext

    /// <summary>
    /// Resets the enumerator.
    /// </summary>
    public void Reset()
    {
        _currentTreeNode = null;
        // The flag, not the null node, marks the start; a null node with the flag cleared means
        // the end was passed.
        _isReseted = true;
    } // Reset

    #endregion

    #region IDisposable Members

    /// <summary>
    /// Releases all resources used by this object.
    /// </summary>
    public void Dispose()
    {
    } // Dispose

    #endregion

    #region Invariant Assertion

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    } // ObjectInvariant

    #endregion

} // TreeViewTraversor

} // BriviNex.BaseLib.Forms.Browsing.Parts
