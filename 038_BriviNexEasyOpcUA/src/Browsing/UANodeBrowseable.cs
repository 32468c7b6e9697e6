using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.Browsing
{
    /// <summary>
    /// An OPC-UA node browse node browseable.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public partial class UANodeBrowseable : IBrowseable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UANodeBrowseable" /> class.
        /// </summary>
        /// <param name="getClientFunction">
        /// A client function. See the <see cref="GetClientFunction" /> property.
        /// </param>
        /// <param name="branchPredicate">
        /// A branch predicate. See the <see cref="BranchPredicate" /> property.
        /// </param>
        /// <param name="leafPredicate">
        /// A leaf predicate. See the <see cref="LeafPredicate" /> property.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UANodeBrowseable([NotNull] Func<IEasyUAClient> getClientFunction,
            [NotNull] Predicate<UANodeElement> branchPredicate,
            [NotNull] Predicate<UANodeElement> leafPredicate)
        {
            // All three arguments are checked before any property is assigned, so a failed check
            // leaves nothing half-initialized.
            ContractUtils.RequiresNotNull(getClientFunction, "getClientFunction");
            ContractUtils.RequiresNotNull(branchPredicate, "branchPredicate");
            ContractUtils.RequiresNotNull(leafPredicate, "leafPredicate");

            GetClientFunction = getClientFunction;
            BranchPredicate = branchPredicate;
            LeafPredicate = leafPredicate;
        }

        /// <summary>
        /// The node filter does not change the parameters here; the base parameters are returned as
        /// they are.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "nodeFilter")]
        static UABrowseParameters GetBrowseParameters([CanBeNull] object nodeFilter,
            [NotNull] UABrowseParameters baseParameters)
        {
            ContractUtils.RequiresNotNull(baseParameters, "baseParameters");
            ContractUtils.EnsuresNotNullResult<UABrowseParameters>();

            return baseParameters;
        }

        /// <summary>
        /// The endpoint node descriptor.
        /// </summary>
        /// <value>
        /// The endpoint node descriptor.
        /// </value>
        /// <remarks>
        /// If the end-point descriptor cannot be determined, ArgumentException is thrown.
        /// </remarks>
        [CanBeNull]
        static UAEndpointDescriptor GetEndpointDescriptor([NotNull] object parentNode)
        {
            ContractUtils.RequiresNotNull(parentNode, "parentNode");

            throw new ArgumentException(ExceptionMessageTexts.TypeOfNotSupported("parentNode", parentNode), "parentNode");
        }

        /// <summary>
        /// Reports no children for any non-null parent. The instance HasChildren below relies on
        /// this for its branch answer.
        /// </summary>
        static bool HasChildren([NotNull] object parentNode)
        {
            ContractUtils.RequiresNotNull(parentNode, "parentNode");

            return false;
        }

        /// <summary>
        /// The predicate used to determine whether a node is a branch node.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public Predicate<UANodeElement> BranchPredicate { get; private set; }

        /// <summary>
        /// The endpoint node descriptor.
        /// </summary>
        /// <value>
        /// The endpoint node descriptor.
        /// </value>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public UANodeDescriptor EndpointNodeDescriptor { get; set; }

        /// <summary>
        /// Obtains a client that can be used.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public Func<IEasyUAClient> GetClientFunction { get; private set; }

        /// <summary>
        /// The predicate used to determine whether a node is a leaf node.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public Predicate<UANodeElement> LeafPredicate { get; private set; }

        /// <summary>Browses for all the branches of the parent node, given a filter.</summary>
        /// <param name="parentNode">The parent node for which the operation is to be performed.</param>
        /// <param name="nodeFilter">An object that filters the node.</param>
        /// <param name="branches">An enumerable of all the branches.</param>
        /// <param name="exceptions">List of exceptions.</param>
        public void BrowseBranches(object parentNode, object nodeFilter, out IEnumerable<object> branches, out IEnumerable<Exception> exceptions)
        {
            // In this call, we basically want to show all the children nodes, because usually the user filters on
            // e.g. Data Variables or Objects, subsequently - and that last call then marks nodes that do not match
            // the filter as "BrowseRelatedErrors"

            // At the same, we do not present the treeview with Variables that this method is used for browsing.

            // These Types must agree with the BranchPredicate. That's why the predicate is applied after the call.
            UABrowseParameters parameters = UABrowseParameters.Objects;
            parameters.CombineWith(UABrowseParameters.DataVariables);

            // BranchPredicate is applied to the browse results, so only nodes returned by this
            // browse can ever become branches.
            BrowseNodes(parentNode, GetBrowseParameters(nodeFilter, parameters), BranchPredicate, out branches, out exceptions);
        }

        /// <summary>Browses for all the leaves of the parent node, given a filter.</summary>
        /// <param name="parentNode">The parent node for which the operation is to be performed.</param>
        /// <param name="nodeFilter">An object that filters the node.</param>
        /// <param name="leaves">An enumerable of all the leaves.</param>
        /// <param name="exceptions">List of exceptions.</param>
        public void BrowseLeaves(object parentNode, object nodeFilter, out IEnumerable<object> leaves, out IEnumerable<Exception> exceptions)
        {
            // Leaves come from a separate browse for variables, which LeafPredicate then filters.
            // A node that both predicates accept can therefore be listed both as a branch and as a
            // leaf.
            BrowseNodes(parentNode, GetBrowseParameters(nodeFilter, UABrowseParameters.Variables), LeafPredicate, out leaves, out exceptions);
        }

        /// <summary>
        /// Performs the actual creation of a node.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="type">The type.</param>
        /// <param name="name">The name.</param>
        /// <param name="node">The resulting node.</param>
        /// <param name="exception">The resulting exception (if node creation failed).</param>
        public void CreateNode(object parentNode, Type type, string name, out object node, out Exception exception)
        {
            // So far, the UA treeview always creates endpoint browse nodes!
            throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                "Node of type '{0}' cannot be created by this OPC-UA node browseable.", type), "type");
        }

        /// <summary>
        /// Enumerates the types of branch nodes that can be created for the specified parent node.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        public IEnumerable<Type> GetAddableBranchTypes(object parentNode)
        {
            // Our UI never offers to add branches.
            return Enumerable.Empty<Type>();
        }

        /// <summary>
        /// Enumerates the types of leaf nodes that can be created for the specified parent node.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        public IEnumerable<Type> GetAddableLeafTypes(object parentNode)
        {
            // Our UI never offers to add leaves.
            return Enumerable.Empty<Type>();
        }

        /// <summary>
        /// Determines whether the specified parent node has any children.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="parentHasBranches">If set to <c>true</c>, parent has branches.</param>
        /// <param name="parentHasLeaves">If set to <c>true</c>, parent has leaves.</param>
        /// <param name="exceptions">An enumerable of exceptions.</param>
        public void HasChildren(object parentNode, out bool parentHasBranches, out bool parentHasLeaves, out IEnumerable<Exception> exceptions)
        {
            // No browse happens here. Branches come from the static helper, and leaves are always
            // reported as present.
            parentHasBranches = HasChildren(parentNode);
            parentHasLeaves = true;

            exceptions = Enumerable.Empty<Exception>();
        }

        /// <summary>
        /// Invalidates the node's cache.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        public void InvalidateCache(object parentNode)
        {
            // We have no caching.
        }

        /// <summary>
        /// Determines whether the specified node is branch node.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="node">The node.</param>
        public bool IsBranch(object parentNode, object node)
        {
            // Nodes that are not UA node browse nodes, and nodes built from a descriptor without
            // an element, have nothing to test the predicate on. They count as branches.
            UANodeBrowseNode uaNodeBrowseNode = node as UANodeBrowseNode;
            if (uaNodeBrowseNode != null)
            {
                UANodeElement nodeElement = uaNodeBrowseNode.NodeElement;
                if (nodeElement != null)
                    return BranchPredicate(nodeElement);
            }
            return true;
        }

        /// <summary>
        /// Determines whether the specified node is a leaf node.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="node">The node.</param>
        public bool IsLeaf(object parentNode, object node)
        {
            // As in IsBranch, a node without an element counts as a leaf, so such a node is
            // treated as both a branch and a leaf.
            UANodeBrowseNode uaNodeBrowseNode = node as UANodeBrowseNode;
            if (uaNodeBrowseNode != null)
            {
                UANodeElement nodeElement = uaNodeBrowseNode.NodeElement;
                if (nodeElement != null)
                    return LeafPredicate(nodeElement);
            }
            return true;
        }

        /// <summary>
        /// Determines whether the specified node is selectable.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="node">The node.</param>
        public bool IsSelectable(object parentNode, object node)
        {
            // Every node is selectable, including one with no node element.
            return true;
        }

        /// <summary>
        /// Determines whether two nodes are a match.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="nodeA">The node A.</param>
        /// <param name="nodeB">The node B.</param>
        public bool MatchNode(object parentNode, object nodeA, object nodeB)
        {
            // Only the node descriptors are compared. Unlike Equals, the endpoint descriptor and
            // the node element are ignored here. If either argument is not a UA node browse node,
            // the result is false.
            UANodeBrowseNode node1 = nodeA as UANodeBrowseNode;
            UANodeBrowseNode node2 = nodeB as UANodeBrowseNode;
            if ((node1 != null) && (node2 != null))
            {
                bool equal = node1.NodeDescriptor.Match(node2.NodeDescriptor);
                return equal;
            }
            return false;
        }

        /// <param name="parentNode"></param>
        [CanBeNull]
        UANodeDescriptor GetParentNodeDescriptor([NotNull] object parentNode)
        {
            ContractUtils.RequiresNotNull(parentNode, "parentNode");

            throw new ArgumentException(ExceptionMessageTexts.TypeOfNotSupported("parentNode", parentNode), "parentNode");
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        // ReSharper disable once UnusedMember.Local
        private void ObjectInvariant()
        {
            // The predicates and the client function are assigned only in the constructor, which
            // checks each one for null.
            Contract.Invariant(BranchPredicate != null);
            Contract.Invariant(GetClientFunction != null);
            Contract.Invariant(EndpointNodeDescriptor != null);
            Contract.Invariant(LeafPredicate != null);
        }
    }
}
