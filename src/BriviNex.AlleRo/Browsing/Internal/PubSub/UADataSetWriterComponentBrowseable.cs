/*
 * Plugs into the generic browsing framework to show one child branch under a dataset writer node:
 * the published dataset that the writer refers to. BrowseBranches asks the writer node for its
 * published dataset element, looks the element's name up in the PubSub configuration, and wraps
 * the result in a published dataset browse node that keeps back-links to the writer and
 * configuration nodes. The component has no leaves, cannot create nodes, keeps no cache, and
 * recognises its own nodes only by their runtime type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.PubSub.Configuration.Extensions;

namespace BriviNex.EasyOpc.UA.Browsing.Internal.PubSub;

/// <summary>
/// Has no fields, so one instance can serve any number of writer nodes.
/// </summary>
internal class UADataSetWriterComponentBrowseable : IBrowseable
{
    public void BrowseBranches(object parentNode, object? nodeFilter, out IEnumerable<object> branches, out IEnumerable<Exception> exceptions)
    {
        // These defaults mean a parent that is not a writer node gets no branches and no errors.
        branches = Enumerable.Empty<object>();
        exceptions = Enumerable.Empty<Exception>();

        if (parentNode is UADataSetWriterBrowseNode parentNodeTyped)
        {
            var publishedDataSetValueResult = parentNodeTyped.GetPublishedDataSetElement();
            // A failed lookup is handed back through exceptions instead of being thrown, and
            // branches stays empty.
            if (!publishedDataSetValueResult.Succeeded)
            {
                exceptions = new[] { publishedDataSetValueResult.Exception! };
                return;
            }
            var publishedDataSetElement = publishedDataSetValueResult.Value;
            var pubSubConfiguration = parentNodeTyped.PubSubConfiguration;
            var subpath = pubSubConfiguration.SearchPublishedDataSet(publishedDataSetElement.Name);
            // The back-links let the published dataset node, and the metadata node built beneath
            // it, reach the writer and configuration nodes they came from.
            branches = branches.AppendOne(new UAPublishedDataSetBrowseNode(pubSubConfiguration, subpath, publishedDataSetElement)
            {
                DataSetWriterBrowseNode = parentNodeTyped,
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
        // Always throws, which matches the empty addable-type lists below.
        throw new ArgumentException($"Node of type \"{type}\" cannot be created by this UA dataset writer component browseable.", nameof(type)).SetErrorId("BriviNex.{DA1B2269}");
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
        // Answers from the node type alone without resolving the published dataset, so it can
        // report branches that BrowseBranches then fails to produce.
        var hasBranches = parentNode is UADataSetWriterBrowseNode;
        parentHasBranches = hasBranches;
        parentHasLeaves = false;
        exceptions = Enumerable.Empty<Exception>();
    }

    public void InvalidateCache(object parentNode)
    {
    }

    public bool IsBranch(object? parentNode, object node)
    {
        return node is UAPublishedDataSetBrowseNode;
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
        // True when either node belongs here and both have the same exact runtime type, so two
        // published dataset nodes match whatever they wrap, while a dataset node and a writer node
        // never match.
        return (IsMyNode(parentNode, nodeA) || IsMyNode(parentNode, nodeB)) && (nodeA.GetType() == nodeB.GetType());
    }

    public void NodeAdded(object parentNode, object node)
    {
    }
}
