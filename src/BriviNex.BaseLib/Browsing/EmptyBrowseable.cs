using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Browsing
{
    /// <summary>
    /// Standard browseable that provides browse methods that return no children.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class EmptyBrowseable : IBrowseable
    {
        /// <summary>
        /// Browse method that returns an empty series of branches and no errors.
        /// </summary>
        /// <param name="parentNode">
        /// <para>Tne browse operation is conducted on a list of children of this parent node.</para>
        /// <para>Can be <see langword="null"/> to signify the root node.</para>
        /// </param>
        /// <param name="nodeFilter">Node filter used to filter browsed leaves.</param>
        /// <param name="branches">
        /// Output parameter that is assigned a reference to a series of branches.
        /// </param>
        /// <param name="exceptions">
        /// Output parameter that is assigned a reference to a series of exceptions.
        /// </param>
        public void BrowseBranches(object parentNode, object nodeFilter,
            out IEnumerable<object> branches, out IEnumerable<Exception> exceptions)
        {
            // Empty sequences rather than null, so callers can enumerate or concatenate the
            // results without a null check.
            branches = Enumerable.Empty<object>();
            exceptions = Enumerable.Empty<Exception>();
        }

        /// <summary>
        /// Browse method that returns an empty series of leaves and no errors.
        /// </summary>
        /// <param name="parentNode">
        /// <para>Tne browse operation is conducted on a list of children of this parent node.</para>
        /// <para>Can be a <see langword="null"/> reference
        /// (<see langword="Nothing"/> in Visual Basic) to signify the root node.</para>
        /// </param>
        /// <param name="nodeFilter">Node filter used to filter browsed leaves.</param>
        /// <param name="leaves">
        /// Output parameter that is assigned a reference to a series of leaves.
        /// </param>
        /// <param name="exceptions">
        /// Output parameter that is assigned a reference to a series of exceptions.
        /// </param>
        public void BrowseLeaves(object parentNode, object nodeFilter,
            out IEnumerable<object> leaves, out IEnumerable<Exception> exceptions)
        {
            // Leaves are always empty too, matching HasChildren reporting no leaves.
            leaves = Enumerable.Empty<object>();
            exceptions = Enumerable.Empty<Exception>();
        }

        /// <summary>
        /// Method that always returns <see langword="null"/> and an exception of type <see cref="NotImplementedException"/>.
        /// </summary>
        public void CreateNode(object parentNode, Type type, string name, out object node, out Exception exception)
        {
            // Failure is reported through the out exception instead of being thrown, so callers
            // that collect exceptions keep running.
            node = null;
            exception = new NotImplementedException();
        }

        /// <summary>
        /// Method that always returns empty enumerable.
        /// </summary>
        public IEnumerable<Type> GetAddableBranchTypes(object parentNode, bool onlyUserAddable)
        {
            // No type can be added because CreateNode never succeeds here.
            return Enumerable.Empty<Type>();
        }

        /// <summary>
        /// Method that always returns empty enumerable.
        /// </summary>
        public IEnumerable<Type> GetAddableLeafTypes(object parentNode, bool onlyUserAddable)
        {
            return Enumerable.Empty<Type>();
        }

        /// <summary>
        /// Returns <see langword="false"/>.
        /// </summary>
        public void HasChildren(object parentNode, out bool parentHasBranches, out bool parentHasLeaves, out IEnumerable<Exception> exceptions)
        {
            // Kept consistent with the browse methods, which always return nothing, so a tree view
            // never offers to expand a node.
            parentHasBranches = false;
            parentHasLeaves = false;
            exceptions = Enumerable.Empty<Exception>();
        }

        /// <summary>
        /// Does nothing.
        /// </summary>
        public void InvalidateCache(object parentNode)
        {
            // Nothing.
        }

        /// <summary>
        /// IsBranch method that returns always returns <see langword="true"/>.
        /// </summary>
        /// <param name="parentNode">Node to which the node in question belongs.</param>
        /// <param name="node">Node.</param>
        /// <returns><see langword="true"/>.</returns>
        public bool IsBranch(object parentNode, object node)
        {
            // Both IsBranch and IsLeaf answer true for any node, even null; callers must not treat
            // these as mutually exclusive.
            return true;
        }

        /// <summary>
        /// IsLeaf method that returns always returns <see langword="true"/>.
        /// </summary>
        /// <param name="parentNode">Node to which the node in question belongs.</param>
        /// <param name="node">Node.</param>
        /// <returns><see langword="true"/>.</returns>
        public bool IsLeaf(object parentNode, object node)
        {
            return true;
        }

        /// <summary>
        /// Method that returns always returns <see langword="false"/>.
        /// </summary>
        public bool IsSelectable(object parentNode, object node)
        {
            // No node is selectable, which fits a source that never yields any node.
            return false;
        }

        /// <summary>
        /// Match method that specifies equality by <see cref="object.Equals(object,object)">Object.Equals(nodeA,
        /// nodeB)</see>.
        /// </summary>
        /// <param name="parentNode">ID of root node (NULL).</param>
        /// <param name="nodeA">Node A.</param>
        /// <param name="nodeB">Node B.</param>
        /// <returns>Result of <see cref="object.Equals(object,object)">Object.Equals(nodeA, nodeB)</see>.
        /// </returns>
        public bool MatchNode(object parentNode, object nodeA, object nodeB)
        {
            // The static Object.Equals: two nulls match, one null never matches, otherwise the
            // node's own Equals decides.
            return Equals(nodeA, nodeB);
        }

        public bool IsMyNode(object parentNode, object node)
        {
            // No node ever comes from this browseable.
            return false;
        }

        public void NodeAdded(object parentNode, object node)
        {
            // Nothing.
        }
    }
}
