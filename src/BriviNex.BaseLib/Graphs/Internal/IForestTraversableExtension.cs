using System.Collections;

using BriviNex.BaseLib.Collections.Generic.Implementation;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Graphs.Implementation;

namespace BriviNex.BaseLib.Graphs.Internal;

/// <summary>
/// Provides extension methods for the <see cref="IForestTraversable{T}"/> interface.
/// </summary>
[ComVisible(false)]
public static class IForestTraversableExtension
{
    /// <summary>
    /// Creates an object that traverses a forest based on the source traverser, adding a tuple with indexes
    /// to each node.
    /// </summary>
    /// <param name="source">
    /// The source, which supplies the initial forest.
    /// </param>
    [NotNull]
    public static IForestTraversable<KeyValuePair<int[], T>> AddIndexes<T>([NotNull] this IForestTraversable<T> source)
    {
        Always.RequiresNotNull(source, nameof(source));

        // Each call to GetForestTraverser builds a fresh traverser chain, so the traversable can
        // be enumerated more than once.
        return new ForestTraverserCreatorForestTraversable<KeyValuePair<int[], T>>(()
            => new IndexesAddingForestTraverser<T>(source.GetForestTraverser(), Array.Empty<int>()));
    }

    /// <summary>
    /// Creates an object that traverses a forest based on the source traverser, adding Boolean indicators
    /// whether each node is the last in its respective child node.
    /// </summary>
    /// <param name="source">
    /// The source, which supplies the initial forest.
    /// </param>
    [NotNull]
    public static IForestTraversable<(T, bool[])> AddIsLastIndicators<T>([NotNull] this IForestTraversable<T> source)
    {
        Always.RequiresNotNull(source, nameof(source));

        // Starts with an empty indicator array; each level appends one flag, so a node at depth 2
        // carries three flags.
        return Transform(source, tuples => AddIsLastIndicators(tuples, Array.Empty<bool>()));
    }

    /// <summary>
    /// Creates an object that traverses a forest based on the source traverser, casting all nodes
    /// to the new type.
    /// </summary>
    /// <typeparam name="TResult">
    /// Type of the node (element) of the new forest.
    /// </typeparam>
    /// <param name="source">
    /// The source, which supplies the initial forest.
    /// </param>
    [NotNull]
    public static IForestTraversable<TResult> Cast<TResult>([NotNull] this IForestTraversable source)
    {
        Always.RequiresNotNull(source, nameof(source));

        return new ForestTraverserCreatorForestTraversable<TResult>(()
            => new CastingForestTraverser<TResult>(source.GetForestTraverser()));
    }

    /// <summary>
    /// Returns a displayable text for the specified forest traversable.
    /// </summary>
    /// <param name="forestTraversable">The forest traversable, for which the display text is desired..</param>
    [NotNull]
    public static string DisplayText([NotNull] this IForestTraversable forestTraversable)
    {
        Always.RequiresNotNull(forestTraversable, nameof(forestTraversable));

        string text = forestTraversable.ToString()!;
        // Returns an empty string when ToString is not overridden and only yields the type name.
        return string.IsNullOrEmpty(text) || text == forestTraversable.GetType().ToString() ? "" : text;
    }

    /// <summary>
    /// Creates an object that traverses a forest based on the source traverser, removing nodes with repeated
    /// in-path values.
    /// </summary>
    /// <param name="source">
    /// The source, which supplies the initial forest.
    /// </param>
    [NotNull]
    public static IForestTraversable<T> PreventRecursion<T>([NotNull] this IForestTraversable<T> source)
    {
        Always.RequiresNotNull(source, nameof(source));

        return PreventRecursion(source, EqualityComparer<T>.Default);
    }

    /// <summary>
    /// Creates an object that traverses a forest based on the source traverser, removing nodes with repeated
    /// in-path values.
    /// </summary>
    /// <param name="source">
    /// The source, which supplies the initial forest.
    /// </param>
    /// <param name="equalityComparer">
    /// The equality comparer.
    /// </param>
    [NotNull]
    public static IForestTraversable<T> PreventRecursion<T>([NotNull] this IForestTraversable<T> source,
        [NotNull] IEqualityComparer<T> equalityComparer)
    {
        Always.RequiresNotNull(source, nameof(source));
        Always.RequiresNotNull(equalityComparer, nameof(equalityComparer));

        // A new set is made per traverser so separate enumerations do not share the visited
        // values.
        return new ForestTraverserCreatorForestTraversable<T>(()
            => new RecursionPreventingForestTraverser<T>(source.GetForestTraverser(), new HashSet<T>(equalityComparer)));
    }

