using System;
using System.Collections.Generic;

using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// A browseable client for root <see cref="BrowseNodeCommand"/>.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    class BrowseNodeCommandBrowseable : BriviNex.BaseLib.Browsing.IBrowseable
    {
        #region BrowseBranches()

        /// <summary>
        /// Browses for the branches in the children of the specified parent node, using the specified node filter.
        /// </summary>
        public void BrowseBranches(object parentNode, object nodeFilter,
            out IEnumerable<object> branches, out IEnumerable<Exception> exceptions)
        {
            // This source backs a root command node with no children, so every query reports
            // nothing. Callers get empty arrays rather than null, and no errors.
            exceptions = Array.Empty<Exception>();
            branches = Array.Empty<object>();
        }

        #endregion

        #region BrowseLeaves()

        /// <summary>
        /// Browses for the leaves in the children of the specified parent node, using the specified node filter.
        /// </summary>
        public void BrowseLeaves(object parentNode, object nodeFilter,
            out IEnumerable<object> leaves, out IEnumerable<Exception> exceptions)
        {
            // Same empty outcome as for branches.
            exceptions = Array.Empty<Exception>();
            leaves = Array.Empty<object>();
        }

        #endregion

        #region CreateNode()

        /// <summary>
        /// Creates a node based on the specified parent node and specified type,
        /// using optional location-specific parameters.
        /// </summary>
        public void CreateNode(object parentNode, Type type, string name,
            out object node, out Exception exception)
        {
            // Creating nodes is not supported. The exception is handed back through the out
            // parameter rather than thrown, and node stays null.
            node = null;
            exception = new NotImplementedException().SetErrorId("BriviNex.{43915856}");
        }

        #endregion

        #region GetAddableBranchTypes()

        /// <summary>
        /// Gets the types of branch nodes that can be added as children of the specified parent node.
        /// </summary>
        public IEnumerable<Type> GetAddableBranchTypes(object parentNode, bool onlyUserAddable)
        {
            // Empty regardless of onlyUserAddable.
            return Array.Empty<Type>();
        }

        #endregion

        #region GetAddableLeafTypes()

        /// <summary>
        /// Gets the types of leaf nodes that can be added as children of the specified parent node.
        /// </summary>
        public IEnumerable<Type> GetAddableLeafTypes(object parentNode, bool onlyUserAddable)
        {
            // Empty regardless of onlyUserAddable, as for branches.
            return Array.Empty<Type>();
        }

        #endregion

        #region HasChildren()

        /// <summary>
        /// Determines if the specified parent node has any child branches and any child leaves.
        /// </summary>
        public void HasChildren(object parentNode,
            out bool parentHasBranches, out bool parentHasLeaves, out IEnumerable<Exception> exceptions)
        {
            // Both flags stay false, matching the empty results of BrowseBranches and
            // BrowseLeaves.
            exceptions = Array.Empty<Exception>();
            parentHasBranches = false;
            parentHasLeaves = false;
        }

        #endregion

        #region InvalidateCache()

        /// <summary>
        /// Invalidates any data that might be currently cached for the specified node.
        /// </summary>
        /// <remarks>
        /// If the specified node is null, any data for all nodes is invalidated.
        /// </remarks>
        public void InvalidateCache(object parentNode)
        {
            // Do nothing
        }

        #endregion

        #region IsBranch()

        ///<summary>
        ///Determines if the specified node is in principle a branch.
        ///</summary>
        public bool IsBranch(object parentNode, object node)
        {
            // False for every node, as are IsLeaf, IsMyNode and IsSelectable, so this source
            // claims no node.
            return false;
        }

        #endregion

        #region IsLeaf()

        ///<summary>
        ///Determines if the specified node is in principle a leaf.
        ///</summary>
        public bool IsLeaf(object parentNode, object node)
        {
            return false;
        }

        #endregion

        #region IsMyNode()

        /// <summary>
        /// Determines if the specified node belongs to the specified parent node.
        /// </summary>
        /// <remarks>
        /// The specified node may belong if the agent could possibly have created it or it contains an agent-specific node-creation information.
        /// </remarks>
        public bool IsMyNode(object parentNode, object node)
        {
            return false;
        }

        #endregion

        #region IsSelectable()

        ///<summary>
        ///Determines if the specified node is selectable.
        ///</summary>
        public bool IsSelectable(object parentNode, object node)
        {
            // Nothing under this node can be selected, whatever node is passed.
            return false;
        }

        #endregion

        #region MatchNode()

        /// <summary>
        /// Determines if the two nodes are the same.
        /// </summary>
        public bool MatchNode(object parentNode, object nodeA, object nodeB)
        {
            // object.Equals treats two nulls as equal and otherwise defers to the Equals of nodeA;
            // parentNode plays no part.
            return object.Equals(nodeA, nodeB);
        }

        #endregion

        #region NodeAdded()

        /// <summary>
        /// Called when a parent node has been created, including within it the specified added
        /// child node.
        /// </summary>
        public void NodeAdded(object parentNode, object node)
        {
            // Do nothing
        }

        #endregion
    }
}
