using System;
using System.Diagnostics;
using System.Linq;
using JetBrains.Annotations;
using Microsoft.Extensions.Caching.Memory;
using BriviNex.BaseLib.Annotations;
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

namespace BriviNex.EasyOpc.DataAccess.Implementation
{
    /// <summary>
    /// OPC Data Access. Wraps an existing <see cref="IEasyDAClient"/> and automatically resolves value between
    /// browse paths and item IDs.
    /// </summary>
    /// <preliminary/>
    internal class BrowsePathOrItemIdResolvingEasyDAClient : DelegatingEasyDAClient
    {
        #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="innerClient">
        /// The existing <see cref="IEasyDAClient"/> instance to be wrapped.
        /// </param>
        public BrowsePathOrItemIdResolvingEasyDAClient([NotNull] IEasyDAClient innerClient)
            : this(Always.PassThroughNonNull(innerClient, nameof(innerClient)), null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="innerClient">
        /// The existing <see cref="IEasyDAClient"/> instance to be wrapped.
        /// </param>
        /// <param name="cacheStorageProvider">
        /// The storage provider for saving and loading the low-level persistence cache.
        /// Can be <see langword="null"/>, in which case the cache is not persisted.
        /// </param>
        public BrowsePathOrItemIdResolvingEasyDAClient([NotNull] IEasyDAClient innerClient, [CanBeNull] IStorageProvider cacheStorageProvider)
            : base(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
        {
            // The caches are created lazily, on first use, and loading from storage happens at
            // that point, not in the constructor.
            _initializeBrowsePathResultTypedMemoryCache =
                new(CreateBrowsePathResultMemoryCache);
            _initializeItemIdResultTypedMemoryCache =
                new(CreateItemIdResultMemoryCache);
            // When this is null, the caches are neither loaded nor saved and live only in memory.
            _cacheStorageProvider = cacheStorageProvider;
        }

        #endregion

        #region Overridden instance methods

        /// <summary>
        /// Browses hierarchical items starting at the specified node.
        /// </summary>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="parentNodeDescriptor">
        /// Descriptor of node specifying where the browsing should start. Can be
        /// <see langword="null"/> in which case the root node will be assumed.
        /// </param>
        /// <param name="browseParameters">
        /// Extra parameters for the browsing.
        /// </param>
        /// <returns></returns>
        public override DANodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor, DANodeDescriptor parentNodeDescriptor, DABrowseParameters browseParameters)
        {
            var nodeElementCollection = base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
            // Every browse result seeds both caches, so later lookups of those children need no
            // further browse.
            if (RecordBrowseNodesResults && parentNodeDescriptor != null)
                RecordNodeElements(serverDescriptor, parentNodeDescriptor, nodeElementCollection);
            return nodeElementCollection;
        }

        #endregion

        #region Overridden protected methods

        /// <summary>
        /// Flag indicating whether the <see cref="TransformNodeDescriptor"/> method does any actual transformation of
        /// <see cref="DANodeDescriptor"/> object values.
        /// </summary>
        /// <returns>
        /// Returns the overridden value of <see langword="true"/>.
        /// </returns>
        protected override bool DoesTransformNodeDescriptor
        {
            // Always true, so the delegating base always calls TransformNodeDescriptor.
            get { return true; }
        }

        /// <summary>
        /// Performs the cleanup part of the <see cref="Dispose()"/> method.
        /// </summary>
        /// <param name="disposing">
        /// Indicates whether managed objects also should be disposed.
        /// </param>
        protected override void InnerDispose(bool disposing)
        {
            // The base cleanup runs first and the caches are saved afterwards. Reading the cache
            // properties here creates and loads a cache if it was never used, only for it to be
            // saved again.
            base.InnerDispose(disposing);

            // Save the low-level caches, if appropriate
            if (_cacheStorageProvider != null)
            {
                // The file names must match the ones used to load in the two Create methods.
                IWritableDirectory writableDirectory = _cacheStorageProvider.GetWritableDirectory();
                BrowsePathResultTypedMemoryCache.TrySave(
                    writableDirectory.GetWritableFileInfo("BrowsePathResultTypedMemoryCache.xml"));
                ItemIdResultTypedMemoryCache.TrySave(
                    writableDirectory.GetWritableFileInfo("ItemIdResultTypedMemoryCache.xml"));
            }
        }

        /// <summary>
        /// Transforms a node descriptor for use in a specific sub-client.
        /// </summary>
        /// <param name="serverDescriptor">Server descriptor that applies to the node descriptor.</param>
        /// <param name="nodeDescriptor">The node descriptor.</param>
        /// <param name="operationName">Operation name (when provided, may help with transformations).</param>
        /// <returns>
        /// Returns the transformation operation result.
        /// </returns>
        protected override ValueResult<DANodeDescriptor> TransformNodeDescriptor(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor, string operationName)
        {
            // Let the base do its thing first
            var nodeDescriptorResult = base.TransformNodeDescriptor(serverDescriptor, nodeDescriptor, operationName);
            // A failure from the base transform is returned unchanged, and the resolution below is
            // skipped.
            if (!nodeDescriptorResult.Succeeded)
                return nodeDescriptorResult;

            nodeDescriptor = nodeDescriptorResult.Value;
            var itemId = nodeDescriptor.ItemId;
            var browsePath = nodeDescriptor.BrowsePath;

            // Resolve the item ID if appropriate
            if (itemId == null && browsePath != null && NeedsItemId(operationName, serverDescriptor))
            {
                // Flattening is done before resolving, so the starting node passed to the resolver
                // and kept in the result is the flattened one.
                nodeDescriptor = nodeDescriptor.Flatten();
                var itemIdResult = ResolveBrowsePathToItemId(serverDescriptor, nodeDescriptor.BrowsePathStartingNodeDescriptor, nodeDescriptor.BrowsePath);
                // A failed resolution is not an error here. The descriptor passes through
                // unchanged and the inner client reports whatever it finds.
                if (!itemIdResult.Succeeded)
                    return ValueResult.Success(nodeDescriptor);  // Just use as-is

                itemId = itemIdResult.Value;
                return ValueResult.Success(new DANodeDescriptor(nodeDescriptor) { ItemId = itemId });
            }

            // Resolve the browse path if appropriate
            if (browsePath == null && itemId != null && NeedsBrowsePath(operationName, serverDescriptor))
            {
                var browsePathResult = ResolveItemIdToBrowsePath(serverDescriptor, itemId);
                // As above, a failure passes the descriptor through unchanged.
                if (!browsePathResult.Succeeded)
                    return ValueResult.Success(nodeDescriptor);  // Just use as-is

                // Since we now know there are no parent descriptor objects, we can reset the starting point
                var browsePathStartingNodeDescriptor = browsePathResult.Value.Item1;
                browsePath = browsePathResult.Value.Item2;
                return ValueResult.Success(new DANodeDescriptor(nodeDescriptor) { BrowsePathStartingNodeDescriptor = browsePathStartingNodeDescriptor, BrowsePath = browsePath });
            }

            // No transformation required
            return ValueResult.Success(nodeDescriptor);
        }

        /// <summary>
        /// Determines whether the <see cref="TransformNodeDescriptor"/> method will do any actual transformation to the specified node descriptor.
        /// </summary>
        /// <param name="serverDescriptor">Server descriptor that applies to the node descriptor.</param>
        /// <param name="nodeDescriptor">The node descriptor.</param>
        /// <param name="operationName">Operation name (when provided, may help with transformations).</param>
        /// <returns>
        /// Returns <see langword="true"/> if the transformation will occur, <see langword="false"/> if not.
        /// </returns>
        protected override bool WillTransformNodeDescriptor(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor, string operationName)
        {
            // If both are absent, or both are present, that is an error; we will not attempt anything, and leave it for
            // the client to complain, since the logic in both directions depends on a presence of only one.
            if (nodeDescriptor.HasNodeId == nodeDescriptor.HasBrowsePath)
                return false;

            // Resolve the item ID if appropriate
            if (nodeDescriptor.ItemId == null && NeedsItemId(operationName, serverDescriptor))
                return true;

            // Resolve the browse path if appropriate
            if (nodeDescriptor.BrowsePath == null && NeedsBrowsePath(operationName, serverDescriptor))
                return true;

            // No transformation required
            return false;
        }

        #endregion

        #region Private methods

        [NotNull]
        private static ServerDescriptor EqualizeServerDescriptor([NotNull] ServerDescriptor serverDescriptor)
        {
            // Setting every category makes descriptors that differ only in categories map to one
            // cache key, so results are shared across categories.
            if (serverDescriptor.ServerCategories != ServerCategories.All)
                return new ServerDescriptor(serverDescriptor) { ServerCategories = ServerCategories.All };
            return serverDescriptor;
        }

        private static bool NeedsBrowsePath([NotNull] string operationName, [NotNull] ServerDescriptor serverDescriptor)
        {
            // A browse path is wanted only for BrowseNodes on a server flagged as Data Access 1.0.
            return operationName == "BrowseNodes" && serverDescriptor.ServerCategories.OpcDataAccess10;
        }

        private static bool NeedsItemId([NotNull] string operationName, [NotNull] ServerDescriptor serverDescriptor)
        {
            // Every operation other than BrowseNodes needs an item ID. BrowseNodes needs one only
            // on 2.0, 3.0 or XML-DA servers.
            if (operationName != "BrowseNodes")
                return true;
            return serverDescriptor.ServerCategories.OpcDataAccess20 || serverDescriptor.ServerCategories.OpcDataAccess30 || serverDescriptor.ServerCategories.OpcXmlDataAccess10;
        }

        #endregion

        #region Fields

        [CanBeNull] private readonly IStorageProvider _cacheStorageProvider;

        #endregion

        #region Cache management

        /// <summary>
        /// One lock serializes all resolutions. The Internal methods rely on it and must only be
        /// reached through the Resolve methods.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly object _serialize = new object();

        /// <summary>
        /// This is a two-level cache; there is a low-level cache for raw browsing operation results
        /// and other caches (this one) for deriving objects from the low-level cache. The other reason
        /// for doing this is that we need to <see cref="M:ToArray"/> the browsing operations, and that
        /// would have made this not a read-only cache.
        /// </summary>
        /// <remarks>
        /// Initialize object for memory cache
        /// </remarks>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Initialize<ITypedMemoryCache<(ServerDescriptor ServerDescriptor, string ItemId), ClosedValueResult<(DANodeDescriptor BrowsePathStartingNodeDescriptor, BrowsePath BrowsePath)>>> _initializeBrowsePathResultTypedMemoryCache;
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Initialize<ITypedMemoryCache<(ServerDescriptor ServerDescriptor, DANodeDescriptor BrowsePathStartingNodeDescriptor, BrowsePath BrowsePath), ClosedValueResult<string>>> _initializeItemIdResultTypedMemoryCache;

        /// <summary>
        /// Always true, so every call to the public BrowseNodes records its results.
        /// </summary>
        private bool RecordBrowseNodesResults
        {
            get { return true; }
        }

        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ITypedMemoryCache<(ServerDescriptor ServerDescriptor, string ItemId), ClosedValueResult<(DANodeDescriptor BrowsePathStartingNodeDescriptor, BrowsePath BrowsePath)>>
        BrowsePathResultTypedMemoryCache => _initializeBrowsePathResultTypedMemoryCache.Value;

        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ITypedMemoryCache<(ServerDescriptor ServerDescriptor, DANodeDescriptor BrowsePathStartingNodeDescriptor, BrowsePath BrowsePath), ClosedValueResult<string>>
        ItemIdResultTypedMemoryCache => _initializeItemIdResultTypedMemoryCache.Value;


        [NotNull]
        private ITypedMemoryCache<(ServerDescriptor ServerDescriptor, string ItemId), ClosedValueResult<(DANodeDescriptor BrowsePathStartingNodeDescriptor, BrowsePath BrowsePath)>>
        CreateBrowsePathResultMemoryCache()
        {
            var result = new AdaptedTypedMemoryCache<(ServerDescriptor ServerDescriptor, string ItemId), ClosedValueResult<(DANodeDescriptor BrowsePathStartingNodeDescriptor, BrowsePath BrowsePath)>>(
                new MemoryCache(new MemoryCacheOptions { })
            );
            if (_cacheStorageProvider != null)
            {
                // The load result is ignored; a missing or unreadable file leaves the cache empty.
                result.TryLoad(_cacheStorageProvider.GetWritableDirectory().GetWritableFileInfo(@"BrowsePathResultTypedMemoryCache.xml"));
            }

            return result;
        }

        [NotNull]
        private ITypedMemoryCache<(ServerDescriptor ServerDescriptor, DANodeDescriptor BrowsePathStartingNodeDescriptor, BrowsePath BrowsePath), ClosedValueResult<string>>
        CreateItemIdResultMemoryCache()
        {
            var result = new AdaptedTypedMemoryCache<(ServerDescriptor ServerDescriptor, DANodeDescriptor BrowsePathStartingNodeDescriptor, BrowsePath BrowsePath), ClosedValueResult<string>>(
                new MemoryCache(new MemoryCacheOptions { })
            );
            if (_cacheStorageProvider != null)
            {
                result.TryLoad(_cacheStorageProvider.GetWritableDirectory().GetWritableFileInfo(@"ItemIdResultTypedMemoryCache.xml"));
            }

            return result;
        }

        // NOTE: Assumes serialized access.
        [NotNull]
        private ClosedValueResult<string> InternalResolveBrowsePathToItemId([NotNull] ServerDescriptor serverDescriptor, [CanBeNull] DANodeDescriptor browsePathStartingNodeDescriptor, [NotNull] BrowsePath browsePath)
        {
            // Recursion ends here: a null starting node with an empty path is the root, whose item
            // ID is the empty string. A non-null starting node with an empty path is the starting
            // node itself.
            if (browsePath.IsEmpty)
                return ValueResult.ClosedSuccess(browsePathStartingNodeDescriptor?.ItemId ?? string.Empty);

            // We need to browse one level up, and then extract our node.
            // First, resolve the parent browse path and parent nodes.
            var parentBrowsePath = new BrowsePath(browsePath.BrowseNames.Take(browsePath.BrowseNames.Count - 1));

            // Resolves the parent through the cached entry point, so each prefix of the path is
            // browsed at most once. For a path A/B/C this resolves A/B, which resolves A, which
            // resolves the root. The lock is re-entrant on the same thread, so this nested call
            // does not deadlock.
            var parentItemIdResult = ResolveBrowsePathToItemId(serverDescriptor, browsePathStartingNodeDescriptor, parentBrowsePath);
            if (!parentItemIdResult.Succeeded)
                return parentItemIdResult;
            var parentItemId = parentItemIdResult.Value;

            // Next, list all the nodes in relation to the parent.
            var browseName = browsePath.BrowseNames.Last();

            var parentNodeDescriptor = new DANodeDescriptor(parentItemId, parentBrowsePath);
            DANodeElementCollection nodeElementCollection;
            try
            {
                // Calls base.BrowseNodes rather than this.BrowseNodes, so the browse skips the
                // override's recording step. The results are recorded explicitly just below.
                nodeElementCollection = base.BrowseNodes(serverDescriptor, parentNodeDescriptor, DABrowseParameters.Default);
            }
            catch (OpcException exception)
            {
                // Only OpcException is turned into a failed result, carrying its inner exception;
                // any other exception propagates to the caller.
                return ValueResult.ClosedFailure<string>(exception.InnerException);
            }

            RecordNodeElements(serverDescriptor, parentNodeDescriptor, nodeElementCollection);

            // The first child with an equal name wins. Any later duplicates under the same parent
            // are ignored for this lookup.
            var nodeElement = nodeElementCollection.FirstOrDefault((element) => element.Name == browseName);
            if (nodeElement == null)
            {
                return ValueResult.ClosedFailure<string>(new ExtendedCOMException(
                    string.Format(
                        "Could not resolve OPC Data Access browse name \"{0}\" under parent browse path \"{1}\" and parent item ID \"{2}\".",
                        browseName, parentBrowsePath, parentItemId), unchecked((int)0xC004903D), new XmlQualifiedName2("E_FAIL.0xC004903D", "http://opcfoundation.org/DataAccess/"))
                );
            }

            return ValueResult.ClosedSuccess(nodeElement.ItemId);
        }

        // NOTE: Assumes serialized access.
        [NotNull]
        private ClosedValueResult<(DANodeDescriptor BrowsePathStartingNodeDescriptor, BrowsePath BrowsePath)> InternalResolveItemIdToBrowsePath([NotNull] ServerDescriptor serverDescriptor, [NotNull] string itemId)
        {
            // Only the empty or null item ID, which stands for the root, can be resolved without a
            // browse. Any other ID resolves only if RecordNodeElements has already seeded the
            // cache from an earlier browse.
            if (string.IsNullOrEmpty(itemId))
                return ValueResult.ClosedSuccess<(DANodeDescriptor, BrowsePath)>((null, BrowsePath.Root));

            return ValueResult.ClosedFailure<(DANodeDescriptor, BrowsePath)>(new CustomException("Could not resolve OPC Data Access item ID \"" + itemId + "\" to a browse path.").SetErrorId("{2C4D4BF8}"));
        }

        private void RecordNodeElements([NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor parentNodeDescriptor, [NotNull, ElementsNotNull] DANodeElementCollection nodeElements)
        {
            ClosedValueResult<(DANodeDescriptor BrowsePathStartingNodeDescriptor, BrowsePath BrowsePath)> result;
            // Without a browse path the children's paths can only be derived from the parent's
            // item ID. With neither, nothing can be recorded.
            if (parentNodeDescriptor.BrowsePath == null)
            {
                if (parentNodeDescriptor.ItemId == null)
                    return;
                result = ResolveItemIdToBrowsePath(serverDescriptor, parentNodeDescriptor.ItemId);
            }
            else
            {
                result = ValueResult.ClosedSuccess((parentNodeDescriptor.BrowsePathStartingNodeDescriptor, parentNodeDescriptor.BrowsePath));
            }

            foreach (var element in nodeElements)
            {
                var nodeItemId = element.ItemId;
                // A failed parent resolution is copied to every child, so those item IDs are also
                // cached as failures. Example: a parent path A/B and a child named C give A/B/C.
                var childResult = result.Succeeded ? ValueResult.ClosedSuccess((result.Value.BrowsePathStartingNodeDescriptor, result.Value.BrowsePath + element.Name)) : result;

                // Both caches are keyed by the equalized descriptor, so the writes here must match
                // the lookups in the two Resolve methods.
                var equalizedServerDescriptor = EqualizeServerDescriptor(serverDescriptor);
                // These entries get no expiration, even when the result is a failure, unlike the
                // failures created in the Resolve methods.
                BrowsePathResultTypedMemoryCache.Set(
                    (equalizedServerDescriptor, nodeItemId),
                    childResult,
                    new MemoryCacheEntryOptions
                    {
                        Size = 1
                    }
                );

                // Only successful child paths feed the reverse cache; a failed path has no key to
                // store under.
                if (childResult.Succeeded)
                {
                    var equalizedBrowsePath = childResult.Value.BrowsePathStartingNodeDescriptor;
                    var equalizedBrowsePath2 = childResult.Value.BrowsePath;
                    ItemIdResultTypedMemoryCache.Set(
                        (equalizedServerDescriptor, equalizedBrowsePath, equalizedBrowsePath2),
                        ValueResult.ClosedSuccess(nodeItemId),
                        new MemoryCacheEntryOptions
                        {
                            Size = 1
                        }
                    );
                }
            }
        }

        [NotNull]
        private ClosedValueResult<string> ResolveBrowsePathToItemId([NotNull] ServerDescriptor serverDescriptor, [CanBeNull] DANodeDescriptor browsePathStartingNodeDescriptor, [NotNull] BrowsePath browsePath)
        {
            ServerDescriptor equalizedServerDescription = EqualizeServerDescriptor(serverDescriptor);

            // Resolution browses the server while holding the lock, so concurrent resolutions wait
            // on each other, even for different servers.
            lock (_serialize)
            {
                return
                    ItemIdResultTypedMemoryCache.GetOrCreateNotNull(
                        (equalizedServerDescription, browsePathStartingNodeDescriptor, browsePath),
                        (entry) =>
                        {
                            // A size of 1 per entry lets a size limit on the cache count entries.
                            // The caches created here set no such limit.
                            entry.SetSize(1);
                            // The original descriptor, not the equalized one, is used for the
                            // actual browse, so the server is still addressed with its own
                            // categories.
                            var result = InternalResolveBrowsePathToItemId(serverDescriptor,
                                browsePathStartingNodeDescriptor, browsePath);
                            // Failures expire after one minute so they are retried. Successes keep
                            // the cache defaults.
                            if (!result.Succeeded)
                                entry.SetAbsoluteExpiration(TimeSpan.FromMinutes(1));
                            return result;
                        });
            }
        }

        [NotNull]
        private ClosedValueResult<(DANodeDescriptor BrowsePathStartingNodeDescriptor, BrowsePath BrowsePath)> ResolveItemIdToBrowsePath([NotNull] ServerDescriptor serverDescriptor, [NotNull] string itemId)
        {
            var equalizedServerDescription = EqualizeServerDescriptor(serverDescriptor);
            lock (_serialize)
            {
                return
                    BrowsePathResultTypedMemoryCache.GetOrCreateNotNull(
                        (equalizedServerDescription, itemId),
                        (entry) =>
                        {
                            entry.SetSize(1);
                            var result = InternalResolveItemIdToBrowsePath(serverDescriptor, itemId);
                            // Failures expire after one minute so that a later browse can record
                            // the ID in the meantime.
                            if (!result.Succeeded)
                                entry.SetAbsoluteExpiration(TimeSpan.FromMinutes(1));
                            return result;
                        });
            }
        }

        #endregion
    }
}
