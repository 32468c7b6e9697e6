using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Graphs;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.Graphs
{
    /// <summary>
    /// Represents an element that can be enumerated into the same structure as <see cref="UATreePosition"/>.
    /// </summary>
    // This one is basically a tuple holding two values that should not change during enumeration.
    // ReSharper disable once PossibleInterfaceMemberAmbiguity
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class UATreeTraversable : ITreeTraversable<UATreePosition>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UATreeTraversable" /> class.
        /// </summary>
        /// <param name="browseNodes">A delegate that performs the browsing.</param>
        /// <param name="nodeDescriptor">The node descriptor to start with.</param>
        public UATreeTraversable([NotNull] UATreeTraversor.BrowseNodesDelegate browseNodes,
            [NotNull] UANodeDescriptor nodeDescriptor)
        {
            // Validate the arguments
            ContractUtils.RequiresNotNull(browseNodes, nameof(browseNodes));
            // Both values are fixed once constructed, so every traversor this creates starts from
            // the same node with the same browse delegate.
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            BrowseNodes = browseNodes;
            NodeDescriptor = nodeDescriptor;
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000")]
        public ITreeTraversor<UATreePosition> GetTreeTraversor()
        {
            ContractUtils.EnsuresNotNullResult<ITreeTraversor<UATreePosition>>();
            // Each traversor gets a fresh, empty position collection, so separate enumerations
            // share no positions. The root node is browsed here, when the traversor is created,
            // not on the first MoveNext.
            return new UATreeTraversor(BrowseNodes, new UATreePositionCollection(), NodeDescriptor,
                BrowseNodes(NodeDescriptor));
        }

        /// <summary>
        /// A delegate that performs the browsing.
        /// </summary>
        [NotNull]
        public UATreeTraversor.BrowseNodesDelegate BrowseNodes { get; private set; }

        /// <summary>
        /// The node descriptor to start with.
        /// </summary>
        [NotNull]
        public UANodeDescriptor NodeDescriptor { get; private set; }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(BrowseNodes != null);
            // The constructor checks and the private setters keep these non-null for the life of
            // the object.
            Contract.Invariant(NodeDescriptor != null);
        }
    }
}
