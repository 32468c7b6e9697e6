using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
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
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.OperationModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Internal
{
    #region Class BrowsePathResolvingEasyAEClient

    /// <summary>
    /// Browse path resolving client.
    /// </summary>
    [ComVisible(false)]
    public class BrowsePathResolvingEasyAEClient : DelegatingEasyAEClient
    {
        #region Public Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="innerClient">Inner client.</param>
        public BrowsePathResolvingEasyAEClient([NotNull] IEasyAEClient innerClient)
            : this(innerClient, cacheStorageProvider: null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="innerClient">Inner client.</param>
        /// <param name="cacheStorageProvider">The storage provider to be used for the cache.
        /// Can be null.</param>
        public BrowsePathResolvingEasyAEClient([NotNull] IEasyAEClient innerClient,
            [CanBeNull] IStorageProvider cacheStorageProvider)
            : base(Always.PassThroughNonNull(innerClient, nameof(innerClient)))
        {
            // Both caches are created lazily on first use. That first use also loads their files,
            // so construction does no file I/O beyond finding the directory.
            _initializeBrowsePathResultTypedMemoryCache =
                new Initialize<ITypedMemoryCache<(ServerDescriptor, string),
                    ClosedValueResult<(AENodeDescriptor, BrowsePath)>>>(CreateBrowsePathResultMemoryCache);
            _initializeQualifiedNameResultTypedMemoryCache =
                new Initialize<ITypedMemoryCache<(ServerDescriptor, AENodeDescriptor, BrowsePath),
                    ClosedValueResult<string>>>(CreateQualifiedNameResultMemoryCache);
            _cacheStorageProvider = cacheStorageProvider;
            // This can be null when no provider was given or no writable directory is available;
            // in that case nothing is ever loaded or saved.
            _cacheWritableDirectory = _cacheStorageProvider?.SafeGetWritableDirectory();
        }

        #endregion

        #region Public Methods (DelegatingEasyAEClient)

        /// <summary>
        /// Browses the internal items of an item.
        /// </summary>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="parentNodeDescriptor">Parent node descriptor.</param>
        /// <param name="browseParameters"><see cref="AEBrowseParameters"/> instance specifying additional parameters of
        /// the operation.</param>
        /// <returns>Collection of items.</returns>
        public override AENodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor,
            AENodeDescriptor parentNodeDescriptor, AEBrowseParameters browseParameters)
        {
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(parentNodeDescriptor, nameof(parentNodeDescriptor));
            Always.RequiresNotNull(browseParameters, nameof(browseParameters));

            var results = base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
            // Every browse result is recorded, which feeds both caches for later resolution.
            if (RecordBrowseNodesResults)
            {
                this.RecordNodeElements(serverDescriptor, parentNodeDescriptor, results);
            }
            return results;
        }

        /// <summary>
        /// Gets a value indicating whether this instance transforms node descriptors in the course of its operation.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance transforms node descriptors in the course of its operation; otherwise, <c>false</c>.
        /// </value>
        protected override bool DoesTransformNodeDescriptor => true;

        /// <summary>
        /// Called when this object is being disposed, to do the actual work of releasing/finalizing the managed/unmanaged
        /// resources.
        /// </summary>
        /// <param name="disposing">Indicates whether the method is called by the Dispose method (<c>true</c>), as opposed
        /// to from a finalizer (<c>false</c>).</param>
        protected override void InnerDispose(bool disposing)
        {
            base.InnerDispose(disposing);

            // The caches are saved only when a writable directory was obtained at construction.
            // Reading the properties creates a cache if needed, but only when its dirty flag is
            // set, which cannot happen before it exists.
            if (_cacheWritableDirectory != null)
            {
                if (_browsePathResultTypedMemoryCacheDirty)
                {
                    BrowsePathResultTypedMemoryCache.TrySave(
                        _cacheWritableDirectory.GetWritableFileInfo("BrowsePathResultTypedMemoryCache.xml"));
                }
                if (_qualifiedNameResultTypedMemoryCacheDirty)
                {
                    QualifiedNameResultTypedMemoryCache.TrySave(
                        _cacheWritableDirectory.GetWritableFileInfo("QualifiedNameResultTypedMemoryCache.xml"));
                }
            }
        }

        #endregion

        #region Public Methods (DelegatingEasyAEClient)

        /// <summary>
        /// Transforms a node descriptor.
        /// </summary>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        /// <returns>Result.</returns>
        protected override ValueResult<AENodeDescriptor> TransformNodeDescriptor(ServerDescriptor serverDescriptor,
            AENodeDescriptor nodeDescriptor)
        {
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Always.RequiresState(DoesTransformNodeDescriptor);

            var innerResult = base.TransformNodeDescriptor(serverDescriptor, nodeDescriptor);
            if (!innerResult.Succeeded)
            {
                return innerResult;
            }
            nodeDescriptor = innerResult.Value;

            // Some servers may require to have item ID resolved
            var nodeId = nodeDescriptor.NodeId;
            var browsePath = nodeDescriptor.BrowsePath;
            // Translation happens only for A&E 1.0 servers and only when the descriptor has a
            // browse path but no node ID. Descriptors that already carry an ID pass through
            // unchanged.
            if (nodeId == null && browsePath != null && NeedsQualifiedName(serverDescriptor))
            {
                // Flatten first so the starting node and the path form the key used in the
                // qualified-name cache.
                nodeDescriptor = nodeDescriptor.Flatten();
                var resolveResult =
                    ResolveBrowsePathToQualifiedName(serverDescriptor, nodeDescriptor.BrowsePathStartingNodeDescriptor,
                        nodeDescriptor.BrowsePath);
                if (!resolveResult.Succeeded)
                {
                    // A failed resolution is not an error here. The flattened descriptor is passed
                    // on, and the server decides what to do with the browse path.
                    return ValueResult.Success(nodeDescriptor);
                }

                nodeId = resolveResult.Value;
                return ValueResult.Success(new AENodeDescriptor(nodeDescriptor)
                {
                    QualifiedName = nodeId
                });
            }
            return ValueResult.Success(nodeDescriptor);
        }

        /// <summary>
        /// Determines whether the node descriptor transformation will take place for the given server and a node
        /// descriptor.
        /// </summary>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        /// <returns>True if it will take place.</returns>
        protected override bool WillTransformNodeDescriptor(ServerDescriptor serverDescriptor,
            AENodeDescriptor nodeDescriptor)
        {
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            // Some servers may require item ID to be qualified name
            if (nodeDescriptor.QualifiedName == null && nodeDescriptor.HasBrowsePath &&
                NeedsQualifiedName(serverDescriptor))
            {
                return true;
            }
            return false;
        }

        #endregion

        #region Private Properties

        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly object _serialize = new object();

        [CanBeNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IStorageProvider _cacheStorageProvider;

        [CanBeNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IWritableDirectory _cacheWritableDirectory;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Initialize<ITypedMemoryCache<(ServerDescriptor, string), ClosedValueResult<(AENodeDescriptor,
            BrowsePath)>>> _initializeBrowsePathResultTypedMemoryCache;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Initialize<ITypedMemoryCache<(ServerDescriptor, AENodeDescriptor, BrowsePath),
                ClosedValueResult<string>>>
            _initializeQualifiedNameResultTypedMemoryCache;

        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ITypedMemoryCache<(ServerDescriptor, string), ClosedValueResult<(AENodeDescriptor, BrowsePath)>>
            BrowsePathResultTypedMemoryCache => _initializeBrowsePathResultTypedMemoryCache.Value;

        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ITypedMemoryCache<(ServerDescriptor, AENodeDescriptor, BrowsePath),
                ClosedValueResult<string>>
            QualifiedNameResultTypedMemoryCache => _initializeQualifiedNameResultTypedMemoryCache.Value;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _browsePathResultTypedMemoryCacheDirty;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _qualifiedNameResultTypedMemoryCacheDirty;

        #endregion

        #region Private Methods

        [NotNull]
        private static ServerDescriptor EqualizeServerDescriptor([NotNull] ServerDescriptor serverDescriptor)
        {
            if (serverDescriptor.ServerCategories != ServerCategories.All)
            {
                return new ServerDescriptor(serverDescriptor)
                {
                    ServerCategories = ServerCategories.All
                };
            }
            return serverDescriptor;
        }

        private static bool NeedsQualifiedName([NotNull] ServerDescriptor serverDescriptor)
        {
            return serverDescriptor.ServerCategories.OpcAlarmsAndEvents10;
        }

        /// <summary>
        /// Gets a value determining whether browse nodes results are recorded.
        /// <note type="note">This property always returns <c>true</c>. This is because at the moment, we do not have any general
        /// mechanism to automatically clear the cache (which could otherwise carry a significant memory footprint). When
        /// there is a secure mechanism to clear the cache, this can be made into a configurable writable property.
        /// </note>
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool RecordBrowseNodesResults => true;

        /// <summary>
        /// Creates the browse path result typed memory cache.
        /// </summary>
        /// <returns></returns>
        [NotNull]
        private ITypedMemoryCache<(ServerDescriptor, string), ClosedValueResult<(AENodeDescriptor, BrowsePath)>>
            CreateBrowsePathResultMemoryCache()
        {
            var cache = new Microsoft.Extensions.Caching.Memory.MemoryCache(
                    new Microsoft.Extensions.Caching.Memory.MemoryCacheOptions())
                .AsTyped<(ServerDescriptor, string), ClosedValueResult<(AENodeDescriptor, BrowsePath)>>()
                .Observe(_ => _browsePathResultTypedMemoryCacheDirty = true);
            if (_cacheWritableDirectory != null)
            {
                cache.TryLoad(
                    _cacheWritableDirectory.GetWritableFileInfo("BrowsePathResultTypedMemoryCache.xml"));
            }
            // The flag is cleared after loading, so entries restored from the file alone do not
            // count as changes and do not cause a rewrite.
            _browsePathResultTypedMemoryCacheDirty = false;
            return cache;
        }

        /// <summary>
        /// Creates the qualified name result typed memory cache.
        /// </summary>
        /// <returns></returns>
        [NotNull]
        private ITypedMemoryCache<(ServerDescriptor, AENodeDescriptor, BrowsePath), ClosedValueResult<string>>
            CreateQualifiedNameResultMemoryCache()
        {
            var cache = new Microsoft.Extensions.Caching.Memory.MemoryCache(
                    new Microsoft.Extensions.Caching.Memory.MemoryCacheOptions())
                .AsTyped<(ServerDescriptor, AENodeDescriptor, BrowsePath), ClosedValueResult<string>>()
                .Observe(_ => _qualifiedNameResultTypedMemoryCacheDirty = true);
            if (_cacheWritableDirectory != null)
            {
                cache.TryLoad(
                    _cacheWritableDirectory.GetWritableFileInfo("QualifiedNameResultTypedMemoryCache.xml"));
            }
            // As with the other cache, loading alone does not mark it dirty.
            _qualifiedNameResultTypedMemoryCacheDirty = false;
            return cache;
        }

        /// <summary>
        /// Resolves a browse path to qualified name.
        /// </summary>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="browsePathStartingNodeDescriptor">Node descriptor that that serves as the starting point for the
        /// <paramref name="browsePath" />.</param>
        /// <param name="browsePath">Browse path.</param>
        /// <returns></returns>
        [NotNull]
        private ClosedValueResult<string> InternalResolveBrowsePathToQualifiedName(
            [NotNull] ServerDescriptor serverDescriptor, [CanBeNull] AENodeDescriptor browsePathStartingNodeDescriptor,
            [NotNull] BrowsePath browsePath)
        {
            // An empty path with no starting node is the root, and the root's qualified name
            // is the empty string. An empty path with a starting node denotes the starting node
            // itself. These are the base cases that end the prefix recursion.
            if (browsePathStartingNodeDescriptor == null && browsePath.IsEmpty)
            {
                return ValueResult.ClosedSuccess(string.Empty);
            }
            if (browsePath.IsEmpty)
            {
                if (browsePathStartingNodeDescriptor.QualifiedName != null)
                {
                    return ValueResult.ClosedSuccess(browsePathStartingNodeDescriptor.QualifiedName);
                }
                return ValueResult.ClosedFailure<string>(new CustomException(
                    "Could not resolve the OPC Alarms&Events browse path starting node to a qualified name."));
            }

            // Recursion over prefixes: path A/B/C resolves A/B first, then browses under it and
            // looks up C by name. Each prefix goes through the cache, so siblings share the parent
            // lookups.
            var parentItemBrowsePath = new BrowsePath(browsePath.BrowseNames.Take(browsePath.BrowseNames.Count - 1));
            var resultResult =
                ResolveBrowsePathToQualifiedName(serverDescriptor, browsePathStartingNodeDescriptor,
                    parentItemBrowsePath);
            if (!resultResult.Succeeded)
            {
                return resultResult;
            }

            var parentItemId = resultResult.Value;
            var browseName = browsePath.BrowseNames.Last();
            var parentItemDescriptor = new AENodeDescriptor(parentItemId, parentItemBrowsePath);

            AENodeElementCollection elements;
            try
            {
                elements = base.BrowseNodes(serverDescriptor, parentItemDescriptor,
                    AEBrowseParameters.Default);
            }
            catch (OpcException x)
            {
                // Only OpcException is turned into a failure result, and only its inner exception
                // is kept. Any other exception propagates out of the cache factory, and nothing is
                // stored for that key.
                return ValueResult.ClosedFailure<string>(x.InnerException);
            }

            // The parent's children are cached as they are browsed. Later lookups of siblings and
            // reverse lookups of their names then hit the cache instead of the server.
            this.RecordNodeElements(serverDescriptor, parentItemDescriptor, elements);

            // The first element whose Name equals the last browse name wins. Duplicate names under
            // one parent therefore resolve to whichever the server lists first.
            var nodeElement = elements.FirstOrDefault(element => element.Name == browseName);
            if (nodeElement == null)
            {
                return ValueResult.ClosedFailure<string>(new COMException(
                        $"Could not resolve OPC Alarms&Events browse name \"{browseName}\" under parent browse path \"{parentItemBrowsePath}\" and parent item ID \"{parentItemId}\".")
                    .SetErrorId("BriviNex.{426BCB77}"));
            }
            return ValueResult.ClosedSuccess(nodeElement.QualifiedName);
        }

        /// <summary>
        /// Resolves the qualified name to browse path and browse path starting node.
        /// </summary>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="qualifiedName">Fully qualified name of the node.</param>
        /// <returns></returns>
        [NotNull]
        private ClosedValueResult<(AENodeDescriptor, BrowsePath)> InternalResolveQualifiedNameToBrowsePath(
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] string qualifiedName)
        {
            // Only the empty qualified name (the root) can be mapped back without prior knowledge.
            // Any other name resolves only if a browse has already recorded it. Otherwise it
            // fails, and the failure is cached for one minute.
            if (string.IsNullOrEmpty(qualifiedName))
            {
                return ValueResult.ClosedSuccess<(AENodeDescriptor, BrowsePath)>((null, BrowsePath.Root));
            }
            return ValueResult.ClosedFailure<(AENodeDescriptor, BrowsePath)>(new CustomException(
                    "Could not resolve OPC Alarms&Events qualified name \"" + qualifiedName +
                    "\" to a browse path.")
                .SetErrorId("BriviNex.{CAB0E81F}"));
        }

        /// <summary>
        /// Records the node elements in a result of <see cref="BrowseNodes" />.
        /// </summary>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="parentNodeDescriptor">Parent node descriptor.</param>
        /// <param name="nodeElements">Node elements.</param>
        private void RecordNodeElements([NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AENodeDescriptor parentNodeDescriptor,
            [NotNull] [ItemNotNull] AENodeElementCollection nodeElements)
        {
            // Determine the parent node browse path
            ClosedValueResult<(AENodeDescriptor NodeDescriptor, BrowsePath BrowsePath)>
                parentNodeResult;
            // With a browse path given, that path is trusted as-is. Otherwise the parent's path is
            // looked up from its qualified name, which succeeds for the root or a previously
            // recorded node.
            if (parentNodeDescriptor.BrowsePath == null)
            {
                // We need to resolve the parent browse path; however, if the parent node communication descriptor is
                // missing the qualified name, we cannot - and should not - do anything
                if (parentNodeDescriptor.QualifiedName == null)
                {
                    // A parent with neither a browse path nor a qualified name gives no anchor to
                    // attach children to, so nothing is recorded.
                    return;
                }

                parentNodeResult = ResolveQualifiedNameToBrowsePath(serverDescriptor,
                    parentNodeDescriptor.QualifiedName);
            }
            else
            {
                parentNodeResult = ValueResult.ClosedSuccess<(AENodeDescriptor, BrowsePath)>((
                    parentNodeDescriptor.BrowsePathStartingNodeDescriptor, parentNodeDescriptor.BrowsePath));
            }

            // Record the results into the RelativeBrowsePath<->Path cache
            foreach (var nodeElement in nodeElements)
            {
                var childItemId = nodeElement.QualifiedName;
                // If the parent's path could not be determined, each child is stored with the
                // parent's failure result. The reverse cache is only written for successes.
                var childItemResult = parentNodeResult.Succeeded
                    ? ValueResult.ClosedSuccess((parentNodeResult.Value.NodeDescriptor,
                        parentNodeResult.Value.BrowsePath + nodeElement.Name))
                    : parentNodeResult;

                // Cache keys carry the server descriptor with ServerCategories forced to All, so
                // entries learned through a descriptor with one set of categories are found again
                // through a descriptor naming the same server with other categories. The original
                // descriptor is still what gets passed on to the inner client.
                var serverDescriptor2 = EqualizeServerDescriptor(serverDescriptor);
                // These Set calls carry no expiration, so recorded entries stay for the cache's
                // lifetime; the Size of 1 only takes effect if a size limit is set on the cache.
                // Set overwrites, so a re-browse replaces earlier knowledge for the same qualified
                // name.
                this.BrowsePathResultTypedMemoryCache.Set(
                    (serverDescriptor2, childItemId),
                    childItemResult,
                    new Microsoft.Extensions.Caching.Memory.MemoryCacheEntryOptions() { Size = 1 });

                if (childItemResult.Succeeded)
                {
                    var (nodeDescriptor, browsePath) = childItemResult.Value;
                    this.QualifiedNameResultTypedMemoryCache.Set(
                        (serverDescriptor2, nodeDescriptor, browsePath),
                        ValueResult.ClosedSuccess(childItemId),
                        new Microsoft.Extensions.Caching.Memory.MemoryCacheEntryOptions() { Size = 1 });
                }
            }
        }

        /// <summary>
        /// Resolves a relative item identifier into a real one.
        /// </summary>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="browsePathStartingNodeDescriptor">Node descriptor that that serves as the starting point for the
        /// <paramref name="browsePath" />.</param>
        /// <param name="browsePath">Browse path.</param>
        /// <returns>Result.</returns>
        [NotNull]
        private ClosedValueResult<string> ResolveBrowsePathToQualifiedName(
            [NotNull] ServerDescriptor serverDescriptor, [CanBeNull] AENodeDescriptor browsePathStartingNodeDescriptor,
            [NotNull] BrowsePath browsePath)
        {
            var serverDescriptor2 = EqualizeServerDescriptor(serverDescriptor);
            // The lock is held for the whole factory, including the server browse, and both caches
            // share it. Lookups therefore run one at a time per client. The recursive call
            // re-enters the lock on the same thread, which Monitor allows.
            lock (_serialize)
            {
                return this.QualifiedNameResultTypedMemoryCache.GetOrCreateNotNull(
                    (serverDescriptor2, browsePathStartingNodeDescriptor, browsePath),
                    entry =>
                    {
                        // Set size of the entry to 1 because we can't determine how much memory it will take the object to
                        // create.
                        entry.SetSize(1);
                        var result =
                            this.InternalResolveBrowsePathToQualifiedName(serverDescriptor,
                                browsePathStartingNodeDescriptor, browsePath);
                        if (!result.Succeeded)
                        {
                            // Error - expire the entry after 1 minute.
                            entry.SetAbsoluteExpiration(TimeSpan.FromMinutes(1));
                        }
                        return result;
                    });
            }
        }

        /// <summary>
        /// Resolve qualified name to browse path.
        /// </summary>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="itemId">Item identifier.</param>
        /// <returns></returns>
        [NotNull]
        private ClosedValueResult<(AENodeDescriptor, BrowsePath)> ResolveQualifiedNameToBrowsePath(
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] string itemId)
        {
            var serverDescriptor2 = EqualizeServerDescriptor(serverDescriptor);
            // This uses the same lock as the forward resolution, so the two caches are never
            // filled concurrently.
            lock (_serialize)
            {
                return this.BrowsePathResultTypedMemoryCache.GetOrCreateNotNull((serverDescriptor2, itemId),
                    entry =>
                    {
                        // Set size of the entry to 1 because we can't determine how much memory it will take the object to
                        // create.
                        entry.SetSize(1);
                        var result = this.InternalResolveQualifiedNameToBrowsePath(serverDescriptor, itemId);
                        if (!result.Succeeded)
                        {
                            // Error - expire the entry after 1 minute.
                            entry.SetAbsoluteExpiration(TimeSpan.FromMinutes(1));
                        }
                        return result;
                    });
            }
        }

        #endregion
    }

    #endregion
}
