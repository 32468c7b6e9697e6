/*
 * Wraps an inner IEasyDAClient so that a node descriptor carrying only a browse path gains an item
 * ID before the call is delegated, and, when browsing OPC DA 1.0 servers, a descriptor carrying
 * only an item ID gains a browse path. A browse path is resolved to an item ID by browsing one
 * level at a time, starting at the root or at a starting node. An item ID is resolved to a browse
 * path only from pairs recorded out of earlier BrowseNodes results. Both directions share two
 * memory caches, keyed by a server descriptor with its categories set to All. When a storage
 * provider yields a writable directory, the caches are loaded from XML files when they are created
 * and saved on dispose if they changed.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Microsoft.Extensions.Caching.Memory;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Caching.Memory;
using BriviNex.BaseLib.Extensions.FileProviders;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Navigation;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.OperationModel.Generic.Internal;
using BriviNex.BaseLib.Persistence.Storage;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Internal
{
    /// <remarks>
    /// This class is not thread-safe.
    /// </remarks>
    [ComVisible(false)]
    public class BrowsePathOrItemIdResolvingEasyDAClient : DelegatingEasyDAClient
    {
        /// <summary>
        /// Delegates to the two-argument constructor with no storage provider, so the caches of
        /// this instance are never loaded from or saved to files.
        /// </summary>
        public BrowsePathOrItemIdResolvingEasyDAClient([NotNull] IEasyDAClient innerClient)
            : this(Always.PassThroughNonNull(innerClient, nameof(innerClient)), null)
        {
        }

        /// <summary>
        /// Lock object held by both resolve methods around their cache lookup. C# lock is reentrant
        /// on the same thread, so the recursive resolve of parent paths inside the cache factory
        /// does not deadlock.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly object _serialize = new();

        public BrowsePathOrItemIdResolvingEasyDAClient([NotNull] IEasyDAClient innerClient,
            [CanBeNull] IStorageProvider? cacheStorageProvider)
            : base(Always.PassThroughNonNull(innerClient, nameof(innerClient)))
        {
            // The cache factories are handed to the Initialize wrappers rather than called here,
            // and are reached through the cache properties' Value. The factories read
            // _cacheWritableDirectory, which is assigned just below.
            _initializeBrowsePathResultTypedMemoryCache = new Initialize<ITypedMemoryCache<(ServerDescriptor, string), ClosedValueResult<(DANodeDescriptor, BrowsePath)>>>(CreateBrowsePathResultMemoryCache);
            _initializeItemIdResultTypedMemoryCache = new Initialize<ITypedMemoryCache<(ServerDescriptor, DANodeDescriptor, BrowsePath), ClosedValueResult<string>>>(CreateItemIdResultMemoryCache);
            _cacheStorageProvider = cacheStorageProvider;
            // May be null, either because no provider was given or because
            // SafeGetWritableDirectory returned none. All load and save steps check for null and
            // are skipped in that case.
            _cacheWritableDirectory = _cacheStorageProvider?.SafeGetWritableDirectory();
        }

        [NotNull]
        private static ServerDescriptor EqualizeServerDescriptor([NotNull] ServerDescriptor serverDescriptor)
        {
            // Both caches are keyed by server descriptor, so the same server described with
            // different category sets must map to one key. The descriptor is copied with
            // ServerCategories set to All, which makes keys compare equal regardless of
            // categories. A descriptor that already has All is returned as is, without a copy.
            return serverDescriptor.ServerCategories == ServerCategories.All
                ? serverDescriptor
                : new ServerDescriptor(serverDescriptor)
                {
                    ServerCategories = ServerCategories.All,
                };
        }

        /// <summary>
        /// True only for BrowseNodes calls on a server whose categories include OPC DA 1.0. For
        /// example, a read operation never needs a browse path here.
        /// </summary>
        private static bool NeedsBrowsePath([NotNull] string operationName, [NotNull] ServerDescriptor serverDescriptor)
        {
            // The logic is as follows:
            // - If the server has categorization, determine the browse path only on OPC DA 1.0.
            // - If the server does not have categorization, determine the browse path on all servers that do not have OPC DA categorization, for example OPC UA, A&E, etc.
            return operationName == nameof(IEasyDAClient.BrowseNodes) && serverDescriptor.ServerCategories.OpcDataAccess10;
        }

        /// <summary>
        /// Worked cases: a read on any server gives true, because the operation is not BrowseNodes.
        /// BrowseNodes on a server with DA 1.0 and DA 2.0 also gives true. BrowseNodes on a server
        /// with only DA 1.0 gives false.
        /// </summary>
        private static bool NeedsItemId([NotNull] string operationName, [NotNull] ServerDescriptor serverDescriptor)
        {
            // This means that the item ID is needed unless we are browsing a server that only supports OPC DA 1.0.
            // The logic is as follows:
            // - If the server has categorization, determine the item IDs on all servers except OPC DA 1.0-only.
            // - If the server does not have categorization, determine the item IDs on all servers that do not have OPC DA categorization, for example OPC UA, A&E, etc.
            return operationName != nameof(IEasyDAClient.BrowseNodes) || serverDescriptor.ServerCategories.OpcDataAccess20 || serverDescriptor.ServerCategories.OpcDataAccess30 || serverDescriptor.ServerCategories.OpcXmlDataAccess10;
        }

        public override DANodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor, DANodeDescriptor parentNodeDescriptor,
            DABrowseParameters browseParameters)
        {
            Always.RequiresNotNull(serverDescriptor);
            Always.RequiresNotNull(parentNodeDescriptor);
            Always.RequiresNotNull(browseParameters);

            // The base call has already run the parent descriptor through TransformNodeDescriptor,
            // so the browse results are recorded against the descriptor the caller passed in.
            var elements = base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
            // We only need this if both the browse path and the item ID transformation can be performed.
            if (RecordBrowseNodesResults)
            {
                // Records each returned element as an item ID ↔ browse path pair. This is the only
                // way ResolveItemIdToBrowsePath can succeed for a non-empty item ID.
                RecordNodeElements(serverDescriptor, parentNodeDescriptor, elements);
            }
            return elements;
        }

        /// <inheritdoc/>
        protected override bool DoesTransformNodeDescriptor => true;

        protected override void InnerDispose(bool disposing)
        {
            // Base disposal runs first. The caches are then written out only when a writable
            // directory exists and the matching dirty flag was set after the cache was loaded.
            base.InnerDispose(disposing);

            if (_cacheWritableDirectory != null)
            {
                if (_browsePathResultTypedMemoryCacheDirty)
                {
                    // The file names here must match those used by
                    // CreateBrowsePathResultMemoryCache, or the saved cache would not be loaded
                    // again. TrySave reports failure through its result rather than an exception,
                    // and that result is ignored here.
                    BrowsePathResultTypedMemoryCache.TrySave(_cacheWritableDirectory.GetWritableFileInfo("BrowsePathResultTypedMemoryCache.xml"));
                }
                if (_itemIdResultTypedMemoryCacheDirty)
                {
                    ItemIdResultTypedMemoryCache.TrySave(_cacheWritableDirectory.GetWritableFileInfo("ItemIdResultTypedMemoryCache.xml"));
                }
            }
        }

        protected override ValueResult<DANodeDescriptor> 
            TransformNodeDescriptor(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor, string operationName)
        {
            Always.RequiresNotNull(serverDescriptor);
            Always.RequiresNotNull(nodeDescriptor);
            Always.RequiresNotNull(operationName);
            Always.RequiresState(this.DoesTransformNodeDescriptor);

            // Lets the base class transform the descriptor first. Any base failure is passed on
            // unchanged, and resolution works on the base's output.
            var nodeDescriptorResult = base.TransformNodeDescriptor(serverDescriptor, nodeDescriptor, operationName);
            if (!nodeDescriptorResult.Succeeded)
            {
                return nodeDescriptorResult;
            }
            nodeDescriptor = nodeDescriptorResult.Value;

            var itemId = nodeDescriptor.ItemId;
            var browsePath = nodeDescriptor.BrowsePath;
            // Only one direction is filled per call: if the item ID branch applies, it returns,
            // and the browse path branch is never reached.
            if (itemId == null && browsePath != null && NeedsItemId(operationName, serverDescriptor))
            {
                // Flattening leaves a descriptor with BrowsePath set, as the assertion checks. Its
                // starting node and path become the key for the item ID cache.
                nodeDescriptor = nodeDescriptor.Flatten();
                Debug.Assert(nodeDescriptor.BrowsePath != null);
                var itemIdResult = this.ResolveBrowsePathToItemId(serverDescriptor,
                    nodeDescriptor.BrowsePathStartingNodeDescriptor,
                       nodeDescriptor.BrowsePath);
                if (!itemIdResult.Succeeded)
                {
                    // A failed resolution is not an error for the caller. The flattened descriptor
                    // is returned as a success without an item ID, and the call proceeds with the
                    // browse path alone.
                    return ValueResult.Success(nodeDescriptor);
                }
                itemId = itemIdResult.Value;

                // The copy keeps the flattened starting node and browse path and adds the resolved
                // item ID, so the descriptor then carries both.
                return ValueResult.Success(new DANodeDescriptor(nodeDescriptor)
                {
                    ItemId = itemId,
                });
            }

            if (browsePath == null && itemId != null && NeedsBrowsePath(operationName, serverDescriptor))
            {
                // For a non-empty item ID, this succeeds only if an earlier BrowseNodes recorded
                // that item. Otherwise the fallback fails and the failure stays cached for one
                // minute.
                var browsePathResult = this.ResolveItemIdToBrowsePath(serverDescriptor, itemId);
                if (!browsePathResult.Succeeded)
                {
                    // As with the item ID branch, failure leaves the descriptor as it was and
                    // still reports success.
                    return ValueResult.Success(nodeDescriptor);
                }
                var (browsePathStartingNodeDescriptor, browsePath2) = browsePathResult.Value;
                // The starting node and browse path come as a pair from the cache. The starting
                // node is null for paths recorded from the root.
                return ValueResult.Success(new DANodeDescriptor(nodeDescriptor)
                {
                    BrowsePathStartingNodeDescriptor = browsePathStartingNodeDescriptor,
                    BrowsePath = browsePath2
                });
            }

            // Reached when the descriptor already has both identifiers, has neither, or the
            // missing one is not needed for this operation and server.
            return ValueResult.Success(nodeDescriptor);
        }

        /// <inheritdoc/>
        protected override bool WillTransformNodeDescriptor(ServerDescriptor serverDescriptor,
            DANodeDescriptor nodeDescriptor, string operationName)
        {
            Always.RequiresNotNull(serverDescriptor);
            Always.RequiresNotNull(nodeDescriptor);
            Always.RequiresNotNull(operationName);

            // The logic is as follows:
            // - If both item ID and browse path are null or both are not null, nothing is to be done.
            // - If the item ID is null and it is needed, do the transformation.
            // - If the browse path is null and it is needed, do the transformation.
            // Otherwise, do not.

            if (nodeDescriptor.HasNodeId == nodeDescriptor.HasBrowsePath)
            {
                // This check uses HasNodeId and HasBrowsePath. The checks below use ItemId and
                // BrowsePath.
                return false;
            }
            if (nodeDescriptor.ItemId == null && NeedsItemId(operationName, serverDescriptor))
            {
                return true;
            }
            if (nodeDescriptor.BrowsePath == null && NeedsBrowsePath(operationName, serverDescriptor))
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Map from a server descriptor and a browse path to the result of the browse path resolving operation.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ITypedMemoryCache<(ServerDescriptor, string), ClosedValueResult<(DANodeDescriptor, BrowsePath)>>
            BrowsePathResultTypedMemoryCache => _initializeBrowsePathResultTypedMemoryCache.Value;

        /// <summary>
        /// Map from a server descriptor and a browse path starting node descriptor and a browse path to the result of the item ID resolving operation.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ITypedMemoryCache<(ServerDescriptor, DANodeDescriptor, BrowsePath), ClosedValueResult<string>>
            ItemIdResultTypedMemoryCache => _initializeItemIdResultTypedMemoryCache.Value;

        /// <summary>
        /// Set by the observer callback on the browse path cache. It is cleared after loading, and
        /// is read on dispose to decide whether to save.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _browsePathResultTypedMemoryCacheDirty;
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IStorageProvider _cacheStorageProvider;
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IWritableDirectory? _cacheWritableDirectory;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Initialize<ITypedMemoryCache<(ServerDescriptor, string), ClosedValueResult<(DANodeDescriptor, BrowsePath)>>> _initializeBrowsePathResultTypedMemoryCache;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Initialize<ITypedMemoryCache<(ServerDescriptor, DANodeDescriptor, BrowsePath), ClosedValueResult<string>>> _initializeItemIdResultTypedMemoryCache;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _itemIdResultTypedMemoryCacheDirty;

        /// <summary>
        /// Constant true, so BrowseNodes always records its results.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool RecordBrowseNodesResults => true;

        [NotNull]
        private ITypedMemoryCache<(ServerDescriptor, string), ClosedValueResult<(DANodeDescriptor, BrowsePath)>>
            CreateBrowsePathResultMemoryCache()
        {
            // The Observe callback marks the cache dirty when the observed cache reports a change.
            // That lets dispose skip writing a file when nothing was added.
            var memoryCache = new MemoryCache(new MemoryCacheOptions()).AsTyped<(ServerDescriptor, string),
                ClosedValueResult<(DANodeDescriptor, BrowsePath)>>().Observe((_) =>
            {
                _browsePathResultTypedMemoryCacheDirty = true;
            });
            if (_cacheWritableDirectory != null)
            {
                // A missing or unreadable file is left to TryLoad, and the cache then starts
                // empty.
                memoryCache.TryLoad(_cacheWritableDirectory.GetWritableFileInfo("BrowsePathResultTypedMemoryCache.xml"));
            }
            // Cleared after loading, so whatever the observer flagged while entries were loaded
            // does not count as a change. Only later entries lead to a save.
            _browsePathResultTypedMemoryCacheDirty = false;
            return memoryCache;
        }

        [NotNull]
        private ITypedMemoryCache<(ServerDescriptor, DANodeDescriptor, BrowsePath), ClosedValueResult<string>>
            CreateItemIdResultMemoryCache()
        {
            // Same pattern as the browse path cache, but feeding
            // _itemIdResultTypedMemoryCacheDirty and the item ID file.
            var memoryCache = new MemoryCache(new MemoryCacheOptions()).AsTyped<(ServerDescriptor, DANodeDescriptor, BrowsePath), ClosedValueResult<string>>().Observe((_) =>
            {
                _itemIdResultTypedMemoryCacheDirty = true;
            });
            if (_cacheWritableDirectory != null)
            {
                memoryCache.TryLoad(_cacheWritableDirectory.GetWritableFileInfo("ItemIdResultTypedMemoryCache.xml"));
            }
            _itemIdResultTypedMemoryCacheDirty = false;
            return memoryCache;
        }

        [NotNull]
        private ClosedValueResult<string> InternalResolveBrowsePathToItemId([NotNull] ServerDescriptor serverDescriptor,
            [CanBeNull] DANodeDescriptor browsePathStartingNodeDescriptor, [NotNull] BrowsePath browsePath)
        {
            // Special case: empty browse path to the root, or to the starting node itself
            if (browsePath.IsEmpty)
            {
                // Ends the recursion below. Example: with no starting node, the path A/B/C
                // resolves A/B, then A, then the empty path, which yields an empty string as the
                // parent item ID for A.
                return ValueResult.ClosedSuccess(browsePathStartingNodeDescriptor?.ItemId ?? string.Empty);
            }

            // Count is at least 1 here, because the empty case returned above. The parent is the
            // path with its last name removed, so A/B/C gives A/B.
            var parentBrowsePath = new BrowsePath(browsePath.BrowseNames.Take(browsePath.BrowseNames.Count - 1));
            // This goes through the cached, locked ResolveBrowsePathToItemId, not the internal
            // method. Each prefix level is therefore looked up once and reused by sibling paths.
            var parentItemIdResult = ResolveBrowsePathToItemId(serverDescriptor,
                browsePathStartingNodeDescriptor, parentBrowsePath);
            if (!parentItemIdResult.Succeeded)
            {
                // A failure at any ancestor level stops resolution. It is returned as is, so the
                // deepest failing level's error reaches the caller.
                return (parentItemIdResult);
            }
            var parentItemId = parentItemIdResult.Value;

            var browseName = browsePath.BrowseNames.Last();

            // The parent descriptor carries both the resolved item ID and the parent browse path.
            // Recording the browse results against it therefore gets a browse path directly,
            // without a reverse lookup.
            var parentNodeDescriptor = new DANodeDescriptor(parentItemId, parentBrowsePath);
            DANodeElementCollection browseNodesResult;
            try
            {
                // Calls base.BrowseNodes, not this class's override, with default browse
                // parameters. The level's results are instead recorded explicitly on the next
                // line.
                browseNodesResult = base.BrowseNodes(serverDescriptor, parentNodeDescriptor, DABrowseParameters.Default);
            }
            catch (OpcException exception)
            {
                // An OpcException becomes a closed failure carrying its inner exception, so the
                // error is cached instead of thrown.
                return ValueResult.ClosedFailure<string>(exception.InnerException);
            }
            // Recording every sibling at this level fills both caches. A later lookup of a sibling
            // path or its item ID needs no further browsing.
            RecordNodeElements(serverDescriptor, parentNodeDescriptor, browseNodesResult);
            // Matches on exact Name equality. If several elements share the name, the first
            // returned one wins.
            var nodeElement = browseNodesResult.FirstOrDefault(element => element.Name == browseName);
            if (nodeElement == null)
            {
                // No child has the requested name, so the failure names the browse name, the
                // parent path and the parent item ID. The caller caches this failure for one
                // minute.
                return ValueResult.ClosedFailure<string>(
                    new ExtendedCOMException($"Could not resolve OPC Data Access browse name \"{browseName}\" under parent browse path \"{parentBrowsePath}\" and parent item ID \"{parentItemId}\".",
                        unchecked((int)0xC004903D), new XmlQualifiedName2("E_FAIL.0xC004903D", "http://opcfoundation.org/DataAccess/")));
            }
            return ValueResult.ClosedSuccess(nodeElement.ItemId);
        }
#nullable disable
        [NotNull]
        private ClosedValueResult<(DANodeDescriptor, BrowsePath)> InternalResolveItemIdToBrowsePath(
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] string itemId)
        {
            // Special case: empty item ID to the root
            if (string.IsNullOrEmpty(itemId))
            {
                // A null or empty item ID maps to the root browse path with no starting node.
                return (ValueResult.ClosedSuccess((browsePathStartingNodeDescriptor: (DANodeDescriptor) null, BrowsePath.Root)));
            }

            // Only reached on a cache miss. A non-empty item ID not recorded by RecordNodeElements
            // always fails here, and the lookup is retried once the one-minute expiry ends.
            return (ValueResult.ClosedFailure<(DANodeDescriptor, BrowsePath)>(
                new CustomException($"Could not resolve OPC Data Access item ID \"{itemId}\" to a browse path.")
                    .SetErrorId("BriviNex.{2C4D4BF8}")
            ));
        }
#nullable restore
        private void RecordNodeElements([NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor parentNodeDescriptor, [ItemNotNull] [NotNull] DANodeElementCollection nodeElements)
        {
            // Determine the browse path for the node elements.
            ClosedValueResult<(DANodeDescriptor, BrowsePath)> parentNodeBrowsePathResult;
            // The parent's own browse path is needed to build each child's path. Without one, it
            // is looked up from the parent item ID, which may fail.
            if (parentNodeDescriptor.BrowsePath == null)
            {
                if (parentNodeDescriptor.ItemId == null)
                {
                    // With neither item ID nor browse path there is no key to record under, so
                    // nothing is stored.
                    return;
                }
                parentNodeBrowsePathResult = this.ResolveItemIdToBrowsePath(serverDescriptor, parentNodeDescriptor.ItemId);
            }
            else
            {
                parentNodeBrowsePathResult = ValueResult.ClosedSuccess((parentNodeDescriptor.BrowsePathStartingNodeDescriptor, parentNodeDescriptor.BrowsePath));
            }

            foreach (var nodeElement in nodeElements)
            {
                var itemId = nodeElement.ItemId;

                // Determine what path the parent node is part of, if any.

                var nodeElementBrowsePathResult = parentNodeBrowsePathResult.Succeeded ? ValueResult.ClosedSuccess((parentNodeBrowsePathResult.Value.Item1, parentNodeBrowsePathResult.Value.Item2 + nodeElement.Name)) : parentNodeBrowsePathResult;

                var equalizedServerDescriptor = EqualizeServerDescriptor(serverDescriptor);
                // Record the fact that the item ID and the browse name belong together.
                BrowsePathResultTypedMemoryCache.Set((equalizedServerDescriptor, itemId), nodeElementBrowsePathResult, new MemoryCacheEntryOptions() { Size = 1 });

                if (nodeElementBrowsePathResult.Succeeded)
                {
                    // Save the inverse definition as well.
                    var (browsePathStartingNodeDescriptor, browsePath) = nodeElementBrowsePathResult.Value;

                    // The inverse entry is written only on success, so the item ID cache never
                    // receives failures from recording.
                    ItemIdResultTypedMemoryCache.Set((equalizedServerDescriptor, browsePathStartingNodeDescriptor, browsePath),
                        ValueResult.ClosedSuccess(itemId), new MemoryCacheEntryOptions() { Size = 1 });
                }
            }
        }

        [NotNull]
        private ClosedValueResult<string> ResolveBrowsePathToItemId([NotNull] ServerDescriptor serverDescriptor, [CanBeNull] DANodeDescriptor browsePathStartingNodeDescriptor,
            [NotNull] BrowsePath browsePath)
        {
            var equalizedServerDescriptor = EqualizeServerDescriptor(serverDescriptor);
            // Because of recursion in InternalResolveBrowsePathToItemId, it is necessary to lock here in prospective multi-threaded use.
            lock (this._serialize)
            {
                // The key uses the equalized server descriptor, but the original descriptor is
                // passed to the factory. The actual browsing still sees the server's real
                // categories.
                return ItemIdResultTypedMemoryCache.GetOrCreateNotNull((equalizedServerDescriptor, browsePathStartingNodeDescriptor, browsePath), (entry) =>
                {
                    // Each item entry has size of 1 item.
                    entry.SetSize(1);

                    var result = InternalResolveBrowsePathToItemId(serverDescriptor, browsePathStartingNodeDescriptor, browsePath);
                    if (!result.Succeeded)
                    {
                        // Successful results stay with no expiry set. Failures expire after one
                        // minute, so a path that appears later on the server can be resolved
                        // again.
                        entry.SetAbsoluteExpiration(TimeSpan.FromMinutes(1));
                    }
                    return result;
                });
            }
        }

        [NotNull]
        private ClosedValueResult<(DANodeDescriptor, BrowsePath)> ResolveItemIdToBrowsePath([NotNull] ServerDescriptor serverDescriptor, [NotNull] string itemId)
        {
            var equalizedServerDescriptor = EqualizeServerDescriptor(serverDescriptor);
            lock (this._serialize)
            {
                // On a miss, only the root case can succeed. All other hits come from entries
                // written by RecordNodeElements.
                return BrowsePathResultTypedMemoryCache.GetOrCreateNotNull((equalizedServerDescriptor, itemId), (entry) =>
                {
                    // Each item entry has size of 1 item.
                    entry.SetSize(1);

                    var result = InternalResolveItemIdToBrowsePath(serverDescriptor, itemId);
                    if (!result.Succeeded)
                    {
                        // A failed lookup is kept for one minute. Until then, repeated requests
                        // for an unrecorded item ID get the cached failure, unless
                        // RecordNodeElements overwrites the entry first.
                        entry.SetAbsoluteExpiration(TimeSpan.FromMinutes(1));
                    }
                    return result;
                });
            }
        }
    }
#nullable disable
}
