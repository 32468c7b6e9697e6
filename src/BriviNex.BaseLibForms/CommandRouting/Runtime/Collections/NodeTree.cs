using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.CommandRouting.Runtime.Collections
{
    /// <summary>
    /// A node of a <see cref="ITree{T}"/>, holding a data item and its child nodes.
    /// </summary>
    internal interface INode<T>
    {
        /// <summary>Gets the data held by the node; the root holds none.</summary>
        [CanBeNull]
        T Data { get; }

        /// <summary>Gets the parent node; null for the root.</summary>
        [CanBeNull]
        INode<T> Parent { get; }

        /// <summary>Gets the direct children, as nodes and as data items.</summary>
        [NotNull]
        IEnumerableCollectionPair<T> DirectChildren { get; }

        /// <summary>Gets the distance from the root (0 for the root).</summary>
        int Depth { get; }

        /// <summary>Adds a child node holding the data item, and returns it.</summary>
        [NotNull]
        INode<T> AddChild([CanBeNull] T data);
    }

    /// <summary>
    /// A tree of data items, headed by a root node that holds no data.
    /// </summary>
    internal interface ITree<T>
    {
        /// <summary>Gets the root node.</summary>
        [NotNull]
        INode<T> Root { get; }

        /// <summary>Gets the number of nodes below the root.</summary>
        int Count { get; }

        /// <summary>Removes all nodes below the root.</summary>
        void Clear();

        /// <summary>Adds a child of the root holding the data item, and returns it.</summary>
        [NotNull]
        INode<T> AddChild([CanBeNull] T data);

        /// <summary>Returns the first node (depth first) whose data matches, or null.</summary>
        [CanBeNull]
        INode<T> Find([NotNull] Predicate<T> match);

        /// <summary>Concatenates the texts the action makes for every node below the root, depth first.</summary>
        [NotNull]
        string ToStringRecursive([NotNull] ToStringRecursiveAction<INode<T>> action);
    }

    /// <summary>
    /// The implementation of <see cref="ITree{T}"/> and <see cref="INode{T}"/>: each node is a <see cref="NodeTree{T}"/>.
    /// </summary>
    internal sealed class NodeTree<T> : ITree<T>, INode<T>, IEnumerableCollectionPair<T>
    {
        private NodeTree([CanBeNull] NodeTree<T> parent, [CanBeNull] T data)
        {
            _parent = parent;
            Data = data;
        }

        /// <summary>
        /// Creates an empty tree.
        /// </summary>
        [NotNull]
        public static ITree<T> NewTree() => new NodeTree<T>(null, default(T));

        public T Data { get; }

        public INode<T> Parent => _parent;

        public IEnumerableCollectionPair<T> DirectChildren => this;

        public int Depth => _parent == null ? 0 : _parent.Depth + 1;

        public INode<T> Root => this;

        public int Count => _children.Sum(child => 1 + child.Count);

        public void Clear() => _children.Clear();

        public INode<T> AddChild(T data)
        {
            var child = new NodeTree<T>(this, data);
            _children.Add(child);
            return child;
        }

        public INode<T> Find(Predicate<T> match)
        {
            foreach (NodeTree<T> child in _children)
            {
                if (match(child.Data))
                    return child;
                INode<T> found = child.Find(match);
                if (found != null)
                    return found;
            }
            return null;
        }

        public string ToStringRecursive(ToStringRecursiveAction<INode<T>> action)
        {
            var builder = new StringBuilder();
            foreach (NodeTree<T> child in _children)
            {
                builder.Append(action(child));
                builder.Append(child.ToStringRecursive(action));
            }
            return builder.ToString();
        }

        public override string ToString() => Data?.ToString() ?? "";

        IEnumerableCollection<INode<T>> IEnumerableCollectionPair<T>.Nodes => new EnumerableCollection<INode<T>>(_children.Cast<INode<T>>().ToList());

        IEnumerableCollection<T> IEnumerableCollectionPair<T>.Values => new EnumerableCollection<T>(_children.Select(child => child.Data).ToList());

        [CanBeNull]
        private readonly NodeTree<T> _parent;

        [NotNull, ItemNotNull]
        private readonly List<NodeTree<T>> _children = new List<NodeTree<T>>();

        /// <summary>
        /// A read-only snapshot of items.
        /// </summary>
        private sealed class EnumerableCollection<TItem> : IEnumerableCollection<TItem>
        {
            public EnumerableCollection([NotNull] List<TItem> items)
            {
                _items = items;
            }

            public bool Contains(TItem item) => _items.Contains(item);

            public IEnumerator<TItem> GetEnumerator() => _items.GetEnumerator();

            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

            public void CopyTo(Array array, int index) => ((ICollection)_items).CopyTo(array, index);

            public int Count => _items.Count;

            public object SyncRoot => ((ICollection)_items).SyncRoot;

            public bool IsSynchronized => false;

            [NotNull]
            private readonly List<TItem> _items;
        }
    }
}
