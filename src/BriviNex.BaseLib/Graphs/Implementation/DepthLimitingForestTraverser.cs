using System.Collections;

using BriviNex.BaseLib.Graphs.Internal;

namespace BriviNex.BaseLib.Graphs.Implementation;

/// <summary>
/// Traverses a forest using the source traverser, removing child forests of nodes beyond a certain depth.
/// </summary>
internal class DepthLimitingForestTraverser<T> : IForestTraverser<T>
{
    #region Fields
    private readonly int _maximumDepth;
    [NotNull]
    private readonly IForestTraverser<T> _forestTraverser;
    #endregion

    #region Construction and destruction
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="forestTraverser">
    /// The traverser, which supplies the original forest.
    /// </param>
    /// <param name="maximumDepth">
    /// The maximum depth.
    /// </param>
    public DepthLimitingForestTraverser([NotNull] IForestTraverser<T> forestTraverser, int maximumDepth)
    {
        _maximumDepth = maximumDepth;
        _forestTraverser = forestTraverser;
    }
    #endregion

    #region IForestTraverser<T> Members
    IForestTraverser? IForestTraverser.GetChildTraverser() => GetChildTraverser();

    /// <summary>
    /// Gets a traverser that references the child forest of the current node in the current forest.
    /// </summary>
    /// <remarks>
    /// Is <b>null</b> if the current node does not have a child forest.
    /// </remarks>
    public IForestTraverser<T>? GetChildTraverser()
    {
        // Depth 0 hides all children; TakeLevels(1) shows top-level nodes only, TakeLevels(0) also
        // lists them but gives them no child forest.
        if (_maximumDepth == 0)
        {
            return null;
        }

        var childForestTraverser = _forestTraverser.GetChildTraverser();
        // Each level down decrements the limit so children receive one less.
        return childForestTraverser == null ? null : new DepthLimitingForestTraverser<T>(childForestTraverser, _maximumDepth - 1);
    }
    #endregion

    #region IEnumerator<T> members
    public void Dispose()
    {
        _forestTraverser.Dispose();
    }

    public bool MoveNext()
    {
        return _forestTraverser.MoveNext();
    }

    public void Reset()
    {
        _forestTraverser.Reset();
    }

    public T Current => _forestTraverser.Current;
    #endregion

    #region IEnumerator Members
    object IEnumerator.Current => Current!;
    #endregion
}
