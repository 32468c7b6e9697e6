using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

// ReSharper disable InconsistentNaming

namespace BriviNex.EasyOpc.AlarmsAndEvents.Browsing
{
    /// <summary>
    /// A <see cref="IBrowseable"/> implementation for OPC Alarms and Events Subconditions.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class AESubconditionBrowseable : IBrowseable
    {
        /// <summary>
        /// Obtains the branches associated with the specified parent node.
        /// </summary>
        /// <param name="parentNode">Parent node of the branches to be obtained.</param>
        /// <param name="nodeFilter">Browsable-specific argument that specifies how to filter the returned nodes.</param>
        /// <param name="branches">When the operation completes, contains a collection of objects that represent the branches.</param>
        /// <param name="exceptions">When the operation completes, contains a collection of exceptions associated with the operation.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="parentNode"/> is a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic).</para>
        /// </exception>
        public void BrowseBranches(object parentNode, object nodeFilter, out IEnumerable<object> branches,
            out IEnumerable<Exception> exceptions)
        {
            // Subconditions are leaves only, so this result is always empty.
            Always.RequiresNotNull(parentNode, nameof(parentNode));

            // Return the result
            branches = Enumerable.Empty<object>(); // There are no branches - the subconditions are leaves
            exceptions = Enumerable.Empty<Exception>();
        }

        /// <summary>
        /// Obtains the leaves associated with the specified parent node.
        /// </summary>
        /// <param name="parentNode">Parent node of the leaves to be obtained.</param>
        /// <param name="nodeFilter">Browsable-specific argument that specifies how to filter the returned nodes. Must be <see langword="null" /> (<see langword="Nothing" /> in Visual Basic).</param>
        /// <param name="leaves">When the operation completes, contains a collection of objects that represent the leaves.</param>
        /// <param name="exceptions">When the operation completes, contains a collection of exceptions associated with the operation.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="parentNode"/> is a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic).</para>
        /// </exception>
        public void BrowseLeaves(object parentNode, object nodeFilter, out IEnumerable<object> leaves,
            out IEnumerable<Exception> exceptions)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));

            // Out arguments
            leaves = Enumerable.Empty<object>();
            exceptions = Enumerable.Empty<Exception>();

            // Only condition nodes have subconditions; any other parent yields an empty result
            // without error.
            var aeConditionBrowseNode = parentNode as AEConditionBrowseNode;
            if (aeConditionBrowseNode == null)
                return; // Wrong parentNode
            var conditionElement = aeConditionBrowseNode.ConditionElement;
            // A condition node without an element gives no leaves, which is the case the inline
            // comment calls the server.
            if (conditionElement == null)
                return; // Parent node is server - there are no subconditions

            // There is no server query here. The names come from the already fetched condition
            // element, so the result can be stale but it never fails.
            leaves = conditionElement.SubconditionNames
                .Select(name => new AESubconditionBrowseNode(aeConditionBrowseNode.ServerDescriptor, aeConditionBrowseNode.CategoryId, aeConditionBrowseNode.NodeDescriptor, conditionElement.Name, name))
                .ToList();
        }

        /// <summary>
        /// Creates a node associated with this browseable.
        /// </summary>
        /// <param name="parentNode">Node where the new node will be created as a child.</param>
        /// <param name="type">Type of the new node.</param>
        /// <param name="name">Name of the new node.</param>
        /// <param name="node">When the method completes, contains the new node, or a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic) if the method did not succeed.</param>
        /// <param name="exception">When the method completes, contains the exception encountered while creating the new node, or a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic) if the method succeeded.</param>
        /// <remarks>This method always throws <see cref="ArgumentException"/>, as no node can be created by this browseable.</remarks>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="parentNode"/> is a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic).</para>
        /// <para>-or-</para>
        /// <para><paramref name="type" /> is a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic).</para>
        /// <para>-or-</para>
        /// <para><paramref name="name" /> is a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic).</para>
        /// </exception>
        public void CreateNode(object parentNode, Type type, string name, out object node, out Exception exception)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));
            Always.RequiresNotNull(type, nameof(type));
            Always.RequiresNotNull(name, nameof(name));
            throw new ArgumentException(
                // Does not need localization - cannot happen
                string.Format(CultureInfo.CurrentCulture,
                    "Node of type \"{0}\" cannot be created by this OPC-A&E subcondition browseable.", type), nameof(type));
        }

        /// <summary>
        /// Obtains the types of branches that can be created by the specified parent node.
        /// </summary>
        /// <param name="parentNode">Parent node where a branch would be created.</param>
        /// <param name="onlyUserAddable">Pass <see langword="true"/> if only types that can be added by end-user should be returned.</param>
        /// <returns>Collection of <see cref="Type"/> objects that present the branch types.</returns>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="parentNode"/> is a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic).</para>
        /// </exception>
        public IEnumerable<Type> GetAddableBranchTypes(object parentNode, bool onlyUserAddable)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));

            return Enumerable.Empty<Type>();
        }

        /// <summary>
        /// Obtains the types of leaves that can be created by the specified parent node.
        /// </summary>
        /// <param name="parentNode">Parent node where a leaf would be created.</param>
        /// <param name="onlyUserAddable">Pass <see langword="true" /> if only types that can be added by end-user should be returned.</param>
        /// <returns>Collection of <see cref="Type"/> objects that present the leaf types.</returns>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="parentNode"/> is a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic).</para>
        /// </exception>
        public IEnumerable<Type> GetAddableLeafTypes(object parentNode, bool onlyUserAddable)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));

            return Enumerable.Empty<Type>();
        }

        /// <summary>
        /// Checks whether the specified node has any children.
        /// </summary>
        /// <param name="parentNode">Parent node that gets checked.</param>
        /// <param name="parentHasBranches">When the method completes, specifies whether the specified parent node has any branches.</param>
        /// <param name="parentHasLeaves">When the method completes, specifies whether the specified parent node has any leaves.</param>
        /// <param name="exceptions">When the operation completes, contains a collection of exceptions associated with the operation.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="parentNode"/> is a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic).</para>
        /// </exception>
        public void HasChildren(object parentNode, out bool parentHasBranches, out bool parentHasLeaves,
            out IEnumerable<Exception> exceptions)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));

            // Out values are set before the branch, so both paths leave them assigned.
            parentHasBranches = false; // Subconditions are not branches
            exceptions = Enumerable.Empty<Exception>();

            var parentConditionBrowseNode = parentNode as AEConditionBrowseNode;
            if (parentConditionBrowseNode != null)
            {
                // A null element makes the comparison false != 0 lifted to true, so
                // parentHasLeaves is true, while BrowseLeaves then returns nothing.
                parentHasLeaves = (parentConditionBrowseNode.ConditionElement?.SubconditionNames.Length != 0);
            }
            else
            {
                // Any parent that is not a condition node has no subcondition leaves.
                parentHasLeaves = false;
            }
        }

        /// <summary>
        /// Causes the node to discard any cached data.
        /// </summary>
        /// <param name="parentNode">Parent node where cache should be invalidated.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="parentNode"/> is a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic).</para>
        /// </exception>
        public void InvalidateCache(object parentNode)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));
        }

        /// <summary>
        /// Determines whether the specified node should be treated as a branch.
        /// </summary>
        /// <param name="parentNode">Parent node where the <paramref name="node"/> is located. This argument can help resolve relative nature of the node, if applicable.</param>
        /// <param name="node">Node whose type is being checked.</param>
        /// <returns><see langword="true"/> if the node is a branch; <see langword="false"/> otherwise.</returns>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="node"/> is a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic).</para>
        /// </exception>
        public bool IsBranch(object parentNode, object node)
        {   // Ignoring parentNode
            Always.RequiresNotNull(node, nameof(node));

            // Nothing is ever a branch here, so ownership comes down to IsLeaf.
            return false; // Subconditions are not branches
        }

        /// <summary>
        /// Determines whether the specified node should be treated as a leaf.
        /// </summary>
        /// <param name="parentNode">Parent node where the <paramref name="node"/> is located. This argument can help resolve relative nature of the node, if applicable.</param>
        /// <param name="node">Node whose type is being checked.</param>
        /// <returns><see langword="true"/> if the node is a leaf; <see langword="false"/> otherwise.</returns>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="node"/> is a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic).</para>
        /// </exception>
        public bool IsLeaf(object parentNode, object node)
        {   // Ignoring parentNode
            Always.RequiresNotNull(node, nameof(node));

            // Is it "my" node?
            return (node is AESubconditionBrowseNode);
        }

        /// <summary>
        /// Determines whether the specified node is owned by this browseable.
        /// </summary>
        /// <param name="parentNode">Parent node where the <paramref name="node"/> may be located. This argument can help resolve relative nature of the node, if applicable.</param>
        /// <param name="node">Node whose ownership is being determined.</param>
        /// <returns><see langword="true"/> if the node can be processed by this browseable; <see langword="false"/> otherwise.</returns>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="node"/> is a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic).</para>
        /// </exception>
        public bool IsMyNode(object parentNode, object node)
        {   // Ignoring parentNode
            Always.RequiresNotNull(node, nameof(node));

            // Any of these calls will not throw, as node is not null - no need to pre-check
            return (IsLeaf(parentNode, node) || IsBranch(parentNode, node));
        }

        /// <summary>
        /// Determines whether the specified node is selectable.
        /// </summary>
        /// <param name="parentNode">Parent node where the <paramref name="node"/> is located. This argument can help resolve relative nature of the node, if applicable.</param>
        /// <param name="node">Node whose selectability is being determined.</param>
        /// <returns><see langword="true" /> if the node is selectable; <see langword="false" /> otherwise.</returns>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="node"/> is a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic).</para>
        /// </exception>
        public bool IsSelectable(object parentNode, object node)
        {   // Ignoring parentNode
            Always.RequiresNotNull(node, nameof(node));

            return node is AESubconditionBrowseNode;
        }

        /// <summary>
        /// Determines whether the specified nodes represent the same node.
        /// </summary>
        /// <param name="parentNode">Parent node where the nodes to compare are (allegedly) located. This argument can help resolve relative nature of the nodes, if applicable.</param>
        /// <param name="nodeA">First node to compare.</param>
        /// <param name="nodeB">Second node to compare.</param>
        /// <returns><see langword="true"/> if nodes <paramref name="nodeA"/> and <paramref name="nodeB"/> represent the same node; <see langword="false"/> otherwise.</returns>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="nodeA" /> is a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic).</para>
        /// <para>-or-</para>
        /// <para><paramref name="nodeB" /> is a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic).</para>
        /// </exception>
        public bool MatchNode(object parentNode, object nodeA, object nodeB)
        {   // Ignoring parentNode
            Always.RequiresNotNull(nodeA, nameof(nodeA));
            Always.RequiresNotNull(nodeB, nameof(nodeB));

            var aeSubconditionBrowseNodeA = nodeA as AESubconditionBrowseNode;
            var aeSubconditionBrowseNodeB = nodeB as AESubconditionBrowseNode;
            // Matching uses only the subcondition name, so subconditions with the same name under
            // different conditions count as the same node.
            return ((aeSubconditionBrowseNodeA != null) && (aeSubconditionBrowseNodeB != null) && (aeSubconditionBrowseNodeA.Name == aeSubconditionBrowseNodeB.Name));
        }

        /// <summary>
        /// Performs additional processing when a new node is added to the browseable.
        /// </summary>
        /// <param name="parentNode">Parent node where the <paramref name="node"/> is located. This argument can help resolve relative nature of the node, if applicable.</param>
        /// <param name="node">Newly added node to process.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="parentNode"/> is a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic).</para>
        /// <para>-or-</para>
        /// <para><paramref name="node"/> is a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic).</para>
        /// </exception>
        public void NodeAdded(object parentNode, object node)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));
            Always.RequiresNotNull(node, nameof(node));
        }
    }
}
