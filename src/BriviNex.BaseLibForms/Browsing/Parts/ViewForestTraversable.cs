/*
 * Presents a WinForms tree node collection as a forest that can be walked one level at a time.
 * ViewForestTraversable holds the collection and a converter, and each traverser it hands out
 * enumerates that level. A traverser skips null nodes and nodes whose converter returns null.
 * GetChildTraverser opens the current node's child collection with the same converter, so a caller
 * goes deeper one level per call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Graphs.Internal;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
#region Type

/// <typeparam name="T">
/// Type of the nodes and children.
/// </typeparam>

#endregion
internal class ViewForestTraversable<T> : IForestTraversable<T>, IForestTraversable
{

/// <summary>
/// The collection and converter are kept by reference and passed unchanged to every traverser
/// created from this instance.
/// </summary>
public ViewForestTraversable([NotNull, ElementsNotNull] TreeNodeCollection nodes, [NotNull] Func<TreeNode, T> convertTo)
{
    _nodes = nodes;
    _convertTo = convertTo;
}

IForestTraverser IForestTraversable.GetForestTraverser()
{
    return GetForestTraverser();
}

/// <inheritdoc />
public IForestTraverser<T> GetForestTraverser()
{
    // Each call returns an independent traverser positioned before the first node.
    return new ViewForestTraverser<T>(_nodes, _convertTo);
}

#region Invariants

[UsedImplicitly]
private void ObjectInvariant()
{
}

#endregion

#region Data Part - Readonly

[NotNull, ElementsNotNull]
private readonly TreeNodeCollection _nodes;
[NotNull]
private readonly Func<TreeNode, T> _convertTo;

#endregion

} //class

#region Type

/// <typeparam name="T">
/// Type of the nodes and children.
/// </typeparam>

#endregion
internal class ViewForestTraverser<T> : IForestTraverser<T>, IForestTraverser, IEnumerator, IEnumerator<T>, IDisposable
{

/// <summary>
/// Starting in the reset state makes the first MoveNext scan from index 0 instead of looking up a
/// current node.
/// </summary>
public ViewForestTraverser([NotNull, ElementsNotNull] TreeNodeCollection nodes, [NotNull] Func<TreeNode, T> convertTo)
{
    _nodes = nodes;
    _isReset = true;
    _convertTo = convertTo;
}

IForestTraverser IForestTraverser.GetChildTraverser()
{
    return GetChildTraverser();
}
object IEnumerator.Current
{
    get { return Current; }
}

#region Public Properties

/// <inheritdoc />

#endregion
public T Current
{
    get
    {
        if (_currentTreeNode == null)
            throw new InvalidOperationException();

        // The converter runs on every read, so Current throws if the conversion of the current
        // node has since become null.
        var result = _convertTo(_currentTreeNode);
        if (result == null)
            throw new InvalidOperationException();
        return result;
    }
}

/// <inheritdoc />
public void Dispose()
{
}

#region Public Methods

/// <inheritdoc />
public IForestTraverser<T> GetChildTraverser()
{
    if (_currentTreeNode == null)
        throw new InvalidOperationException("Current must not be null.");

    // Only valid after a successful MoveNext; the child traverser starts before the first child.
    return new ViewForestTraverser<T>(_currentTreeNode.Nodes, _convertTo);
}

#endregion
/// <inheritdoc />
public bool MoveNext()
{
    int startIndex = -1;

    // If this is not the first MoveNext after Reset ...
    if (!_isReset)
    {
        // The position is recovered with IndexOf on each step rather than kept as an index, so if
        // the current node was removed from the collection, enumeration stops here.
        startIndex = _currentTreeNode == null ? -1 : _nodes.IndexOf(_currentTreeNode);
        if (startIndex < 0)
        {
            _currentTreeNode = null;
            return false;
        }
    }
    else
    {
        _isReset = false;
    }

    var count = _nodes.Count;

    // Try to find next non-null node, starting from startIndex+1
    for (startIndex++; startIndex < count; startIndex++)
    {
        var node = _nodes[startIndex];

        // Null node is considered empty
        if (node == null)
            continue;

        // Conversion result being null is considered "non-existing node".
        var convertedNode = _convertTo(node);
        // A null conversion hides the node, so Current never yields null.
        if (convertedNode == null)
            continue;

        _currentTreeNode = node;
        return true;
    }

    // Clearing the current node makes Current throw and every later MoveNext return false until
    // Reset.
    _currentTreeNode = null;
    return false;
}

/// <inheritdoc />
public void Reset()
{
    _currentTreeNode = null;
    _isReset = true;
}

#region Invariants

[UsedImplicitly]
private void ObjectInvariant()
{
}

#endregion

#region Data Part - Readonly

[NotNull, ElementsNotNull]
private readonly TreeNodeCollection _nodes;
[NotNull]
private readonly Func<TreeNode, T> _convertTo;

#endregion

#region Data Part - "Normal"

[CanBeNull]
private TreeNode _currentTreeNode;
/// <summary>
/// True until the first MoveNext after construction or Reset.
/// </summary>
private bool _isReset;

#endregion

} //class
} //namespace
