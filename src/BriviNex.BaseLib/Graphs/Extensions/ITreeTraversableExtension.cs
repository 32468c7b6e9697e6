using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Graphs.Implementation;
using BriviNex.BaseLib.Graphs.Internal;

namespace BriviNex.BaseLib.Graphs.Extensions;

/// <summary>
///   Provides extension methods for the BriviNex.BaseLib.Graphs.ITreeTraversable&lt;T&gt; interface.
/// </summary>
/// <threadsafety static="true" instance="true"/>
[ComVisible(false)]
public static class ITreeTraversableExtension
{
    /// <summary>
    ///   Returns an ITreeTraversable&lt;T&gt; that is protected from traversing already traversed branches again.
    /// </summary>
    /// <param name="source">
    ///   The ITreeTraversable&lt;T&gt; to be protected from recursion.
    /// </param>
    /// <returns>
    ///   A new ITreeTraversable&lt;T&gt; protected from recursion.
    /// </returns>
    [NotNull]
    public static ITreeTraversable<T> PreventRecursion<T>([NotNull] this ITreeTraversable<T> source)
    {
        Always.RequiresNotNull(source, nameof(source));
        // EqualityComparer<T>.Default compares nodes by their Equals and GetHashCode. Nodes that
        // are equal but distinct objects count as already traversed.
        return PreventRecursion(source, EqualityComparer<T>.Default);
    }

    /// <summary>
    ///   Returns an ITreeTraversable&lt;T&gt; that is protected from traversing already traversed branches again.
    /// </summary>
    /// <param name="source">
    ///   The ITreeTraversable&lt;T&gt; to be protected from recursion.
    /// </param>
    /// <param name="equalityComparer">
    ///   The IEqualityComparer&lt;T&gt; which will be used to compare objects of type T.
    /// </param>
    /// <returns>
    ///   A new ITreeTraversable&lt;T&gt; protected from recursion.
    /// </returns>
    [NotNull]
    public static ITreeTraversable<T> PreventRecursion<T>([NotNull] this ITreeTraversable<T> source,
        [NotNull] IEqualityComparer<T> equalityComparer)
    {
        Always.RequiresNotNull(source, nameof(source));
        Always.RequiresNotNull(equalityComparer, nameof(equalityComparer));

        // Create new ITreeTraversable
        return new TreeTraverserCreatorTreeTraversable<T>(() =>
            new RecursionPreventingTreeTraverser<T>(source.GetTreeTraverser(), equalityComparer)
        );
    }

    /// <summary>
    /// Converts tree traversable to enumerable using depth first traversal.
    /// </summary>
    [NotNull]
    public static IEnumerable<T> ToEnumerable<T>([NotNull] this ITreeTraversable<T> source)
    {
        Always.RequiresNotNull(source, nameof(source));
        // Depth-first is the default order. Each node comes before its subtree, and the subtree
        // before the next sibling.
        return ToEnumerable(source, TreeTraversalType.DepthFirst);
    }

    /// <summary>
    /// Converts tree traversable to enumerable.
    /// </summary>
    [NotNull]
    public static IEnumerable<T> ToEnumerable<T>([NotNull] this ITreeTraversable<T> source, TreeTraversalType treeTraversalType)
    {
        Always.RequiresNotNull(source, nameof(source));
        // The tree is turned into a forest traverser so that it can use the shared depth-first and
        // breadth-first enumerators.
        return source.ToForestTraversable().ToEnumerable(treeTraversalType);
    }
}
