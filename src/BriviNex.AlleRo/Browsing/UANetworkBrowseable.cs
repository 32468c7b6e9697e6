using Opc.Ua;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.EasyOpc.UA.Browsing
{
    /// <summary>
    /// A <see cref="IBrowseable"/> that browses OPC-UA network.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.53.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class UANetworkBrowseable : IBrowseable
    {
        /// <summary>
        /// Browses branches of a node, sorted as they appear in the address space.
        /// </summary>
        /// <param name="parentNode">Parent node.</param>
        /// <param name="nodeFilter">If it is not null, only the nodes that match this filter are returned.</param>
        /// <exception cref="BrowseException">
        /// An attempt to browse failed.
        /// </exception>
        /// <exception cref="ArgumentException"><paramref name="parentNode"/> is not of correct type.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="parentNode"/> is null.</exception>
        [System.Diagnostics.Contracts.Pure]
        public void BrowseBranches(object parentNode, object nodeFilter, out System.Collections.Generic.IEnumerable<object> branches, [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "Multiple return values are better represented as out-parameters")] out System.Collections.Generic.IEnumerable<System.Exception> exceptions)
        {
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(parentNode, nameof(parentNode));

            // Branches and exceptions are always empty, whatever the parent.
            branches = System.Linq.Enumerable.Empty<object>();
            exceptions = System.Linq.Enumerable.Empty<System.Exception>();
        }


        /// <summary>
        /// Browses leaves of a node, sorted as they appear in the address space.
        /// </summary>
        /// <param name="parentNode">Parent node. </param>
        /// <param name="nodeFilter">If it is not null, only the nodes that match this filter are returned.</param>
        /// <exception cref="BrowseException">
        /// An attempt to browse failed.
        /// </exception>
        /// <exception cref="ArgumentException"><paramref name="parentNode"/> is not of correct type.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="parentNode"/> is null.</exception>
        [System.Diagnostics.Contracts.Pure]
        public void BrowseLeaves(object parentNode, object nodeFilter, out System.Collections.Generic.IEnumerable<object> leaves, [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "Multiple return values are better represented as out-parameters")] out System.Collections.Generic.IEnumerable<System.Exception> exceptions)
        {
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(parentNode, nameof(parentNode));

            // Always one leaf, a "localhost" node set to browse Applications, for any non-null
            // parent. The filter is ignored.
            leaves = new[] { new UANetworkBrowseNode("localhost") { EndpointBrowseType = UAEndpointBrowseType.Applications } };
            exceptions = System.Linq.Enumerable.Empty<System.Exception>();
        }


        /// <summary>
        /// Creates an instance of a node with the specified <paramref name="name"/> and <paramref name="type"/>, within the specified <paramref name="parentNode"/> node.
        /// </summary>
        /// <remarks>
        /// The node and exception are returned, if a new node could be created. The <paramref name="exception"/> is returned,
        /// if a new node could not be created.
        /// </remarks>
        /// <param name="parentNode">Parent node.</param>
        /// <param name="type">Type of node to create.</param>
        /// <param name="name">Name of the node to create.</param>
        /// <param name="node">Newly created node.</param>
        /// <param name="exception">Exception that describes the fact that a node could not be created.</param>
        [System.Diagnostics.Contracts.Pure]
        public void CreateNode(object parentNode, System.Type type, string name, out object node, out System.Exception exception)
        {
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(parentNode, nameof(parentNode));
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(type, nameof(type));
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(name, nameof(name));

            // Only network nodes can be created here. Any other type throws instead of coming back
            // through the exception out parameter.
            if (type == typeof(UANetworkBrowseNode))
            {
                string hostName = name;
                // An empty host name is not thrown. It comes back with node null and a
                // BrowseException, so the caller can show it.
                if (hostName.IsEmpty())
                {
                    node = null;
                    exception = new BrowseException("LDS-ME host name of the OPC-UA network cannot be empty.");
                    return;
                }
                // A created node browses Applications, the same as the built-in localhost leaf.
                node = new UANetworkBrowseNode(hostName) { EndpointBrowseType = UAEndpointBrowseType.Applications };
                exception = null;
            }
            else
            {
                throw new System.ArgumentException(System.String.Format(System.Globalization.CultureInfo.CurrentCulture, "Node of type '{0}' cannot be created by this UA network browseable.", type), nameof(type));
            }
        }


        /// <summary>
        /// Gets list of types of nodes that may be added (created) as branches under the node of specified <paramref name="parentNode"/>.
        /// </summary>
        /// <param name="parentNode">Parent node.</param>
        /// <exception cref="ArgumentException"><paramref name="parentNode"/> is not of correct type.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="parentNode"/> is null.</exception>
        [System.Diagnostics.Contracts.Pure]
        public System.Collections.Generic.IEnumerable<System.Type> GetAddableBranchTypes(object parentNode, bool onlyUserAddable)
        {
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(parentNode, nameof(parentNode));

            // Network nodes can be added only directly under the root. Every other parent gets an
            // empty list.
            return parentNode is IUARootBrowseNode
                ? new[] {typeof(UANetworkBrowseNode)}
                : System.Linq.Enumerable.Empty<System.Type>();
        }


        /// <summary>
        /// Gets list of types of nodes that may be added (created) as leaves under the node of specified <paramref name="parentNode"/>.
        /// </summary>
        /// <para>
        /// Returns an empty list since UA network node does not allow any leaves. 
        /// </para>
        /// <param name="parentNode">Parent node.</param>
        /// <exception cref="ArgumentException"><paramref name="parentNode"/> is not of correct type.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="parentNode"/> is null.</exception>
        [System.Diagnostics.Contracts.Pure]
        public System.Collections.Generic.IEnumerable<System.Type> GetAddableLeafTypes(object parentNode, bool onlyUserAddable)
        {
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(parentNode, nameof(parentNode));

            return System.Linq.Enumerable.Empty<System.Type>();
        }


        /// <summary>
        /// Retrieves <paramref name="parentHasBranches"/> and <paramref name="parentHasLeaves"/> values of a node.
        /// </summary>
        /// <param name="parentNode">Parent node.</param>
        /// <param name="parentHasBranches">If true, the node has branches.</param>
        /// <param name="parentHasLeaves">If true, the node has leaves.</param>
        /// <param name="exceptions">Exceptions that occurred in the process.</param>
        /// <exception cref="ArgumentNullException"><paramref name="parentNode"/> is null.</exception>
        [System.Diagnostics.Contracts.Pure]
        public void HasChildren(object parentNode, out bool parentHasBranches, out bool parentHasLeaves, [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "Multiple return values are better represented as out-parameters")] out System.Collections.Generic.IEnumerable<System.Exception> exceptions)
        {
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(parentNode, nameof(parentNode));

            // Both flags are always true, given without browsing, even though BrowseBranches here
            // always returns nothing.
            parentHasBranches = true;
            parentHasLeaves = true;
            exceptions = System.Linq.Enumerable.Empty<System.Exception>();
        }


        /// <summary>
        /// Deletes all the cached data within the object. A subsequent query for branches or leaves will browse live.
        /// </summary>
        /// <param name="parentNode">Parent node.</param>
        /// <exception cref="ArgumentNullException"><paramref name="parentNode"/> is null.</exception>
        public void InvalidateCache(object parentNode)
        {
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(parentNode, nameof(parentNode));
        }


        /// <summary>
        /// Indicates whether <paramref name="node"/> should be displayed as a branch, under the specified <paramref name="parentNode"/> parent node.
        /// </summary>
        /// <param name="parentNode">Parent node.</param>
        /// <param name="node">Node.</param>
        /// <exception cref="ArgumentException"><paramref name="node"/> is not of correct type.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="parentNode"/> or <paramref name="node"/> is null.</exception>
        [System.Diagnostics.Contracts.Pure]
        // IBrowseable: a node of this browseable is a branch or a leaf of it; it takes no action on added nodes.
        public bool IsMyNode(object parentNode, object node) => IsBranch(parentNode, node) || IsLeaf(parentNode, node);

        public void NodeAdded(object parentNode, object node)
        {
        }

        public bool IsBranch(object parentNode, object node)
        {
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(node, nameof(node));

            // This browseable never shows anything as a branch.
            return false;
        }


        /// <summary>
        /// Indicates whether <paramref name="node"/> should be displayed as a leaf, under the specified <paramref name="parentNode"/> parent node.
        /// </summary>
        /// <param name="parentNode">Parent node.</param>
        /// <param name="node">Node.</param>
        /// <exception cref="ArgumentException"><paramref name="node"/> is not of correct type.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="parentNode"/> or <paramref name="node"/> is null.</exception>
        [System.Diagnostics.Contracts.Pure]
        public bool IsLeaf(object parentNode, object node)
        {
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(node, nameof(node));

            // Network nodes are shown as leaves. Any other node type is not.
            return node is UANetworkBrowseNode;
        }


        /// <summary>
        /// Indicates whether <paramref name="node"/> can be selected.
        /// </summary>
        /// <remarks>
        /// Note that selectability is also subject to other factors, such as filters.
        /// </remarks>
        /// <param name="parentNode">Parent node.</param>
        /// <param name="node">Node.</param>
        /// <exception cref="ArgumentException"><paramref name="node"/> is not of correct type.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="parentNode"/> or <paramref name="node"/> is null.</exception>
        [System.Diagnostics.Contracts.Pure]
        public bool IsSelectable(object parentNode, object node)
        {
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(node, nameof(node));

            // Every non-null node is selectable.
            return true;
        }


        /// <summary>
        /// Indicates whether <paramref name="nodeA"/> and <paramref name="nodeB"/> denote the same item, in the
        /// context of the specified <paramref name="parentNode"/> parent node.
        /// </summary>
        /// <remarks>
        /// Similar to object equality and to <see cref="!:System.IComparable.CompareTo" /> methods, this
        /// method is not considered reflexively hierarchical. I.e. there is no requirement that the
        /// item must match when it is passed as a parent node.
        /// </remarks>
        /// <param name="parentNode">Parent node.</param>
        /// <param name="nodeA">First node.</param>
        /// <param name="nodeB">Second node.</param>
        /// <exception cref="ArgumentNullException"><paramref name="parentNode"/>, <paramref name="nodeA"/>, or <paramref name="nodeB"/> is null.</exception>
        [System.Diagnostics.Contracts.Pure]
        public bool MatchNode(object parentNode, object nodeA, object nodeB)
        {
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(nodeA, nameof(nodeA));
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(nodeB, nameof(nodeB));


            // Two nodes match only when both are network nodes that Match each other. Any other
            // type never matches, even the same reference twice.
            var networkBrowseNodeA = nodeA as UANetworkBrowseNode;
            var networkBrowseNodeB = nodeB as UANetworkBrowseNode;
            return
                networkBrowseNodeA != null &&
                    networkBrowseNodeB != null &&
                    networkBrowseNodeA.HostNameMatch(networkBrowseNodeB.HostName);
        }
    }
}
