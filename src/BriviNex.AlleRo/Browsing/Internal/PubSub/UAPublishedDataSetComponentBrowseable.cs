/*
 * Continues the browse chain one level below the writer browseable: under a published dataset node
 * it shows a single branch for that dataset's metadata. BrowseBranches builds the metadata node
 * from the wrapped dataset's DataSetMetaData and passes down the writer, published dataset and
 * configuration back-links, so nodes further down can still reach every ancestor. There are no
 * leaves, node creation always fails, and ownership of a node is decided only by its runtime type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.EasyOpc.UA.Browsing.Internal.PubSub;

internal class UAPublishedDataSetComponentBrowseable : IBrowseable
{
    public void BrowseBranches(object parentNode, object? nodeFilter, out IEnumerable<object> branches, out IEnumerable<Exception> exceptions)
    {
        branches = Enumerable.Empty<object>();
        exceptions = Enumerable.Empty<Exception>();

        if (parentNode is UAPublishedDataSetBrowseNode parentNodeTyped)
        {
            // Reads the metadata straight off the wrapped dataset with no failure path, and copies
            // the writer link from the parent so the chain from writer to metadata stays
            // reachable.
            branches = branches.AppendOne(new UADataSetMetaDataBrowseNode(parentNodeTyped.Wrapped.DataSetMetaData)
            {
                DataSetWriterBrowseNode = parentNodeTyped.DataSetWriterBrowseNode,
                PublishedDataSetBrowseNode = parentNodeTyped,
                PubSubConfigurationBrowseNode = parentNodeTyped.PubSubConfigurationBrowseNode
            });
        }
    }

    public void BrowseLeaves(object parentNode, object? nodeFilter, out IEnumerable<object> leaves, out IEnumerable<Exception> exceptions)
    {
        leaves = Enumerable.Empty<object>();
        exceptions = Enumerable.Empty<Exception>();
    }
        
    public void CreateNode(object parentNode, Type type, string name, out object node, out Exception exception)
    {
        // Always throws, in line with the empty addable-type lists.
        throw new ArgumentException($"Node of type \"{type}\" cannot be created by this UA published dataset component browseable.", nameof(type)).SetErrorId("BriviNex.{BC673E25}");
    }

    public IEnumerable<Type> GetAddableBranchTypes(object parentNode, bool onlyUserAddable)
    {
        return Enumerable.Empty<Type>();
    }

    public IEnumerable<Type> GetAddableLeafTypes(object parentNode, bool onlyUserAddable)
    {
        return Enumerable.Empty<Type>();
    }

    public void HasChildren(object parentNode, out bool parentHasBranches, out bool parentHasLeaves, out IEnumerable<Exception> exceptions)
    {
        // Reports a branch for any published dataset node, since BrowseBranches always yields
        // exactly one for it.
        var hasBranches = parentNode is UAPublishedDataSetBrowseNode;
        parentHasBranches = hasBranches;
        parentHasLeaves = false;
        exceptions = Enumerable.Empty<Exception>();
    }

    public void InvalidateCache(object parentNode)
    {
    }

    public bool IsBranch(object? parentNode, object node)
    {
        return node is UADataSetMetaDataBrowseNode;
    }

    public bool IsLeaf(object? parentNode, object node)
    {
        return false;
    }

    public bool IsMyNode(object? parentNode, object node)
    {
        return IsLeaf(parentNode, node) || IsBranch(parentNode, node);
    }

    public bool IsSelectable(object parentNode, object node)
    {
        return true;
    }

    public bool MatchNode(object? parentNode, object nodeA, object nodeB)
    {
        // Uses the same rule as the writer browseable: either node must be owned here and both
        // must have identical runtime types, and the parent is never consulted.
        return (IsMyNode(parentNode, nodeA) || IsMyNode(parentNode, nodeB)) && (nodeA.GetType() == nodeB.GetType());
    }

    public void NodeAdded(object parentNode, object node)
    {
    }
}