    /// <summary>
    /// Creates an object that traverses a forest based on the source traverser, but only for nodes that
    /// satisfy a predicate function.
    /// </summary>
    /// <param name="source">
    /// The source, which supplies the initial forest.
    /// </param>
    /// <param name="predicate">
    /// The predicate function.
    /// </param>
    [NotNull]
    public static IForestTraversable<T> Restrict<T>([NotNull] this IForestTraversable<T> source,
        [NotNull] Func<T, bool> predicate)
    {
        Always.RequiresNotNull(source, nameof(source));
        Always.RequiresNotNull(predicate, nameof(predicate));

        return new ForestTraverserCreatorForestTraversable<T>(()
            => new RestrictingForestTraverser<T>(source.GetForestTraverser(), predicate));
    }

    /// <summary>
    /// Creates an object that traverses a forest based on the source traverser, using the selector
    /// function to convert nodes from the old forest to new forest.
    /// </summary>
    /// <typeparam name="TSource">
    /// Type of the node (element) of the original forest.
    /// </typeparam>
    /// <typeparam name="TResult">
    /// Type of the node (element) of the new forest.
    /// </typeparam>
    /// <param name="source">
    /// The source, which supplies the initial forest.
    /// </param>
    /// <param name="selector">
    /// The selector function.
    /// </param>
    [NotNull]
    public static IForestTraversable<TResult> Select<TSource, TResult>([NotNull] this IForestTraversable<TSource> source,
        [NotNull] Func<TSource, TResult> selector)
    {
        Always.RequiresNotNull(source, nameof(source));
        Always.RequiresNotNull(selector, nameof(selector));

        return new ForestTraverserCreatorForestTraversable<TResult>(()
            => new SelectingForestTraverser<TSource, TResult>(source.GetForestTraverser(), selector));
    }

    /// <summary>
    /// Creates an object that traverses a forest based on the source traverser, but remove nodes below
    /// certain level.
    /// </summary>
    /// <param name="source">
    /// The source, which supplies the initial forest.
    /// </param>
    /// <param name="levelsToTake">
    /// The number of levels to take.
    /// </param>
    [NotNull]
    public static IForestTraversable<T> TakeLevels<T>([NotNull] this IForestTraversable<T> source, int levelsToTake)
    {
        Always.RequiresNotNull(source, nameof(source));
        Always.Requires<ArgumentOutOfRangeException>(levelsToTake >= 0, nameof(levelsToTake));

        // int.MaxValue is taken as no limit and returns the source unwrapped.
        if (levelsToTake == int.MaxValue)
        {
            return source;
        }

        return new ForestTraverserCreatorForestTraversable<T>(()
            => new DepthLimitingForestTraverser<T>(source.GetForestTraverser(), levelsToTake));
    }

    /// <summary>
    /// Creates an enumerable object whose each node corresponds to the nodes of the source forest,
    /// enumerated in the depth-first order, in the order specified via the <see cref="IForestTraverser.MoveNext"/> method.
    /// </summary>
    [NotNull]
    public static IEnumerable<T> ToEnumerable<T>([NotNull] this IForestTraversable<T> source)
    {
        Always.RequiresNotNull(source, nameof(source));

        return ToEnumerable(source, TreeTraversalType.DepthFirst);
    }

    /// <summary>
    /// Creates an enumerable object whose each node corresponds to the nodes of the source forest,
    /// enumerated in the specified tree traversal order.
    /// </summary>
    /// <param name="source">
    /// The source, which supplies the initial forest.
    /// </param>
    /// <param name="treeTraversalType">
    /// The specified tree traversal order.
    /// </param>
    [NotNull]
    public static IEnumerable<T> ToEnumerable<T>([NotNull] this IForestTraversable<T> source, TreeTraversalType treeTraversalType)
    {
        Always.RequiresNotNull(source, nameof(source));

        switch (treeTraversalType)
        {
            case TreeTraversalType.DepthFirst:
                return new EnumeratorCreatorEnumerable<T>(()
                    => new ForestTraversalEnumeratorDepthFirst<T>(source.GetForestTraverser()));
            case TreeTraversalType.BreadthFirst:
                return new EnumeratorCreatorEnumerable<T>(()
                    => new ForestTraversalEnumeratorBreadthFirst<T>(source.GetForestTraverser()));
            default:
                // Only the two known traversal types are accepted; any other enum value throws.
                throw new ArgumentException("Tree traversal type is invalid.", nameof(treeTraversalType))
                    .SetErrorId("BriviNex.{D554E75E}");
        }
    }

