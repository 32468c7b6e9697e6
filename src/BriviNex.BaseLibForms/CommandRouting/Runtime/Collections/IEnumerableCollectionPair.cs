using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.CommandRouting.Runtime.Collections
{
    /// <summary>
    /// Nodes and their values, exposed side by side.
    /// </summary>
    internal interface IEnumerableCollectionPair<T>
    {
        /// <summary>
        /// <see cref="INode{T}"/> objects in the tree-like hierarchy.
        /// </summary>
        [ItemNotNull, NotNull]
        IEnumerableCollection<INode<T>> Nodes { get; }

        /// <summary>
        /// Values of the nodes in the tree-like hierarchy.
        /// </summary>
        [ItemCanBeNull, NotNull]
        IEnumerableCollection<T> Values { get; }
    }
}
