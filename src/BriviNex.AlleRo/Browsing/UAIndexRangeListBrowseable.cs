using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Internal;

namespace BriviNex.EasyOpc.UA.Browsing
{
    /// <summary>
    /// OPC-UA index range list browseable, an <see cref='IBrowseable'/> based on <see cref='UAIndexRangeList'/> type.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.53.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class UAIndexRangeListBrowseable : IBrowseable
    {
        /// <summary>
        /// Retrieves a list of currently existing branches having the specified parent node.
        /// </summary>
        /// <param name="parentNode">
        /// Parent node from which the browsing proceeds.
        /// </param>
        /// <param name="nodeFilter">
        /// An optional node filter to restrict which nodes are returned.
        /// If the value of the argument is <c>null</c>, then there are no filtering requirements on the returned nodes.
        /// </param>
        /// <param name="branches">
        /// Enumerable collection of child nodes that are branches.
        /// </param>
        /// <param name="exceptions">
        /// Exceptions that occurred trying to obtain the list of nodes.
        /// </param>
        public void BrowseBranches(object parentNode, object nodeFilter, out IEnumerable<object> branches, out IEnumerable<Exception> exceptions)
        {
            // The argument is validated even though the result never depends on it.
            Always.RequiresNotNull(parentNode, nameof(parentNode));

            // This source has no fixed children, so both browse calls return empty sequences.
            // Index range lists exist only as nodes created from user text in CreateNode.
            branches = Enumerable.Empty<object>();
            exceptions = Enumerable.Empty<Exception>();
        }

        /// <summary>
        /// Retrieves a list of currently existing leaves having the specified parent node.
        /// </summary>
        /// <param name="parentNode">
        /// Parent node from which the browsing proceeds.
        /// </param>
        /// <param name="nodeFilter">
        /// An optional node filter to restrict which nodes are returned.
        /// If the value of the argument is <c>null</c>, then there are no filtering requirements on the returned nodes.
        /// </param>
        /// <param name="leaves">
        /// Enumerable collection of child nodes that are leaves.
        /// </param>
        /// <param name="exceptions">
        /// Exceptions that occurred trying to obtain the list of nodes.
        /// </param>
        public void BrowseLeaves(object parentNode, object nodeFilter, out IEnumerable<object> leaves, out IEnumerable<Exception> exceptions)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));

            leaves = Enumerable.Empty<object>();
            exceptions = Enumerable.Empty<Exception>();
        }

        /// <summary>
        /// Creates an instance of a new node.
        /// </summary>
        /// <param name="parentNode">
        /// Parent node for the new one.
        /// </param>
        /// <param name="type">
        /// A type of the node to create.
        /// </param>
        /// <param name="name">
        /// A string denoting the name of the node to create.
        /// </param>
        /// <param name="node">
        /// Parameter that takes a newly created node.
        /// </param>
        /// <param name="exception">
        /// Parameter that takes an exception in case of failure to create the node, when the method does not throw the exception.
        /// </param>
        public
            void CreateNode(object parentNode, Type type, string name, out object node, out Exception exception)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));
            Always.RequiresNotNull(type, nameof(type));
            Always.RequiresNotNull(name, nameof(name));

            // This must agree with GetAddableLeafTypes, which offers only UAIndexRangeList.
            if (type != typeof(UAIndexRangeList))
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                    "Node of type '{0}' cannot be created by this OPC-UA index range list browseable.", type), nameof(type));

            // The parsing rules for the entered text live in UAIndexRangeListConverter.
            UAIndexRangeListConverter converter = new UAIndexRangeListConverter();
            UAIndexRangeList indexRangeList;
            // Only FormatException is reported through the out parameter. Any other exception from
            // the converter or from the cast propagates to the caller.
            try
            {
                indexRangeList = (UAIndexRangeList) converter.ConvertFrom(name);
            }
            catch (FormatException ex)
            {
                // On a parse failure, node is null and exception carries the parse error.
                node = null;
                exception = ex;
                return;
            }
            // On success, exception is null.
            node = indexRangeList;
            exception = null;
        }

        /// <summary>
        /// Gets the list of types of branches that may be added to the specified parent node.
        /// </summary>
        /// <param name="parentNode">
        /// The parent node to which possible creation of branch is to be assessed.
        /// </param>
        public
            IEnumerable<Type> GetAddableBranchTypes(object parentNode, bool onlyUserAddable)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));

            // Nothing can be added as a branch, which matches the flat structure.
            return Enumerable.Empty<Type>();
        }

        /// <summary>
        /// Gets the list of types of leaves that may be added to the specified parent node.
        /// </summary>
        /// <param name="parentNode">
        /// The parent node to which possible creation of leaf is to be assessed.
        /// </param>
        public
            IEnumerable<Type> GetAddableLeafTypes(object parentNode, bool onlyUserAddable)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));

            // This is the single type CreateNode accepts, so keep the two in step.
            return EnumerableUtilities.One(typeof(UAIndexRangeList));
        }

        /// <summary>
        /// Checks whether the parent node has any (potential) children.
        /// </summary>
        /// <param name="parentNode">
        /// Parent node in question.
        /// </param>
        /// <param name="parentHasBranches">
        /// Receives <c>True</c> if the parent node has any branches.
        /// </param>
        /// <param name="parentHasLeaves">
        /// Receives <c>True</c> if the parent node has any leaves.
        /// </param>
        /// <param name="exceptions">
        /// Receives exceptions occurred in the process of determining whether the parent has any children.
        /// </param>
        /// <remarks>
        /// This method can be slow - some underlying implementations actually need to browse the server to get the information.
        /// </remarks>
        public void HasChildren(object parentNode, out bool parentHasBranches, out bool parentHasLeaves, out IEnumerable<Exception> exceptions)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));

            // This matches the browse methods, which never return children.
            parentHasBranches = false;
            parentHasLeaves = false;
            exceptions = Enumerable.Empty<Exception>();
        }

        /// <summary>
        /// Invalidates the cached results of a node obtainings.
        /// </summary>
        /// <param name="parentNode">
        /// Parent node in question.
        /// </param>
        public void InvalidateCache(object parentNode)
        {
            // Nothing is cached, so there is nothing to invalidate and only the argument is
            // checked.
            Always.RequiresNotNull(parentNode, nameof(parentNode));
        }
        // IBrowseable: a node of this browseable is a branch or a leaf of it; it takes no action on added nodes.
        public bool IsMyNode(object parentNode, object node) => IsBranch(parentNode, node) || IsLeaf(parentNode, node);

        public void NodeAdded(object parentNode, object node)
        {
        }


        /// <summary>
        /// Checks whether the specified node is a branch.
        /// </summary>
        /// <param name="parentNode">
        /// Parent node.
        /// </param>
        /// <param name="node">
        /// Node in question.
        /// </param>
        /// <seealso cref="IsLeaf"/>
        public bool IsBranch(object parentNode, object node)
        {
            // Only node is checked, so parentNode may be null in IsBranch, IsLeaf and
            // IsSelectable.
            Always.RequiresNotNull(node, nameof(node));
            return false;
        }

        /// <summary>
        /// Checks whether the specified node is a leaf.
        /// </summary>
        /// <param name="parentNode">
        /// Parent node.
        /// </param>
        /// <param name="node">
        /// Node in question.
        /// </param>
        /// <seealso cref="IsBranch"/>
        public bool IsLeaf(object parentNode, object node)
        {
            Always.RequiresNotNull(node, nameof(node));
            // Any UAIndexRangeList is a leaf, and other objects are neither leaf nor branch.
            return node is UAIndexRangeList;
        }

        /// <summary>
        /// Checks whether the specified node is selectable.
        /// </summary>
        /// <param name="parentNode">
        /// Parent node.
        /// </param>
        /// <param name="node">
        /// Node in question.
        /// </param>
        public
            bool IsSelectable(object parentNode, object node)
        {
            Always.RequiresNotNull(node, nameof(node));

            // Every non-null node is selectable, whatever its type.
            return true;
        }

        /// <summary>
        /// Compares two nodes, checking whether they represent the same single data.
        /// </summary>
        /// <param name="parentNode">
        /// Parent node holding the specified nodes.
        /// </param>
        /// <param name="nodeA">
        /// First node to compare.
        /// </param>
        /// <param name="nodeB">
        /// Second node to compare.
        /// </param>
        public
            bool MatchNode(object parentNode, object nodeA, object nodeB)
        {
            Always.RequiresNotNull(nodeA, nameof(nodeA));
            Always.RequiresNotNull(nodeB, nameof(nodeB));

            UAIndexRangeList indexRangeListA = nodeA as UAIndexRangeList;
            UAIndexRangeList indexRangeListB = nodeB as UAIndexRangeList;
            // Two objects that are not both UAIndexRangeList never match, even when they are the
            // same reference. Otherwise UAIndexRangeList.Equals decides, and parentNode plays no
            // part.
            return
                indexRangeListA != null &&
                indexRangeListB != null &&
                indexRangeListA.Equals(indexRangeListB);
        }
    }
}
