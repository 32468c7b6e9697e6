using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Graphs.Implementation;

namespace BriviNex.BaseLib.Graphs.Internal;

/// <summary>
/// Provides extension methods for the <see cref="ITreeTraversable{T}"/> interface.
/// </summary>
[ComVisible(false)]
public static class ITreeTraversableExtension2
{
    /// <summary>
    /// Provides a version (overload) of the <see cref="ITreeTraversable.Cast{TResult}"/> method with
    /// a tree traverser.
    /// </summary>
    /// <typeparam name="TResult">
    /// Type of the node (element) of the forest represented by <see cref="ITreeTraverser{T}"/>.
    /// </typeparam>
    /// <param name="source">
    /// The source, which supplies the initial forest represented by <see cref="ITreeTraverser"/>.
    /// </param>
    [NotNull]
    public static ITreeTraversable<TResult> Cast<TResult>([NotNull] this ITreeTraversable source)
    {
        Always.RequiresNotNull(source, nameof(source));

        return new TreeTraverserCreatorTreeTraversable<TResult>(()
            => new CastingTreeTraverser<TResult>(source.GetTreeTraverser()));
    }

    /// <summary>
    /// Provides a version (overload) of the <see cref="ITreeTraversableExtension.ToForestTraversable{TSource}(BriviNex.BaseLib.Graphs.Internal.ITreeTraversable{TSource})"/> extension method with
    /// a tree traverser.
    /// </summary>
    /// <typeparam name="TSource">
    /// Type of the node (element) of the forest represented by <see cref="ITreeTraverser{T}"/>.
    /// </typeparam>
    /// <param name="source">
    /// The source, which supplies the initial forest represented by <see cref="ITreeTraverser"/>.
    /// </param>
    [NotNull]
    public static IForestTraversable<TSource> ToForestTraversable<TSource>([NotNull] this ITreeTraversable<TSource> source)
    {
        Always.RequiresNotNull(source, nameof(source));

        return new ForestTraverserCreatorForestTraversable<TSource>(()
            =>
        {
            // The root node is read from the tree traverser once and becomes the only top-level
            // node, with the tree's children as its child forest.
            ITreeTraverser<TSource> traverser = source.GetTreeTraverser();
            return new RootNodeForestTraverser<TSource>(traverser.Node, new TreeTraversingForestTraverser<TSource>(traverser));
        });
    }
}
