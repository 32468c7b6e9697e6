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
using BriviNex.EasyOpc.AlarmsAndEvents.Browsing;
using BriviNex.EasyOpc.OperationModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Browsing
{
    /// <summary>
    /// Browseable object for exploring the OPC Alarms and Events server categories.
    /// </summary>
    [ComVisible(false)]
    public class AECategoryBrowseable : IBrowseable
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="client">OPC Alarms and Events client object to use for exploring the OPC server.</param>
        public AECategoryBrowseable([NotNull] IEasyAEClient client) : this(Always.PassThroughNonNull(client, nameof(client)), new AEEventType())
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="client">OPC Alarms and Events client object to use for exploring the OPC server.</param>
        /// <param name="eventTypes">Event type mask.</param>
        public AECategoryBrowseable([NotNull] IEasyAEClient client, [NotNull] AEEventType eventTypes)
        {
            // The client is checked again because this constructor can be called directly. The
            // one-argument constructor validates its client before chaining, so a null there is
            // reported against its own argument.
            Always.RequiresNotNull(client, nameof(client));
            // The mask is passed unchanged to every category query, so it limits which categories
            // are listed. The one-argument constructor supplies an AEEventType built with its
            // default constructor.
            Always.RequiresNotNull(eventTypes, nameof(eventTypes));

            Client = client;
            // Both properties are get-only, so the client and the mask stay fixed for the lifetime
            // of this browseable.
            EventTypes = eventTypes;
        }

        /// <summary>
        /// OPC-A&E client object to use for browsing the OPC server.
        /// </summary>
        [NotNull]
        public IEasyAEClient Client { get; }
        
        /// <summary>
        /// Event type mask.
        /// </summary>
        [NotNull]
        public AEEventType EventTypes { get; }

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
            // Categories appear only as leaves here, so this browseable never returns branches and
            // the filter is never used.
            Always.RequiresNotNull(parentNode, nameof(parentNode));

            // Initialize results to empty sets
            branches = Enumerable.Empty<object>();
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
            // Both outputs are set before any early return, as C# requires for out parameters.
            // Parents that yield no server get empty sets rather than null.
            exceptions = Enumerable.Empty<Exception>();

            // Get server identifier
            ServerDescriptor serverDescriptor = GetServerDescriptor(parentNode);
            // A null descriptor means the parent is neither an A&E node nor a server node usable
            // for A&E. Leaves stay empty and no error is reported.
            if (serverDescriptor == null)
                return;

            // Browse categories
            AECategoryElementCollection serverCategories;
            // Only OpcException is turned into a browse error. Any other exception propagates to
            // the caller.
            try
            {
                // Categories are filtered by EventTypes inside the query. Nothing is cached, so
                // every call goes back to the server. The result is materialized with ToList
                // below, so the category nodes are built once per call.
                serverCategories = Client.QueryEventCategories(serverDescriptor, EventTypes);
            }
            catch (OpcException exception)
            {
                // Only the inner exception is kept as the cause of the browse error, and the
                // leaves remain empty.
                exceptions =  new List<Exception> {
                    new BrowseException(Resource1.ProblemQueryingOpcAECategories, exception.InnerException)
                };
                return;
            }

            // Create category nodes
            leaves =
                (
                    from categoryElement in serverCategories
                    select new AECategoryBrowseNode(serverDescriptor, categoryElement)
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
            // All three arguments are checked before the throw, so a null argument is reported
            // before the unsupported-type error. The method always ends with an ArgumentException
            // naming the requested type.
            Always.RequiresNotNull(type, nameof(type));
            Always.RequiresNotNull(name, nameof(name));

            // Always fails
            throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                "Node of type \"{0}\" cannot be created by this OPC-A&E category browseable.", type), nameof(type));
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
            // The list is empty for either flag value, matching CreateNode, which always throws.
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
            // The answer is decided without contacting the server, so the exception set is always
            // empty.
            Always.RequiresNotNull(parentNode, nameof(parentNode));

            // Operation-specific part
            bool hasCategory = GetServerDescriptor(parentNode) != null;
            // Categories are exposed only as leaves, so no parent ever reports branches here.
            parentHasBranches = false;
            // Leaves are reported whenever a server descriptor can be derived, even for a server
            // that turns out to have no matching categories. The real answer comes from
            // BrowseLeaves.
            parentHasLeaves = hasCategory;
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
            // No state is held between calls, so there is nothing to invalidate.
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
            // parentNode is ignored and may be null. No node is ever a branch here.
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
            // This tests the concrete AECategoryBrowseNode class. Other implementations of
            // IAECategoryBrowseNode are not claimed by this browseable.
            Always.RequiresNotNull(node, nameof(node));

            // Continue
            return node is AECategoryBrowseNode;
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
            Always.RequiresNotNull(node, nameof(node));

            // Every category leaf is selectable, and no other node is.
            return node is AECategoryBrowseNode;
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
            Always.RequiresNotNull(nodeA, nameof(nodeA));
            // Both nodes must be non-null, even though a node of another type just gives no match.
            Always.RequiresNotNull(nodeB, nameof(nodeB));

            // Get the nodes
            AECategoryBrowseNode categoryNodeA = nodeA as AECategoryBrowseNode;
            // Equality rests on CategoryId alone, with no comparison of the server descriptor. The
            // same category id from two servers therefore matches. Non-category nodes give null
            // and never match.
            AECategoryBrowseNode categoryNodeB = nodeB as AECategoryBrowseNode;

            // Match if possible
            return categoryNodeA != null && categoryNodeB != null && categoryNodeA.CategoryId == categoryNodeB.CategoryId;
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
            Always.RequiresNotNull(parentNode, nameof(parentNode));
            // Adding is not supported, so this notification has no effect beyond the argument
            // checks.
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
            IAENodeBrowseNode nodeNode = parentNode as IAENodeBrowseNode;
            // The A&E node interface is tested first. A node implementing both this and the server
            // interface takes its descriptor from the A&E side.
            if (nodeNode != null)
                return nodeNode.ServerDescriptor;
            // Server nodes are the entry point: below them, the categories of that server are
            // listed.
            BriviNex.EasyOpc.Browsing.IServerBrowseNode serverNode = parentNode as BriviNex.EasyOpc.Browsing.IServerBrowseNode;
            if (serverNode != null)
            {
                // This can also happen under root context
                ServerElement serverElement = serverNode.ServerElement;
                // When the node carries a server element, its declared families decide whether A&E
                // is browsed. Otherwise the node's own descriptor is used as is, with no family
                // check.
                if (serverElement != null)
                {
                    // This is a bit test: the server qualifies if the A&E family flag is set,
                    // whatever other family bits are also set. A new descriptor is built from the
                    // element on every call.
                    if ((serverElement.ServerCategories.Families & ServerFamilies.OpcAlarmsAndEvents) != 0)
                        return new ServerDescriptor(serverElement);
                    else
                        return null;
                }
                else
                    return serverNode.ServerDescriptor;
            }

            // No server
            return null;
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
