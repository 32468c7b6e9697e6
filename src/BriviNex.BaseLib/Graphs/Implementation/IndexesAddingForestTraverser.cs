/*
 * Pairs each item of a forest traverser with its index path: the indexes of its ancestors,
 * followed by its own zero-based position among its siblings. A child traverser inherits the path
 * of the item it was taken from, so each level adds one entry.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Graphs.Internal;

namespace BriviNex.BaseLib.Graphs.Implementation;

internal class IndexesAddingForestTraverser<T> : IForestTraverser<KeyValuePair<int[], T>>
{
    [NotNull]
    private readonly int[] _parentIndexes;

    [NotNull]
    private readonly IForestTraverser<T> _forestTraverser;

    /// <summary>
    /// -1 means before the first item, and MoveNext increments before moving, so the first item
    /// gets index 0.
    /// </summary>
    private int _currentIndex = -1;

    public IndexesAddingForestTraverser([NotNull] IForestTraverser<T> forestTraverser, [NotNull] int[] parentIndexes)
    {
        this._parentIndexes = parentIndexes;
        this._forestTraverser = forestTraverser;
    }

    #region IForestTraverser interface implementation
    IForestTraverser IForestTraverser.GetChildTraverser()
    {
        return GetChildTraverser();
    }

    public IForestTraverser<KeyValuePair<int[], T>> GetChildTraverser()
    {
        var childTraverser = this._forestTraverser.GetChildTraverser();
        // The child receives a copy of the current path. For the second item under parent path
        // [0], the child starts from [0, 1], and its items get [0, 1, 0], [0, 1, 1], and so on.
        return childTraverser is null ? null : new IndexesAddingForestTraverser<T>(childTraverser, Indexes);
    }

    public void Dispose()
    {
        this._forestTraverser.Dispose();
    }

    public bool MoveNext()
    {
        // The index also advances when the inner traverser reports the end, so after n items and a
        // false return it equals n.
        this._currentIndex++;
        return this._forestTraverser.MoveNext();
    }

    public void Reset()
    {
        this._forestTraverser.Reset();
        this._currentIndex = -1;
    }

    public KeyValuePair<int[], T> Current
    {
        // Indexes (including the last one) have to be always transformed into new array as they are passed to the caller 
        // and the current index will be incremented with MoveNext()
        get { return new KeyValuePair<int[], T>(Indexes, this._forestTraverser.Current); }
    }

    object System.Collections.IEnumerator.Current
    {
        get { return Current; }
    }
    #endregion

    #region Private method
    [NotNull]
    private int[] Indexes
    {
        get
        {
            int len = this._parentIndexes.Length;

            // Each read allocates a new array of parent indexes plus the current index, so callers
            // can keep or change it without affecting later paths.
            var result = new int[len + 1];
            Array.Copy(this._parentIndexes, result, len);
            result[len] = this._currentIndex;

            return result;
        }
    }
    #endregion
}
