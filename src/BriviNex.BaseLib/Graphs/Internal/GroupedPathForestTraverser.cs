using System.Collections;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Graphs.Internal;

/// <summary>
/// Traverses a forest (a tree without an artificial root node).
/// </summary>
/// <typeparam name="T">
/// Type of the node (element) of the forest.
/// </typeparam>
/// <remarks>
/// This class may hold system resources. Code that uses <see cref="IForestTraverser{T}"/>
/// should call <see cref="IDisposable.Dispose"/>
/// to release those resources in a timely manner.
/// </remarks>
[ComVisible(false)]
public sealed class GroupedPathForestTraverser<T> : IForestTraverser<T>
{
    /// <summary>
    /// Holds the first Level + 1 elements of the current path; null before the first move, after a
    /// failed move and once enumeration ends.
    /// </summary>
    [CanBeNull][ItemCanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private IReadOnlyList<T?>? _currentPathAsList;
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly IEqualityComparer<T> _equalityComparer;
    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private IEnumerator<IEnumerable<T>>? _groupedPathEnumerator;
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly Func<IReadOnlyList<T>, T> _missingNodeCreator;
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly IEnumerable<IEnumerable<T>> _groupedPaths;
    [NotNull, ItemCanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly IReadOnlyList<T?> _prefix;
    /// <summary>
    /// Count of grouped paths consumed before this level's first node; a child traverser starts at
    /// its parent's index so it skips the paths already read.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly int _startIndex;
    /// <summary>
    /// Minus one means no path has been read yet; MoveNext then skips to the start index.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _currentIndex = -1;

    #region Construction and destruction
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="groupedPaths">
    /// The underlying enumerable object.
    /// </param>
    /// <param name="equalityComparer">
    /// The equality comparer to use when comparing prefixes.
    /// </param>
    /// <param name="missingNodeCreator">
    /// The function that will create a missing node if there is no matching node in the original flat structure.
    /// </param>
    public GroupedPathForestTraverser([NotNull] IEnumerable<IEnumerable<T>> groupedPaths, [NotNull] IEqualityComparer<T> equalityComparer, [NotNull] Func<IReadOnlyList<T>, T> missingNodeCreator)
        : this(Always.PassThroughNonNull(groupedPaths, nameof(groupedPaths)), Always.PassThroughNonNull(equalityComparer, nameof(equalityComparer)),
            Always.PassThroughNonNull(missingNodeCreator, nameof(missingNodeCreator)), 0, Array.Empty<T>())
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="groupedPaths">
    /// The underlying enumerable object.
    /// </param>
    /// <param name="equalityComparer">
    /// The equality comparer to use when comparing prefixes.
    /// </param>
    /// <param name="missingNodeCreator">
    /// The function that will create the node if there is no matching node in the flat structure.
    /// </param>
    /// <param name="prefix">
    /// The prefix (path) to use when filtering the original flat structure.
    /// </param>
    /// <param name="startIndex">
    /// The index of the first node at the current level.
    /// </param>
    public GroupedPathForestTraverser([NotNull] IEnumerable<IEnumerable<T>> groupedPaths, [NotNull] IEqualityComparer<T> equalityComparer,
        [NotNull] Func<IReadOnlyList<T>, T> missingNodeCreator, int startIndex, [NotNull, ItemCanBeNull] IReadOnlyList<T?> prefix)
    {
        Always.RequiresNotNull(groupedPaths, nameof(groupedPaths));
        Always.RequiresNotNull(equalityComparer, nameof(equalityComparer));
        Always.RequiresNotNull(missingNodeCreator, nameof(missingNodeCreator));
        Always.Requires(startIndex >= 0, nameof(startIndex));
        Always.RequiresNotNull(prefix, nameof(prefix));

        _groupedPaths = groupedPaths;
        _equalityComparer = equalityComparer;
        _missingNodeCreator = missingNodeCreator;
        _prefix = prefix;
        _startIndex = startIndex;
    }
    #endregion

    #region IForestTraverser<T> members
    IForestTraverser? IForestTraverser.GetChildTraverser() => GetChildTraverser();

    /// <summary>
    /// Gets a traverser that references the child forest of the current node in the current forest.
    /// </summary>
    /// <remarks>
    /// Is <b>null</b> if the current node does not have a child forest.
    /// </remarks>
    public IForestTraverser<T>? GetChildTraverser()
    {
        // A child forest can only be derived from a current node, so calling this before MoveNext
        // or after it returned false is an error.
        if (_currentPathAsList == null)
        {
            throw new InvalidOperationException().SetErrorId("BriviNex.{620FD1D4}");
        }

        // The child reopens the whole path sequence and skips to the current index, using the
        // current path prefix as its own prefix.
        return new GroupedPathForestTraverser<T>(_groupedPaths, _equalityComparer, _missingNodeCreator, _currentIndex, _currentPathAsList);
    }
    #endregion

    #region IEnumerator members
    /// <summary>
    /// Advances the enumerator to the next element.
    /// </summary>
    public bool MoveNext()
    {
        bool result = false;

        if (_currentIndex == -1)
        {
            int startIndex = _startIndex;
            // Runs startIndex + 1 times; for startIndex 3 this reads paths 0 to 3, leaving path 3
            // as the first candidate, which for a child is the parent's own path.
            for (int i = -1; i < startIndex; i++)
            {
                result = MoveToNextPath();
            }
            // A real parent's own path is too short for this level; its descendants follow it.
            if (!result && Level > 0 && _currentIndex == startIndex && GroupedPathEnumerator.Current.Count() == Level)
            {
                result = MoveToNextPath();
            }
            return result;
        }

        // Once a move has failed the path is null, so further moves after the end raise instead of
        // returning false.
        if (_currentPathAsList == null)
        {
            throw new InvalidOperationException().SetErrorId("BriviNex.{23C03A4A}");
        }

        IReadOnlyList<T?> parentPathAsList = _currentPathAsList;

        // Skips the descendants of the node just left: paths longer than this level that share its
        // prefix belong to its child forest, not to this level.
        do
        {
            result = MoveToNextPath();
        } while (result && GroupedPathEnumerator.Current.Count() > Level + 1 &&
                    _currentPathAsList.SequenceEqual(parentPathAsList, _equalityComparer));

        return result;
    }

    /// <summary>
    /// Sets the enumerator to its initial position.
    /// </summary>
    public void Reset()
    {
        // Drops the enumerator so the next access restarts the grouped paths from the beginning.
        _groupedPathEnumerator?.Dispose();
        _groupedPathEnumerator = null;
        _currentIndex = -1;
    }

    /// <summary>
    /// Gets the current element in the collection.
    /// </summary>
    public T Current
    {
        get
        {
            if (_currentPathAsList == null)
            {
                throw new InvalidOperationException().SetErrorId("BriviNex.{01C6F9FE}");
            }

            return (GroupedPathEnumerator.Current.Count() <= Level + 1)
                ? _currentPathAsList[Level]
                : _missingNodeCreator(_currentPathAsList);
        }
    }

    /// <summary>
    /// Gets the current element in the collection.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    object IEnumerator.Current => Current;
    #endregion

    #region IDisposable members
    /// <summary>
    /// Releases resources associated with the enumerator.
    /// </summary>
    public void Dispose()
    {
        _groupedPathEnumerator?.Dispose();
    }
    #endregion

    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private IEnumerator<IEnumerable<T>> GroupedPathEnumerator => _groupedPathEnumerator ??= _groupedPaths.GetEnumerator();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int Level => _prefix.Count;

    /// <summary>
    /// Advances exactly one path and increments the index even if the path does not match, so the
    /// index always counts paths read from the source.
    /// </summary>
    private bool MoveToNextPath()
    {
        // Reset current path to null; if we don't find any more paths, we want to return with no more match
        _currentPathAsList = null;

        // First move to the next candidate path
        var result = GroupedPathEnumerator.MoveNext();
        // A path that is too short or whose prefix differs leaves the current path null, which
        // ends enumeration at this level.
        if (result)
        {
            _currentIndex++;

            // Try to get a path prefix as elements array
            var currentPathAsList = GroupedPathEnumerator.Current.Take(Level + 1).AsIReadOnlyList();

            // Check it is not empty and it matches all initial prefix elements
            if (currentPathAsList.Count == Level + 1 &&
                currentPathAsList.Take(Level).SequenceEqual(_prefix, _equalityComparer))
            {
                _currentPathAsList = currentPathAsList;
            }
        }

        return _currentPathAsList != null;
    }
}
