/*
 * Lists the subcondition names of a condition as leaf nodes, using only data already held by an
 * AEConditionBrowseNode, with no server call. BrowseLeaves reads the parent's condition element
 * and builds one AESubconditionBrowseNode per subcondition name. Each node carries the parent's
 * server descriptor, category ID, node descriptor and condition name. The class keeps no state,
 * produces no branches and cannot create nodes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Browsing
{
/// <summary>
/// OPC-A&amp;E subcondition browseable.
/// </summary>
/// <completionlist cref="AESubconditionBrowseable"/>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class AESubconditionBrowseable : IBrowseable
{
    #region IBrowseable Members

    public void BrowseBranches(object parentNode, object nodeFilter,
        out IEnumerable<object> branches, out IEnumerable<Exception> exceptions)
    {
        branches = Enumerable.Empty<object>();
        exceptions = Enumerable.Empty<Exception>();
    }

    public void BrowseLeaves(object parentNode, object nodeFilter,
        out IEnumerable<object> leaves, out IEnumerable<Exception> exceptions)
    {
        // If the parent is not a condition browse node, or it has no condition element, the result
        // is no leaves and no exception.
        leaves = Enumerable.Empty<object>();
        exceptions = Enumerable.Empty<Exception>();

        var conditionBrowseNode = parentNode as AEConditionBrowseNode;
        if (conditionBrowseNode == null)
            return;

        AEConditionElement conditionElement = conditionBrowseNode.ConditionElement;
        if (conditionElement == null)
            return;

        // One leaf is made per entry in SubconditionNames. For example, a condition with two
        // subcondition names gives two leaves that differ only in their last argument.
        leaves = conditionElement.SubconditionNames
            .Select(name =>
                new AESubconditionBrowseNode(conditionBrowseNode.ServerDescriptor,
                        conditionBrowseNode.CategoryId, conditionBrowseNode.NodeDescriptor, conditionElement.Name,
                        name))
            .ToList();
    }

    public void CreateNode(object parentNode, Type type, string name, out object node, out Exception exception)
    {
        // This always throws, which agrees with the empty addable-type lists.
        throw new ArgumentException(
            String.Format(CultureInfo.CurrentCulture, "Node of type '{0}' cannot be created by this OPC-A&E subcondition browseable.", type), nameof(type));
    }

    public IEnumerable<Type> GetAddableBranchTypes(object parentNode)
    {
        return Enumerable.Empty<Type>();
    }

    public IEnumerable<Type> GetAddableLeafTypes(object parentNode)
    {
        return Enumerable.Empty<Type>();
    }

    public void HasChildren(object parentNode, out bool parentHasBranches, out bool parentHasLeaves,
        out IEnumerable<Exception> exceptions)
    {
        // Subconditions never have children of their own, so branches are always reported as
        // absent.
        parentHasBranches = false;
        exceptions = Enumerable.Empty<Exception>();

        // Optimization
        var aeConditionElement = parentNode as AEConditionElement;
        // This checks for an AEConditionElement itself, not a browse node. For one with zero
        // subcondition names, parentHasLeaves is false; with one or more names, it is true.
        if (aeConditionElement != null)
        {
            parentHasLeaves = (aeConditionElement.SubconditionNames.Length > 0);
            return;
        }

        // For every other parent type, leaves are assumed possible without checking.
        parentHasLeaves = true;
    }

    public void InvalidateCache(object parentNode)
    {
    }

    public bool IsBranch(object parentNode, object node)
    {
        return false;
    }

    public bool IsLeaf(object parentNode, object node)
    {
        return node is AESubconditionBrowseNode;
    }

    public bool IsSelectable(object parentNode, object node)
    {
        return node is AESubconditionBrowseNode;
    }

    public bool MatchNode(object parentNode, object nodeA, object nodeB)
    {
        // Matching compares only the Name, so equal subcondition names under different conditions
        // match.
        AESubconditionBrowseNode aeSubconditionBrowseNodeA = nodeA as AESubconditionBrowseNode;
        AESubconditionBrowseNode aeSubconditionBrowseNodeB = nodeB as AESubconditionBrowseNode;
        return
            (aeSubconditionBrowseNodeA != null) &&
            (aeSubconditionBrowseNodeB != null) &&
            (aeSubconditionBrowseNodeA.Name == aeSubconditionBrowseNodeB.Name);
    }
    #endregion
}

} // namespace BriviNex.EasyOpc.AlarmsAndEvents.Browsing
