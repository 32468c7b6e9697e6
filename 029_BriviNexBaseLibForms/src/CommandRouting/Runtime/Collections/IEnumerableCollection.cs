using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.CommandRouting.Runtime.Collections
{
    /// <summary>
    /// Defines a delegate that tests equality of two objects.
    /// </summary>
    /// <param name="x">First object.</param>
    /// <param name="y">Second object.</param>
    /// <returns>Result of the test.</returns>
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "y")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "x")]
    public delegate bool Equality<in T>([CanBeNull] T x, [CanBeNull] T y);

    /// <summary>
    /// Defines an interface of objects that provide capability of deep-copying.
    /// </summary>
    [ContractClass(typeof(IDeepCopyContract))]
    internal interface IDeepCopy
    {
        /// <summary>
        /// Creates a deep copy of the object.
        /// </summary>
        /// <returns>Deep copy object.</returns>
        [NotNull]
        object CreateDeepCopy();
    }

    /// <summary>
    /// Defines an interface for enumerable collections.
    /// </summary>
    /// <typeparam name="T">
    /// Type of the node values.
    /// </typeparam>
    internal interface IEnumerableCollection<T> : IEnumerable<T>, ICollection
    {
        /// <summary>
        /// Tests whether an item is present in the collection.
        /// </summary>
        /// <returns>
        /// True if the item is present in the collection, false otherwise.
        /// </returns>
        bool Contains([CanBeNull] T item);
    }

    /// <summary>
    /// Defines an interface of objects that behave as enumerable collection pairs.
    /// </summary>
    /// <typeparam name="T">
    /// Type of the collection items.
    /// </typeparam>
    [ContractClass(typeof(IEnumerableCollectionPairContract<>))]
    internal interface IEnumerableCollectionPair<T>
    {
        /// <summary>
        /// Gets the collection consisting of nodes.
        /// </summary>
        [NotNull]
        IEnumerableCollection<INode<T>> Nodes { get; }

        /// <summary>
        /// Gets the collection consisting of values.
        /// </summary>
        [NotNull]
        IEnumerableCollection<T> Values { get; }
    }
}
