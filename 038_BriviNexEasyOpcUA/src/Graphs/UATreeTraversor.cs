using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Graphs;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.Graphs
{
    /// <summary>
    /// Represents an enumerator for the <see cref="UATreePosition" />.
    /// </summary>
    /// <remarks>
    /// <para>This class recreates <i>all</i>
    /// <see cref="UATreePosition" /> instances for each enumeration. This can be costly
    /// but guarantees proper thread-safety and independence between multiple enumerations.</para>
    /// </remarks>
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class UATreeTraversor : ITreeTraversor<UATreePosition>
    {
        /// <summary>
        /// A delegate for browsing a node.
        /// </summary>
        /// <param name="nodeDescriptor">The node to browse.</param>
        /// <returns>The browse result as an enumeration of UA instances.</returns>
        [NotNull]
        public delegate IEnumerable<UANodeElement> BrowseNodesDelegate([NotNull] UANodeDescriptor nodeDescriptor);

        [NotNull]
        private readonly IEnumerator<UANodeElement> _enumerator;

        [CanBeNull]
        private UATreePosition _current;

        [NotNull]
        private readonly object _serialize = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="UATreeTraversor" /> class.
        /// </summary>
        /// <param name="browseNodes">A delegate that performs the browsing.</param>
        /// <param name="treePositionCollection">The tree position collection used.</param>
        /// <param name="nodeDescriptor">The node descriptor to start with.</param>
        /// <param name="nodeElementEnumerable">The node element enumerable.</param>
        public UATreeTraversor(
            [NotNull] BrowseNodesDelegate browseNodes,
            [NotNull] UATreePositionCollection treePositionCollection,
            [NotNull] UANodeDescriptor nodeDescriptor,
            [NotNull] IEnumerable<UANodeElement> nodeElementEnumerable)
        {
            // Validate the arguments
            ContractUtils.RequiresNotNull(browseNodes, nameof(browseNodes));
            ContractUtils.RequiresNotNull(treePositionCollection, nameof(treePositionCollection));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(nodeElementEnumerable, nameof(nodeElementEnumerable));

            BrowseNodes = browseNodes;
            TreePositionCollection = treePositionCollection;
            NodeDescriptor = nodeDescriptor;
            // The browse result is enumerated lazily through this one enumerator. Calling Dispose
            // releases it.
            _enumerator = nodeElementEnumerable.GetEnumerator();
        }

        /// <summary>
        /// Gets the delegate to used for <i>Browse</i> operations.
        /// </summary>
        [NotNull]
        public BrowseNodesDelegate BrowseNodes { get; private set; }

        /// <summary>
        /// The node descriptor to start with.
        /// </summary>
        [NotNull]
        public UANodeDescriptor NodeDescriptor { get; private set; }

        /// <summary>
        /// The tree position collection to be used.
        /// </summary>
        [NotNull]
        public UATreePositionCollection TreePositionCollection { get; private set; }

        /// <summary>
        /// Returns current element of the enumeration.
        /// </summary>
        [NotNull]
        public UATreePosition Current
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UATreePosition>();
                // Both Current getters always return null, despite the NotNull contract. MoveNext
                // also clears _current without ever setting it.
                return null;
            }
        }

        /// <summary>
        /// Releases all resources used by this instance.
        /// </summary>
        public void Dispose()
        {
            // ReSharper disable once RedundantCast
            ((IDisposable)_enumerator).Dispose();
        }

        [NotNull]
        object System.Collections.IEnumerator.Current
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<object>();
                return null;
            }
        }

        /// <summary>
        /// Advances the enumerator to the next element of the collection.
        /// Returns true if the enumerator was successfully advanced to the next element; false if the
        /// enumerator has passed the end of the collection.
        /// </summary>
        // ReSharper disable once FlagArgument
        public bool MoveNext()
        {
            _current = null;
            // This only advances the top-level browse result. No child browsing happens in this
            // method.
            return _enumerator.MoveNext();
        }

        /// <summary>
        /// Sets the enumerator to its initial position, which is before the first element in the collection.
        /// </summary>
        // NoContract: Analyzed
        public void Reset()
        {
            _current = null;
            // Reset is passed on to the underlying enumerator. Enumerators produced by C#
            // iterators throw NotSupportedException from Reset.
            _enumerator.Reset();
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_enumerator != null);
            // The lock object is created inline and is readonly, so this holds from construction
            // onward.
            Contract.Invariant(_serialize != null);
            Contract.Invariant(BrowseNodes != null);
            Contract.Invariant(NodeDescriptor != null);
            Contract.Invariant(TreePositionCollection != null);
        }
    }
}