    /// <summary>
    /// Creates an <see cref="ITreeTraversable{T}"/> traversable object representing the forest with
    /// a single root node.
    /// </summary>
    /// <typeparam name="T">
    /// Type of the node (element) of the forest.
    /// </typeparam>
    /// <param name="source">
    /// The source, which supplies the initial forest.
    /// </param>
    /// <param name="rootNode">
    /// The node (element) to use as a root node.
    /// </param>
    [NotNull]
    public static ITreeTraversable<T> ToTreeTraversable<T>([NotNull] this IForestTraversable<T> source, [CanBeNull] T rootNode)
    {
        Always.RequiresNotNull(source, nameof(source));

        return new TreeTraverserCreatorTreeTraversable<T>(()
            => new ForestTraversingTreeTraverser<T>(source.GetForestTraverser(), rootNode));
    }

    /// <summary>
    /// Creates an object that traverses a forest based on the source traverser, using the transformer
    /// function to convert the original enumeration to new enumeration.
    /// </summary>
    /// <typeparam name="TSource">
    /// Type of the node (element) of the original forest.
    /// </typeparam>
    /// <typeparam name="TResult">
    /// Type of the node (element) of the new forest.
    /// </typeparam>
    /// <param name="source">
    /// The source, which supplies the initial forest.
    /// </param>
    /// <param name="transformer">
    /// The transformer function.
    /// </param>
    [NotNull]
    public static IForestTraversable<TResult> Transform<TSource, TResult>([NotNull] this IForestTraversable<TSource> source,
        [NotNull] Func<IEnumerable<(TSource, IForestTraverser<TSource>?)>, IEnumerable<(TResult, IForestTraverser<TResult>?)>> transformer)
    {
        Always.RequiresNotNull(source, nameof(source));
        Always.RequiresNotNull(transformer, nameof(transformer));

        return new ForestTraverserCreatorForestTraversable<TResult>(()
            => new TransformingForestTraverser<TSource, TResult>(source.GetForestTraverser(), transformer));
    }

    /// <summary>
    /// Creates an object that traverses a forest based on the source traverser, but only for nodes that
    /// satisfy a predicate function.
    /// </summary>
    /// <param name="source">
    /// The source, which supplies the initial forest.
    /// </param>
    /// <param name="predicate">
    /// The predicate function.
    /// </param>
    [NotNull]
    public static IForestTraversable<T> Where<T>([NotNull] this IForestTraversable<T> source,
        [NotNull] Func<T, bool> predicate)
    {
        Always.RequiresNotNull(source, nameof(source));
        Always.RequiresNotNull(predicate, nameof(predicate));

        return new ForestTraverserCreatorForestTraversable<T>(()
            => new FilteringForestTraverser<T>(source.GetForestTraverser(), predicate));
    }

    /// <summary>
    /// Recursively appends each node's is-last flag to its parent's flags, wrapping each child
    /// traverser so its children get the extended array; a null child traverser stays null.
    /// </summary>
    internal static IEnumerable<((T, bool[]), IForestTraverser<(T, bool[])>?)> AddIsLastIndicators<T>(IEnumerable<(T, IForestTraverser<T>?)> tuples, bool[] parentIsLastIndicators)
    {
        return tuples.AddIsLastIndicator() // returns IEnumerable<((T, IForestTraverser<T>?), bool)>
            .Select(tuple
                => ((tuple.Item1.Item1, parentIsLastIndicators.AppendOne(tuple.Item2).ToArray()), // returns ((T, bool[]), IForestTraverser<(T, bool[]>?)
                    tuple.Item1.Item2 == null
                        ? (IForestTraverser<(T, bool[])>?)null
                        : new TransformingForestTraverser<T, (T, bool[])>(tuple.Item1.Item2,
                            enumerable => AddIsLastIndicators(enumerable, parentIsLastIndicators.AppendOne(tuple.Item2).ToArray()))));
    }
}
