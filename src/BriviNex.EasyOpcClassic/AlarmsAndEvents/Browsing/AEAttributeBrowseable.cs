using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.OperationModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Browsing
{
    /// <summary>
    /// Browseable object for exploring the OPC-A&E server attributes.
    /// </summary>
    [ComVisible(false)]
    public class AEAttributeBrowseable : IBrowseable
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="client">OPC-A&E client object to use for exploring the OPC server.</param>
        public AEAttributeBrowseable([NotNull] IEasyAEClient client)
        {
            // The client is used by every browse call. Rejecting null here is what lets the member
            // methods only assert it, and that assertion is checked in debug builds only.
            Always.RequiresNotNull(client, nameof(client));

            // Client is get-only, so this browseable keeps the same client for its whole lifetime.
            Client = client;
        }

        /// <summary>
        /// OPC-A&E client object to use for browsing the OPC server.
        /// </summary>
        [NotNull]
        public IEasyAEClient Client { get; }

        #region IBrowseable Members

        /// <summary>
        /// Generates child branches below the specified node.
        /// </summary>
        /// <param name="parentNode">Node to return children of.</param>
        /// <param name="nodeFilter">Filter to use when seeking nodes.</param>
        /// <param name="branches">
        /// Enumerable collection of all child branches below specified node. Note that the returned branches do not
        /// have to be exhaustive if their complete enumeration takes too long. This is to accomodate browsing large
        /// address spaces.
        /// HasChildren method must return true for these branches for the enumeration to continue below these branches.
        /// </param>
        /// <param name="exceptions">Enumerable collection of exceptions that occurred during the generation.</param>
        public void BrowseBranches(
            object parentNode,
            object nodeFilter,
            out IEnumerable<object> branches,
            out IEnumerable<Exception> exceptions
        )
        {
            // Check arguments
            Debug.Assert(Client != null, "Client != null");
            // Only the parent is checked. The node filter is never used and may be null.
            Always.RequiresNotNull(parentNode, nameof(parentNode));

            // Initialize results to empty sets
            branches = Enumerable.Empty<object>();
            // Attributes are exposed only as leaves, so this browseable never returns branches for
            // any parent.
            exceptions = Enumerable.Empty<Exception>();
        }

        /// <summary>
        /// Generates child leaves below the specified node.
        /// </summary>
        /// <param name="parentNode">Node to return children of.</param>
        /// <param name="nodeFilter">Filter to use when seeking nodes.</param>
        /// <param name="leaves">
        /// Enumerable collection of all child leaves below specified node. Note that the returned leaves do not have
        /// to be exhaustive if their complete enumeration takes too long. This is to accomodate browsing large
        /// address spaces.
        /// </param>
        /// <param name="exceptions">Enumerable collection of exceptions that occurred during the generation.</param>
        public void BrowseLeaves(object parentNode, object nodeFilter, out IEnumerable<object> leaves, out IEnumerable<Exception> exceptions)
        {
            // Check arguments
            Debug.Assert(Client != null, "Client != null");
            Always.RequiresNotNull(parentNode, nameof(parentNode));

            // Initialize results to empty sets
            leaves = Enumerable.Empty<object>();
            // Both outputs are set before any early return. C# requires every out parameter to be
            // assigned, and callers get empty sets rather than null for parents that carry no
            // category.
            exceptions = Enumerable.Empty<Exception>();

            // Get server identifier
            ServerDescriptor serverDescriptor = GetServerDescriptor(parentNode);
            // Only category nodes carry a server descriptor here. Any other parent yields no
            // leaves and no error.
            if (serverDescriptor == null)
                return;

            // Get category id
            long categoryId;
            // This step can only be reached with a category node, so it succeeds whenever the
            // previous one did. It is still checked so that the -1 placeholder id never reaches
            // the server query.
            if (!ObtainCategoryId(parentNode, out categoryId))
                return;

            // Browse attributes
            AEAttributeElementCollection serverAttributes;
            // Only OpcException is turned into a browse error. Any other exception escapes to the
            // caller.
            try
            {
                // Each call makes a fresh server query, because nothing is cached. The result is
                // materialized with ToList below, so the attribute nodes are built once instead of
                // on every enumeration by the caller. Each node keeps the descriptor and category
                // id it was found under.
                serverAttributes = Client.QueryCategoryAttributes(serverDescriptor, categoryId);
            }
            catch (OpcException exception)
            {
                // Only the inner exception is kept as the cause, so the OpcException wrapper
                // itself is not part of the reported error. On this path the leaves stay empty.
                exceptions =  new List<Exception> {
                    new BrowseException(Resource1.ProblemQueryingOpcAEAttributes, exception.InnerException)
                };
                return;
            }

            // Create nodes
            leaves =
                (
                    from attributeElement in serverAttributes
                    select new AEAttributeBrowseNode(serverDescriptor, categoryId, attributeElement)
                ).ToList();
        }

        /// <summary>
        /// Creates a new node with the specified type and name, belonging under given parent node.
        /// </summary>
        /// <param name="parentNode">Parent node for the new node to created.</param>
        /// <param name="type">Type of the new node to create.</param>
        /// <param name="name">Name of the new node to create.</param>
        /// <param name="node">The created node (output).</param>
        /// <param name="exception">
        /// Exception that occurred during this operation (output). Note that success or failure of this method is
        /// indicated by the node value, not by the exception. Therefore, on success, this should be set to null.
        /// </param>
        public void CreateNode(object parentNode, Type type, string name, out object node, out Exception exception)
        {
            // Check arguments
            Always.RequiresNotNull(parentNode, nameof(parentNode));
            // All three arguments are checked before the throw, so a null argument is reported as
            // such rather than as the unsupported-type error. The method always ends with an
            // ArgumentException naming the requested type, so the outputs are never reached.
            Always.RequiresNotNull(type, nameof(type));
            Always.RequiresNotNull(name, nameof(name));

            // Always fails
            throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                "Node of type \"{0}\" cannot be created by this OPC-A&E attribute browseable.", type), nameof(type));
        }

        /// <summary>
        /// Returns a collection of types that branches can be added under the specified node.
        /// </summary>
        /// <param name="parentNode">Node for which the query is made.</param>
        /// <param name="onlyUserAddable">Whether to only include user-addable branch types.</param>
        /// <returns>Collection of types that branches can be added under the specified node.</returns>
        public IEnumerable<Type> GetAddableBranchTypes(object parentNode, bool onlyUserAddable)
        {
            // Check arguments
            Debug.Assert(Client != null, "Client != null");
            // onlyUserAddable makes no difference, because nothing can be added under any node.
            Always.RequiresNotNull(parentNode, nameof(parentNode));

            // None
            return Enumerable.Empty<Type>();
        }

        /// <summary>
        /// Returns a collection of types that leaves can be added under the specified node.
        /// </summary>
        /// <param name="parentNode">Node for which the query is made.</param>
        /// <param name="onlyUserAddable">Whether to only include user-addable leaf types.</param>
        /// <returns>Collection of types that leaves can be added under the specified node.</returns>
        public IEnumerable<Type> GetAddableLeafTypes(object parentNode, bool onlyUserAddable)
        {
            // Check arguments
            Debug.Assert(Client != null, "Client != null");
            // The list is empty whether or not only user-addable types are asked for. This matches
            // CreateNode, which always throws.
            Always.RequiresNotNull(parentNode, nameof(parentNode));

            // None
            return Enumerable.Empty<Type>();
        }

        /// <summary>
        /// Tells whether the specified node has branches and leaves, and returns exceptions that occurred during the determination.
        /// </summary>
        /// <param name="parentNode">Node to inspect.</param>
        /// <param name="parentHasBranches">Value indicating whether the specified node has branches (output).</param>
        /// <param name="parentHasLeaves">Value indicating whether the specified node has leaves (output).</param>
        /// <param name="exceptions">Enumerable collection of exceptions that occurred during the determination (output).</param>
        public void HasChildren(
            object parentNode,
            out bool parentHasBranches,
            out bool parentHasLeaves,
            out IEnumerable<Exception> exceptions
        )
        {
            // Check arguments
            Debug.Assert(Client != null, "Client != null");
            // The answer is decided from the parent's type alone, without a server query, so no
            // exceptions are ever produced here.
            Always.RequiresNotNull(parentNode, nameof(parentNode));

            // Operation-specific part
            bool isCategory = parentNode is IAECategoryBrowseNode;
            parentHasBranches = false;
            // Leaves are reported for every category parent, including ones for which BrowseLeaves
            // returns nothing. The actual set is only known after the server query.
            parentHasLeaves = isCategory;
            exceptions = Enumerable.Empty<Exception>();
        }

        /// <summary>
        /// Invalidates the browseable's cache, forcing subsequent browse methods to refetch data.
        /// </summary>
        /// <param name="parentNode">Node that the invalidation concerns.</param>
        public void InvalidateCache(object parentNode)
        {
            // Check arguments
            Debug.Assert(Client != null, "Client != null");
            // No state is held between calls, and every BrowseLeaves call queries the server
            // again, so there is nothing to drop.
            Always.RequiresNotNull(parentNode, nameof(parentNode));

            // Not needed otherwise
        }

        /// <summary>
        /// Tells whether specified node is a branch.
        /// </summary>
        /// <param name="parentNode">Node that the operation concerns.</param>
        /// <param name="node">Node to inspect.</param>
        /// <returns>Value indicating whether the specified node is a branch.</returns>
        public bool IsBranch(object parentNode, object node)
        {
            // Check arguments
            Debug.Assert(Client != null, "Client != null");
            // Only the node is checked. parentNode is ignored and may be null, and no node is ever
            // a branch here.
            Always.RequiresNotNull(node, nameof(node));

            // There are no branches here
            return false;
        }

        /// <summary>
        /// Tells whether specified node is a leaf.
        /// </summary>
        /// <param name="parentNode">Node that the operation concerns.</param>
        /// <param name="node">Node to inspect.</param>
        /// <returns>Value indicating whether the specified node is a leaf.</returns>
        public bool IsLeaf(object parentNode, object node)
        {
            // Check arguments
            Debug.Assert(Client != null, "Client != null");
            // Only attribute nodes count as leaves. Category nodes passed in are not claimed by
            // this browseable.
            Always.RequiresNotNull(node, nameof(node));

            // Continue
            return node is AEAttributeBrowseNode;
        }

        /// <summary>
        /// Tells whether specified node is one of the nodes returned by this browseable instance.
        /// </summary>
        /// <param name="parentNode">Node that the operation concerns.</param>
        /// <param name="node">Node to inspect.</param>
        /// <returns>Value indicating whether specified node is one of the nodes returned by this browseable instance.</returns>
        public bool IsMyNode(object parentNode, object node)
        {
            // Check arguments
            Debug.Assert(Client != null, "Client != null");
            // IsBranch is always false, so ownership reduces to the leaf test.
            Always.RequiresNotNull(node, nameof(node));

            // Delegate to routines for the more specific kinds
            return IsLeaf(parentNode, node) || IsBranch(parentNode, node);
        }

        /// <summary>
        /// Tells whether specified node is selectable.
        /// </summary>
        /// <param name="parentNode">Node that the operation concerns.</param>
        /// <param name="node">Node to inspect.</param>
        /// <returns>Value indicating whether the specified node is selectable.</returns>
        [ExcludeFromCodeCoverage]
        public bool IsSelectable(object parentNode, object node)
        {
            // Check arguments
            Debug.Assert(Client != null, "Client != null");
            // Every attribute leaf is selectable, and no other node is.
            Always.RequiresNotNull(node, nameof(node));

            return node is AEAttributeBrowseNode;
        }

        /// <summary>
        /// Tells whether specified nodes represent the same node in the browsed structure.
        /// </summary>
        /// <param name="parentNode">Node in the same context as the compared nodes.</param>
        /// <param name="nodeA">First node.</param>
        /// <param name="nodeB">Second node.</param>
        /// <returns>Value indicating whether nodes represent the same node.</returns>
        public bool MatchNode(object parentNode, object nodeA, object nodeB)
        {
            // Check arguments
            Debug.Assert(Client != null, "Client != null");
            // Both nodes must be non-null, even though a node of another type would simply give no
            // match.
            Always.RequiresNotNull(nodeA, nameof(nodeA));
            Always.RequiresNotNull(nodeB, nameof(nodeB));

            // Get the nodes
            AEAttributeBrowseNode leafA = nodeA as AEAttributeBrowseNode;
            // Equality rests on AttributeId alone; category id and server descriptor are not
            // compared. Attributes with the same id under different categories or servers
            // therefore match. Nodes of any other type give null here and never match, not even
            // each other.
            AEAttributeBrowseNode leafB = nodeB as AEAttributeBrowseNode;

            // Match if possible
            return leafA != null && leafB != null && leafA.AttributeId == leafB.AttributeId;
        }

        /// <summary>
        /// Notifies that a node has been added to the parent node.
        /// </summary>
        /// <param name="parentNode">Node to which the addition has been made.</param>
        /// <param name="node">Added node.</param>
        public void NodeAdded(object parentNode, object node)
        {
            // Check arguments
            Debug.Assert(Client != null, "Client != null");
            // Adding is not supported, so this notification has no effect beyond the argument
            // checks.
            Always.RequiresNotNull(parentNode, nameof(parentNode));
            Always.RequiresNotNull(node, nameof(node));

            // In this browseable, there's nothing to do here
        }
        #endregion

        /// <summary>
        /// Returns server descriptor object from given node.
        /// </summary>
        /// <param name="parentNode">Node to get the object from.</param>
        /// <returns>Server descriptor object from given node.</returns>
        [CanBeNull]
        private static ServerDescriptor GetServerDescriptor([NotNull] object parentNode)
        {
            // Check arguments
            Debug.Assert(parentNode != null, "parentNode != null");

            // Dispatch by more specific node types
            IAECategoryBrowseNode categoryNode = parentNode as IAECategoryBrowseNode;
                // Only a category node supplies the descriptor for the attribute query. Every
                // other parent gives null, which makes BrowseLeaves return empty sets.
                if(categoryNode != null)
                    return categoryNode.ServerDescriptor;

            // No server
            return null;
        }

        /// <summary>
        /// Returns category id from the specified node.
        /// </summary>
        /// <param name="parentNode">Node to get the object from.</param>
        /// <param name="categoryId">Variable where to output the category Id (output).</param>
        /// <returns>Value indicating whether the method was successful.</returns>
        private static bool ObtainCategoryId([NotNull] object parentNode, out long categoryId)
        {
            // Check arguments
            Debug.Assert(parentNode != null, "parentNode != null");

            // Dispatch by more specific node types
            IAECategoryBrowseNode categoryNode = parentNode as IAECategoryBrowseNode;
                // This uses the same type test as GetServerDescriptor, so both helpers accept
                // exactly the same parents.
                if (categoryNode != null)
                {
                    categoryId = categoryNode.CategoryId;
                    return true;
                }

            // No category
            categoryId = -1L;
            // -1 is only a placeholder. Callers test the return value and never use the id when it
            // is false.
            return false;
        }

        /// <summary>
        /// Object invariant.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
