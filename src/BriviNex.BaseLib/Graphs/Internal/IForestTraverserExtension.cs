using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Graphs.Implementation;

namespace BriviNex.BaseLib.Graphs.Internal;

/// <summary>
/// Provides extension methods for the <see cref="IForestTraverser{T}"/> interface.
/// </summary>
[ComVisible(false)]
public static class IForestTraverserExtension
{
    #region Public extension methods
    /// <summary>
    /// Returns an enumerable collection of tuples that represent the enumeration (node (element) and
    /// its associated forest traverser).
    /// </summary>
    /// <typeparam name="T">
    /// Type of the node (element) of the forest.
    /// </typeparam>
    /// <param name="forestTraverser">
    /// The forest traverser, from which an enumerable collection of (element, tree traverser) tuples is returned.
    /// </param>
    [NotNull]
    public static IEnumerable<(T, IForestTraverser<T>?)> ToTupleEnumerable<T>([NotNull] this IForestTraverser<T> forestTraverser)
    {
        Always.RequiresNotNull(forestTraverser, nameof(forestTraverser));

        // Pairs each node with its child traverser so transformers can work on whole subtrees.
        return new ForestTraverserTupleEnumerator<T>(forestTraverser).ToEnumerable();
    }
    #endregion
}
