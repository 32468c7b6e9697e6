/*
 * Turns browse paths in Data Access node descriptors into item IDs before the wrapped client sees
 * them. Each browse name is resolved by browsing its parent level, starting from the root. Results
 * are cached per server, starting node and path, and failures are cached too.
 * TransformNodeDescriptor calls ResolveBrowsePath, which is memoized. On a cache miss it calls
 * InternalResolveBrowsePath, which recurses back through ResolveBrowsePath to get the parent. Each
 * browse also stores the item IDs of all sibling elements it returns, so later lookups under the
 * same parent need no further browsing.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Navigation;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Implementation;

internal class BrowsePathResolvingEasyDAClient : DelegatingEasyDAClient
{
    public BrowsePathResolvingEasyDAClient([NotNull] IEasyDAClient innerClient)
        : base(innerClient.PassThroughNonNull(nameof(innerClient)))
    {
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ElementsNotNull]
    [NotNull]
    private readonly Dictionary<(ServerDescriptor, NodeDescriptor, BrowsePath), ValueResult<string>> _itemIdResultDictionary = new();

    public override DANodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor, DANodeDescriptor parentNodeDescriptor, DABrowseParameters browseParameters)
    {
        // Delegates unchanged. InternalResolveBrowsePath browses through this method, so each
        // browse takes the same path as an outside call.
        return base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
    }

    protected override bool DoesTransformNodeDescriptor => true;

    protected override ValueResult<DANodeDescriptor> TransformNodeDescriptor(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
    {
        // Runs the base transformation first and works on its result. A failure from it is
        // returned without resolving anything.
        ValueResult<DANodeDescriptor> nodeDescriptorResult = base.TransformNodeDescriptor(serverDescriptor, nodeDescriptor);
        if (!nodeDescriptorResult.Succeeded)
            return nodeDescriptorResult;
        nodeDescriptor = nodeDescriptorResult.Value;

        // A descriptor that already has an item ID keeps it, even if it also has a browse path.
        if (nodeDescriptor.ItemId is not null)
            return ValueResult.Success(nodeDescriptor);

        BrowsePath browsePath = nodeDescriptor.BrowsePath;
        if (browsePath is null)
            return ValueResult.Success(nodeDescriptor);

        nodeDescriptor = nodeDescriptor.Flatten();
        ValueResult<string> itemIdResult = this.ResolveBrowsePath(serverDescriptor, nodeDescriptor.BrowsePathStartingNodeDescriptor, browsePath);
        if (!itemIdResult.Succeeded)
            return ValueResult.FromFailed<DANodeDescriptor>(itemIdResult);
        string itemId = itemIdResult.Value;

        // The new descriptor keeps the node path and browse path and adds the resolved item ID.
        return ValueResult.Success(new DANodeDescriptor(nodeDescriptor.NodePath, itemId, browsePath));
    }

    protected override bool WillTransformNodeDescriptor(DANodeDescriptor nodeDescriptor)
    {
        // Uses the same conditions under which TransformNodeDescriptor actually resolves a path.
        return nodeDescriptor.ItemId is null && nodeDescriptor.BrowsePath is not null;
    }

    [NotNull]
    private ValueResult<string> InternalResolveBrowsePath([NotNull] ServerDescriptor serverDescriptor,
        [CanBeNull] NodeDescriptor browsePathStartingNodeDescriptor, [NotNull] BrowsePath browsePath)
    {
        // An empty path ends the recursion, and its empty item ID is used as the root parent. For
        // example, the path A/B resolves A/B, then A, then the empty path; it browses under "" to
        // find A's item ID, then under A's item ID to find B.
        if (browsePath.IsEmpty)
            return ValueResult.Success(string.Empty);

        // Get ItemID of the parent
        BrowsePath parentBrowsePath = new(browsePath.BrowseNames.Take(browsePath.BrowseNames.Count - 1));
        ValueResult<string> parentItemIdResult = this.ResolveBrowsePath(serverDescriptor, browsePathStartingNodeDescriptor, parentBrowsePath);
        if (!parentItemIdResult.Succeeded)
            return parentItemIdResult;
        string parentItemId = parentItemIdResult.Value;

        string browseName = browsePath.BrowseNames.Last();
        DANodeDescriptor parentNodeDescriptor = new(parentItemId, parentBrowsePath);

        DANodeElementCollection nodeElements;
        try
        {
            nodeElements = this.BrowseNodes(serverDescriptor, parentNodeDescriptor,
                DABrowseParameters.Default);
        }
        catch (OpcException exception)
        {
            // Only the inner exception is kept as the failure. Through ResolveBrowsePath it is
            // then cached for this key.
            return ValueResult.Failure<string>(exception.InnerException);
        }

        // Records every element returned, not only the one being looked for, so sibling paths
        // resolve from the cache later.
        this.RecordNodeElements(serverDescriptor, parentNodeDescriptor, nodeElements);

        // Browse names are compared with string equality, which is case-sensitive; the first
        // matching element is used.
        DANodeElement nodeElement = nodeElements.FirstOrDefault(element => element.Name == browseName);
        if (nodeElement is null)
        {
            ExtendedCOMException exception = new($"Could not resolve OPC Data Access browse name \"{browseName}\" under parent browse path \"{parentBrowsePath}\" and parent item ID \"{parentItemId}\".",
                unchecked((int)0xC004903D), new XmlQualifiedName2("E_FAIL.0xC004903D", "http://opcfoundation.org/DataAccess/"));
            return ValueResult.Failure<string>(exception);
        }
        return ValueResult.Success(nodeElement.ItemId);
    }

    private void RecordNodeElements([NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor parentNodeDescriptor,
        [NotNull] [ElementsNotNull] DANodeElementCollection nodeElements)
    {
        BrowsePath parentBrowsePath = parentNodeDescriptor.BrowsePath;
        // Without a parent browse path there is no full child path to use as a key, so nothing is
        // recorded.
        if (parentBrowsePath is null)
            return;

        lock (this._serialize)
        {
            foreach (DANodeElement nodeElement in nodeElements)
            {
                BrowsePath browsePath = parentBrowsePath + nodeElement.Name;
                string itemId = nodeElement.ItemId;
                // Overwrites any earlier entry for the same key with a success.
                this._itemIdResultDictionary[(serverDescriptor, parentNodeDescriptor.BrowsePathStartingNodeDescriptor, browsePath)] = ValueResult.Success(itemId);
            }
        }
    }

    [NotNull]
    private ValueResult<string> ResolveBrowsePath([NotNull] ServerDescriptor serverDescriptor,
        [CanBeNull] NodeDescriptor browsePathStartingNodeDescriptor,
        [NotNull] BrowsePath browsePath)
    {
        // The lock is held through the whole recursive resolution, including the browse calls. C#
        // locks are re-entrant, so the nested calls on the same thread can enter again.
        lock (this._serialize)
        {
            (ServerDescriptor, NodeDescriptor, BrowsePath) key = (serverDescriptor, browsePathStartingNodeDescriptor, browsePath);
            if (!this._itemIdResultDictionary.TryGetValue(key, out ValueResult<string> itemIdResult))
            {
                itemIdResult = this.InternalResolveBrowsePath(serverDescriptor, browsePathStartingNodeDescriptor, browsePath);
                // The result is stored whether it succeeded or failed.
                this._itemIdResultDictionary[key] = itemIdResult;
            }
            return itemIdResult;
        }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly object _serialize = new();
}
