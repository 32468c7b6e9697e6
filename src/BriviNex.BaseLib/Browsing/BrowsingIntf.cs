using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Browsing
{
    #region IBrowseable

    /// <summary>
    /// Implementation of browsing a namespace.
    /// </summary>
    /// <remarks>
    /// Useful to implement <see href="http://en.wikipedia.org/wiki/Smart_objects#Dumb_objects">'smart' objects (Wikipedia)</see>.
    /// </remarks>
    [CLSCompliant(true)]
    [ComVisible(false)]
    public interface IBrowseable
    {
        /// <summary>
        /// Browses branches, based on specified filter.
        /// </summary>
        void BrowseBranches([NotNull] object parentNode, [CanBeNull] object nodeFilter,
            [NotNull] out IEnumerable<object> branches, [NotNull] out IEnumerable<Exception> exceptions);

        /// <summary>
        /// Browses leaves, based on specified filter.
        /// </summary>
        void BrowseLeaves([NotNull] object parentNode, [CanBeNull] object nodeFilter,
            [NotNull] out IEnumerable<object> leaves, [NotNull] out IEnumerable<Exception> exceptions);

        /// <summary>
        /// Creates a new node of the specified type and name under the given parent node.
        /// </summary>
        /// <remarks>
        /// The created node is neither enumerated by <see cref="BrowseBranches"/> or <see cref="BrowseLeaves"/>
        /// nor added to the cache.
        /// </remarks>
        void CreateNode([NotNull] object parentNode, [NotNull] Type type, [NotNull] string name, [CanBeNull] out object node, [CanBeNull] out Exception exception);

        /// <summary>
        /// Gets the types of new branches that may be added to the specified parent node.
        /// </summary>
        /// <param name="parentNode">
        /// The node to which branches would be added.
        /// </param>
        /// <param name="onlyUserAddable">
        /// If <c>true</c>, only types that may be added by the user by means of UI are returned;
        /// otherwise, types that are internally addable (for example, types that would be added automatically
        /// by the server) are included as well).
        /// </param>
        /// <returns>
        /// The method returns empty collection if the parent node cannot have the branches added to it in general.
        /// </returns>
        [NotNull]
        IEnumerable<Type> GetAddableBranchTypes([NotNull] object parentNode, bool onlyUserAddable);

        /// <summary>
        /// Gets the types of new leaves that may be added to the specified parent node.
        /// </summary>
        /// <param name="parentNode">
        /// The node to which leaves would be added.
        /// </param>
        /// <param name="onlyUserAddable">
        /// If <c>true</c>, only types that may be added by the user by means of UI are returned;
        /// otherwise, types that are internally addable (for example, types that would be added automatically
        /// by the server) are included as well).
        /// </param>
        /// <returns>
        /// The method returns empty collection if the parent node cannot have the leaves added to it in general.
        /// </returns>
        [NotNull]
        IEnumerable<Type> GetAddableLeafTypes([NotNull] object parentNode, bool onlyUserAddable);

        /// <summary>
        /// Determines whether the given node has branches and/or leaves.
        /// </summary>
        /// <param name="parentNode">
        /// The node to determine the children of. The node must one of our own nodes, an exception is thrown,
        /// if it is not.
        /// </param>
        /// <param name="parentHasBranches">
        /// Determines whether parent node has branches.
        /// </param>
        /// <param name="parentHasLeaves">
        /// Determines whether parent node has leaves.
        /// </param>
        /// <param name="exceptions">
        /// Enumerable collection of any exceptions raised, when determining the result.
        /// </param>
        /// <remarks>
        /// Unlike the getter methods, this method checks whether the branches/leaves of a specific node
        /// are <i>really</i> present at the server.
        /// </remarks>
        void HasChildren([NotNull] object parentNode, out bool parentHasBranches,
            out bool parentHasLeaves, [NotNull] out IEnumerable<Exception> exceptions);

        /// <summary>
        /// Discards the branch and leaf caches of the given node, making it impossible for
        /// further access from the provider.
        /// </summary>
        void InvalidateCache([NotNull] object parentNode);

        /// <summary>
        /// Determines whether the specified node is a branch.
        /// </summary>
        /// <param name="parentNode">
        /// The node to determine the type of its child. Allows the method to be implemented
        /// more efficiently than either passing <c>null</c> or the node itself.
        /// </param>
        /// <param name="node">
        /// The node to determine the type of.
        /// </param>
        /// <returns>
        /// <c>true</c> if the specified node is a branch;
        /// <c>false</c> if the specified node is a leaf; or if the given node is not one of our nodes.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// The node argument is <c>null</c>.
        /// </exception>
        bool IsBranch([CanBeNull] object parentNode, [NotNull] object node);

        /// <summary>
        /// Determines whether the specified node is a leaf.
        /// </summary>
        /// <param name="parentNode">
        /// The node to determine the type of its child. Allows the method to be implemented
        /// more efficiently than either passing <c>null</c> or the node itself.
        /// </param>
        /// <param name="node">
        /// The node to determine the type of.
        /// </param>
        /// <returns>
        /// <c>true</c> if the specified node is a leaf;
        /// <c>false</c> if the specified node is a branch; or if the given node is not one of our nodes.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// The node argument is <c>null</c>.
        /// </exception>
        bool IsLeaf([CanBeNull] object parentNode, [NotNull] object node);

        /// <summary>
        /// Performs a basic check on whether the node belongs to us.
        /// </summary>
        /// <param name="parentNode">
        /// The node to determine membership from. Allows the method to be implemented
        /// more efficiently than either passing <c>null</c> or the node itself.
        /// </param>
        /// <param name="node">
        /// The node to determine membership for.
        /// </param>
        /// <returns>
        /// True if the object is of the expected type, otherwise false. In particular, a <c>null</c> node is not "ours".
        /// </returns>
        bool IsMyNode([CanBeNull] object parentNode, [NotNull] object node);

        /// <summary>
        /// Determines whether the specified node is selectable.
        /// </summary>
        /// <param name="parentNode">
        /// The node to determine the type of its child. Allows the method to be implemented
        /// more efficiently than either passing <c>null</c> or the node itself.
        /// </param>
        /// <param name="node">
        /// The node to determine the type of.
        /// </param>
        /// <returns>
        /// <c>true</c> if the specified node is selectable;
        /// <c>false</c> if the specified node is not selectable; or if the given node is not one of our nodes.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// The node argument is <c>null</c>.
        /// </exception>
        bool IsSelectable([CanBeNull] object parentNode, [NotNull] object node);

        /// <summary>
        /// Determines whether the second node matches the first one.
        /// </summary>
        /// <param name="parentNode">
        /// The node to determine matching from. Allows the method to be implemented
        /// more efficiently than either passing <c>null</c> or the node itself.
        /// </param>
        /// <param name="nodeA">
        /// The first node to compare.
        /// </param>
        /// <param name="nodeB">
        /// The second node to compare.
        /// </param>
        /// <returns>
        /// True if the second node matches the first one, false otherwise.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// Either of the parameters is <c>null</c>.
        /// </exception>
        bool MatchNode([CanBeNull] object parentNode, [NotNull] object nodeA, [NotNull] object nodeB);

        /// <summary>
        /// Process adding of a new node.
        /// </summary>
        void NodeAdded([NotNull] object parentNode, [NotNull] object node);
    }

    #endregion

    #region IEndpointBrowseNode

    /// <summary>
    /// A node that allows us to know to which endpoint it belongs.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    public interface IEndpointBrowseNode // do not extend
    {
        /// <summary>
        /// The endpoint descriptor.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        EndpointDescriptor EndpointDescriptor { get; }
    }

    #endregion

    #region INodeIdentification

    /// <summary>
    /// Identification of nodes using string identifiers that are formatted in XML.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(true)]
    public interface INodeIdentification
    {
        /// <summary>
        /// Returns the node identifier assigned to the node.
        /// </summary>
        [NotNull]
        string GetNodeId([NotNull] object node);

        /// <summary>
        /// Determines whether the node identifier is valid.
        /// </summary>
        bool ValidateNodeId([NotNull] string nodeId, [CanBeNull] out string errorMessage);
    }

    #endregion
}
