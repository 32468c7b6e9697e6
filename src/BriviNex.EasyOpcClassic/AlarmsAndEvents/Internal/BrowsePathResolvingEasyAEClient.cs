/*
 * Wraps an inner Alarms&Events client and, for OPC AE 1.10 servers, rewrites node descriptors that
 * carry only a browse path into descriptors that also carry a qualified name. It does this by
 * walking the path one browse name at a time and browsing each parent on the server. Every browse
 * made through this client records its children into two caches. One maps a qualified name to a
 * starting node and browse path, and the other maps the reverse. Later resolutions of the same or
 * sibling nodes can then skip browsing. Both caches are built on first use, loaded from XML files
 * when a writable cache directory exists, and saved on dispose only if they were marked dirty
 * after loading. All cache lookups and resolutions run under one lock.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Extensions.Caching.Memory;
using BriviNex.BaseLib.Extensions.FileProviders;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Navigation;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.OperationModel.Generic.Internal;
using BriviNex.BaseLib.Persistence.Storage;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.OperationModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Internal
{
    /// <summary>
    /// An OPC Alarms&amp;Events client that resolves browse paths to optimal item IDs (in OPC AE 1.10 servers only).
    /// Such approach should result in consistent results, quicker response on shorter item IDs,
    /// and less unnecessary browsing queries.
    /// </summary>
    /// <remarks>
    /// NOTE: Currently this client only serves the purpose of operating on OPC AE 1.10 servers.
    /// It won't work on OPC AE 1.00 non-typed tree servers.
    /// </remarks>

    [ComVisible(false)]
    public class BrowsePathResolvingEasyAEClient : DelegatingEasyAEClient
    {
        // ------------------------------------------------------------------------------

        public BrowsePathResolvingEasyAEClient([NotNull] IEasyAEClient innerClient)
            : this(Always.PassThroughNonNull(innerClient, nameof(innerClient)), null)
        {
        }

        // ------------------------------------------------------------------------------

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly object _serialize = new object();

        // ------------------------------------------------------------------------------

        public BrowsePathResolvingEasyAEClient([NotNull] IEasyAEClient innerClient, [CanBeNull] IStorageProvider cacheStorageProvider)
            : base(Always.PassThroughNonNull(innerClient, nameof(innerClient)))
        {
            // Cache construction is deferred to the Create factories below, which the Initialize
            // wrappers run when their Value is read through the cache properties. The factories
            // are instance methods because they read the cache directory and set this instance's
            // dirty flags.
            _initializeBrowsePathResultTypedMemoryCache = new Initialize<ITypedMemoryCache<(ServerDescriptor, string), ClosedValueResult<(AENodeDescriptor, BrowsePath)>>>(CreateBrowsePathResultMemoryCache);
            _initializeQualifiedNameResultTypedMemoryCache = new Initialize<ITypedMemoryCache<(ServerDescriptor, AENodeDescriptor, BrowsePath), ClosedValueResult<string>>>(CreateQualifiedNameResultMemoryCache);
            _cacheStorageProvider = cacheStorageProvider;
            // With no storage provider the directory stays null, and the caches are then neither
            // loaded from nor saved to files.
            _cacheWritableDirectory = _cacheStorageProvider?.SafeGetWritableDirectory();
        }

        // ------------------------------------------------------------------------------

        [NotNull]
        private static ServerDescriptor EqualizeServerDescriptor([NotNull] ServerDescriptor serverDescriptor)
        {
            // Cache keys always use a descriptor with all server categories. Two descriptors of
            // the same server that differ only in ServerCategories therefore produce the same key.
            // A copy is returned, so the caller's descriptor is never modified.
            if (serverDescriptor.ServerCategories != ServerCategories.All)
            {
                return new ServerDescriptor(serverDescriptor) {ServerCategories = ServerCategories.All};
            }

            return serverDescriptor;
        }

        // ------------------------------------------------------------------------------

        private static bool NeedsQualifiedName([NotNull] ServerDescriptor serverDescriptor)
        {
            // Currently we only support this OPC AE 1.10 in this client
            return serverDescriptor.ServerCategories.OpcAlarmsAndEvents10;
        }

        // ------------------------------------------------------------------------------

        public override AENodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor, AENodeDescriptor parentNodeDescriptor, AEBrowseParameters browseParameters)
        {
            // All three arguments must be non-null, because they are passed on to the inner client
            // and used when recording the results.
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(parentNodeDescriptor, nameof(parentNodeDescriptor));
            Always.RequiresNotNull(browseParameters, nameof(browseParameters));

            // The inner client does the actual browse, and the returned collection is passed back
            // unchanged after its elements are recorded into the caches.
            AENodeElementCollection result = base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
            if (RecordBrowseNodesResults)
            {
                // This seeds both caches with every child, so a later path lookup that goes
                // through an already-browsed parent is answered without another server call.
                RecordNodeElements(serverDescriptor, parentNodeDescriptor, result);
            }
            return result;
        }

        /// <summary>
        /// Set by the Observe callback on the browse-path cache. It is cleared right after the file
        /// load, so it is true only if the callback fired after loading.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _browsePathResultTypedMemoryCacheDirty;

        [JetBrains.Annotations.CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IStorageProvider _cacheStorageProvider;

        [JetBrains.Annotations.CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IWritableDirectory _cacheWritableDirectory;

        /// <summary>
        /// Keyed by the equalized server and a qualified name. The value is the starting node and
        /// the relative browse path leading to that name, or a cached failure.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Initialize<ITypedMemoryCache<(ServerDescriptor, string), ClosedValueResult<(AENodeDescriptor, BrowsePath)>>> _initializeBrowsePathResultTypedMemoryCache;
        /// <summary>
        /// Keyed by the equalized server, the starting node and a browse path. The value is the
        /// resolved qualified name, or a cached failure.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Initialize<ITypedMemoryCache<(ServerDescriptor, AENodeDescriptor, BrowsePath), ClosedValueResult<string>>> _initializeQualifiedNameResultTypedMemoryCache;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _qualifiedNameResultTypedMemoryCacheDirty;

        /// <summary>
        /// Returning true makes the base class route descriptors through TransformNodeDescriptor.
        /// </summary>
        protected override bool DoesTransformNodeDescriptor => true;

        /// <summary>
        /// The base is disposed first, and then changed caches are written back. Testing the dirty
        /// flag before reading a cache property also avoids creating a cache on dispose that was
        /// never used.
        /// </summary>
        protected override void InnerDispose(bool disposing)
        {
            base.InnerDispose(disposing);
            if (_cacheWritableDirectory != null)
            {
                if (_browsePathResultTypedMemoryCacheDirty)
                {
                    BrowsePathResultTypedMemoryCache.TrySave(_cacheWritableDirectory.GetWritableFileInfo("BrowsePathResultTypedMemoryCache.xml"));
                }
                if (_qualifiedNameResultTypedMemoryCacheDirty)
                {
                    QualifiedNameResultTypedMemoryCache.TrySave(_cacheWritableDirectory.GetWritableFileInfo("QualifiedNameResultTypedMemoryCache.xml"));
                }
            }
        }

        protected override ValueResult<AENodeDescriptor> TransformNodeDescriptor(ServerDescriptor serverDescriptor, AENodeDescriptor nodeDescriptor)
        {
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Always.RequiresState(DoesTransformNodeDescriptor);

            // The base transformation runs first, and this client's transformation is applied to
            // its output. A base failure is returned as-is.
            ValueResult<AENodeDescriptor> parentResult = base.TransformNodeDescriptor(serverDescriptor, nodeDescriptor);
            if (!parentResult.Succeeded)
            {
                return parentResult;
            }

            nodeDescriptor = parentResult.Value;

            string nodeId = nodeDescriptor.NodeId;
            BrowsePath browsePath = nodeDescriptor.BrowsePath;
            // Only descriptors that have a browse path but no node ID are resolved, and only on
            // servers flagged as OPC AE 1.10. Every other descriptor passes through unchanged.
            if ((nodeId == null) && (browsePath != null) && NeedsQualifiedName(serverDescriptor))
            {
                nodeDescriptor = nodeDescriptor.Flatten();

                // Analyze and resolve browse path to qualified name
                ClosedValueResult<string> result = ResolveBrowsePathToQualifiedName(serverDescriptor, nodeDescriptor.BrowsePathStartingNodeDescriptor, nodeDescriptor.BrowsePath);
                // A resolution failure does not fail the call. The flattened descriptor is
                // returned without a qualified name, and the failure stays cached in the resolver
                // for one minute.
                if (!result.Succeeded)
                {
                    // Fail quietly
                    return ValueResult.Success(nodeDescriptor);
                }

                // Return resolved qualified name
                return ValueResult.Success(new AENodeDescriptor(nodeDescriptor) {QualifiedName = result.Value});
            }

            // Don't do anything - descriptor does not need to be transformed
            return ValueResult.Success(nodeDescriptor);
        }

        /// <summary>
        /// This is a cheap check the base class can use without resolving anything. It tests for a
        /// missing qualified name and a present browse path on an AE 1.10 server.
        /// </summary>
        protected override bool WillTransformNodeDescriptor(ServerDescriptor serverDescriptor, AENodeDescriptor nodeDescriptor)
        {
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            // Matches TransformNodeDescriptor, which only changes descriptors that have a browse
            // path.
            if ((nodeDescriptor.QualifiedName == null) && nodeDescriptor.HasBrowsePath && NeedsQualifiedName(serverDescriptor))
                return true;

            // Don't do it
            return false;
        }

        /// <summary>
        /// Reading Value runs CreateBrowsePathResultMemoryCache on first access.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private ITypedMemoryCache<(ServerDescriptor, string), ClosedValueResult<(AENodeDescriptor, BrowsePath)>> BrowsePathResultTypedMemoryCache => _initializeBrowsePathResultTypedMemoryCache.Value;

        /// <summary>
        /// Reading Value runs CreateQualifiedNameResultMemoryCache on first access.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private ITypedMemoryCache<(ServerDescriptor, AENodeDescriptor, BrowsePath), ClosedValueResult<string>> QualifiedNameResultTypedMemoryCache => _initializeQualifiedNameResultTypedMemoryCache.Value;

        /// <summary>
        /// A constant true, so BrowseNodes always records its results.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool RecordBrowseNodesResults => true;

        [NotNull]
        private ITypedMemoryCache<(ServerDescriptor, string), ClosedValueResult<(AENodeDescriptor, BrowsePath)>> CreateBrowsePathResultMemoryCache()
        {
            // The MemoryCache has no size limit set. The Observe callback marks the cache dirty so
            // that InnerDispose knows to save it.
            ITypedMemoryCache<(ServerDescriptor, string), ClosedValueResult<(AENodeDescriptor, BrowsePath)>> typedMemoryCache = new MemoryCache(new MemoryCacheOptions()).AsTyped<(ServerDescriptor, string), ClosedValueResult<(AENodeDescriptor, BrowsePath)>>().Observe(_ => _browsePathResultTypedMemoryCacheDirty = true);
            if (_cacheWritableDirectory != null)
            {
                // This loads any entries saved by an earlier dispose into the new cache.
                typedMemoryCache.TryLoad(_cacheWritableDirectory.GetWritableFileInfo("BrowsePathResultTypedMemoryCache.xml"));
            }
            // The flag is reset after loading, so a cache that was only loaded is not counted as
            // changed and is not written back.
            _browsePathResultTypedMemoryCacheDirty = false;
            return typedMemoryCache;
        }

        [NotNull]
        private ITypedMemoryCache<(ServerDescriptor, AENodeDescriptor, BrowsePath), ClosedValueResult<string>> CreateQualifiedNameResultMemoryCache()
        {
            ITypedMemoryCache<(ServerDescriptor, AENodeDescriptor, BrowsePath), ClosedValueResult<string>> typedMemoryCache = new MemoryCache(new MemoryCacheOptions()).AsTyped<(ServerDescriptor, AENodeDescriptor, BrowsePath), ClosedValueResult<string>>().Observe(_ => _qualifiedNameResultTypedMemoryCacheDirty = true);
            if (_cacheWritableDirectory != null)
            {
                typedMemoryCache.TryLoad(_cacheWritableDirectory.GetWritableFileInfo("QualifiedNameResultTypedMemoryCache.xml"));
            }
            _qualifiedNameResultTypedMemoryCacheDirty = false;
            return typedMemoryCache;
        }

        /// <summary>
        /// Resolution is recursive from the end of the path. For example, the path Plant/Area1/Tank
        /// with no starting node first resolves Plant/Area1, which resolves Plant, which resolves
        /// the empty path to the empty root name. Each level then browses its parent's qualified
        /// name and picks the child whose name matches. Each level goes through the cached
        /// resolver, so paths that share a prefix reuse each other's results.
        /// </summary>
        [NotNull]
        private ClosedValueResult<string> InternalResolveBrowsePathToQualifiedName([NotNull] ServerDescriptor serverDescriptor, [CanBeNull] AENodeDescriptor browsePathStartingNodeDescriptor, [NotNull] BrowsePath browsePath)
        {
            // A null starting node with an empty path is the root of the area space, whose
            // qualified name is the empty string; a starting node with an empty path is the
            // starting node itself. This is what stops the recursion below.
            if (browsePath.IsEmpty)
            {
                // An empty path resolves to the starting node's own qualified name, or to the
                // empty root name when there is no starting node. This is what ends the recursion.
                return ValueResult.ClosedSuccess(browsePathStartingNodeDescriptor?.QualifiedName ?? string.Empty);
            }

            // Browse path without last name
            var browsePathWithoutLastName = new BrowsePath(browsePath.BrowseNames.Take(browsePath.BrowseNames.Count - 1));

            // Resolve the parent browse path to qualified name
            ClosedValueResult<string> resolveResult = ResolveBrowsePathToQualifiedName(serverDescriptor, browsePathStartingNodeDescriptor, browsePathWithoutLastName);
            if (!resolveResult.Succeeded)
            {
                return resolveResult;
            }

            string parentQualifiedName = resolveResult.Value;
            string browseName = browsePath.BrowseNames.Last();

            // Browse
            var resolvedNodeDescriptor = new AENodeDescriptor(parentQualifiedName, browsePathWithoutLastName);
            AENodeElementCollection browsedElements;
            try
            {
                // This call goes through this client's own BrowseNodes override, so the inner
                // client is used and results are recorded there as well.
                browsedElements = BrowseNodes(serverDescriptor, resolvedNodeDescriptor, AEBrowseParameters.Default);
            }
            catch (OpcException exception)
            {
                // Only OpcException is turned into a closed failure, carrying its inner exception.
                // Any other exception propagates to the caller.
                return ValueResult.ClosedFailure<string>(exception.InnerException);
            }
            // The parent descriptor built here has an explicit browse path. RecordNodeElements
            // therefore takes its branch that does not need the parent's qualified name resolved
            // back to a path.
            RecordNodeElements(serverDescriptor, resolvedNodeDescriptor, browsedElements);

            // Find our result
            AENodeElement element = browsedElements.FirstOrDefault(element => element.Name == browseName);
            if (element == null)
            {
                // A missing child becomes a closed failure rather than an exception. The caller
                // caches it with a one-minute expiration.
                return ValueResult.ClosedFailure<string>(new ExtendedCOMException($"Could not resolve OPC Alarms&Events browse name \"{browseName}\" under parent browse path \"{browsePathWithoutLastName}\" and parent item ID \"{parentQualifiedName}\".").SetErrorId("BriviNex.{426BCB77}"));
            }

            return ValueResult.ClosedSuccess(element.QualifiedName);
        }

        /// <summary>
        /// Only the empty qualified name, meaning the root, can be computed here, and it maps to no
        /// starting node and the root path. Any other name resolves only if RecordNodeElements has
        /// already stored it in the cache, because the cached wrapper checks the cache before
        /// calling this method.
        /// </summary>
        [NotNull]
        private ClosedValueResult<(AENodeDescriptor, BrowsePath)> InternalResolveQualifiedNameToBrowsePath([NotNull] ServerDescriptor serverDescriptor, [NotNull] string qualifiedName)
        {
            if (string.IsNullOrEmpty(qualifiedName))
            {
                return ValueResult.ClosedSuccess(((AENodeDescriptor) null, BrowsePath.Root));
            }

            return ValueResult.ClosedFailure<(AENodeDescriptor, BrowsePath)>(new CustomException(@"Could not resolve OPC Alarms&Events qualified name """ + qualifiedName + @""" to a browse path.").SetErrorId("BriviNex.{CAB0E81F}"));
        }

        /// <summary>
        /// This works out the parent's starting node and browse path, then stores two entries for
        /// each child: its qualified name mapped to the parent path plus the child's name, and that
        /// path mapped back to the qualified name.
        /// </summary>
        private void RecordNodeElements([NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor parentNodeDescriptor, [ItemNotNull] [NotNull] AENodeElementCollection nodeElements)
        {
            ClosedValueResult<(AENodeDescriptor, BrowsePath)> parentResult;

            // When the parent has no browse path, its qualified name is resolved back to a path
            // through the cache. If it has neither a browse path nor a qualified name, nothing is
            // recorded.
            if (parentNodeDescriptor.BrowsePath == null)
            {
                if (parentNodeDescriptor.QualifiedName == null)
                {
                    // We have no idea what the parent was
                    return;
                }
                parentResult = ResolveQualifiedNameToBrowsePath(serverDescriptor, parentNodeDescriptor.QualifiedName);
            }
            else
            {
                parentResult = ValueResult.ClosedSuccess((parentNodeDescriptor.BrowsePathStartingNodeDescriptor, parentNodeDescriptor.BrowsePath));
            }

            foreach (AENodeElement childNodeElement in nodeElements)
            {
                string childQualifiedName = childNodeElement.QualifiedName;

                // Set cache result for the browse path descendant.
                ClosedValueResult<(AENodeDescriptor, BrowsePath)> childBrowsePathResult = parentResult.Succeeded ? ValueResult.ClosedSuccess((parentResult.Value.Item1, parentResult.Value.Item2 + childNodeElement.Name)) : parentResult;
                ServerDescriptor equalizedServerDescriptor = EqualizeServerDescriptor(serverDescriptor);
                // Set overwrites any existing entry for this key, including a cached failure from
                // an earlier resolution.
                BrowsePathResultTypedMemoryCache.Set((equalizedServerDescriptor, childQualifiedName), childBrowsePathResult, new MemoryCacheEntryOptions { Size = 1 });

                // Set cache result for the qualified name descendant.
                if (childBrowsePathResult.Succeeded)
                {
                    (AENodeDescriptor browsePathStartingNodeDescriptor, BrowsePath relativeBrowsePath) = childBrowsePathResult.Value;
                    // The reverse mapping is stored only for successful paths, so a failed parent
                    // never leaves a qualified-name entry behind.
                    QualifiedNameResultTypedMemoryCache.Set((equalizedServerDescriptor, browsePathStartingNodeDescriptor, relativeBrowsePath), ValueResult.ClosedSuccess(childQualifiedName), new MemoryCacheEntryOptions { Size = 1 });
                }
            }
        }

        [NotNull]
        private ClosedValueResult<string> ResolveBrowsePathToQualifiedName([NotNull] ServerDescriptor serverDescriptor, [CanBeNull] AENodeDescriptor browsePathStartingNodeDescriptor, [NotNull] BrowsePath browsePath)
        {
            ServerDescriptor equalizedServerDescriptor = EqualizeServerDescriptor(serverDescriptor);
            // C# lock is reentrant on the same thread. This allows the recursive resolution inside
            // the factory, and the recording done by the browses it makes, to take this lock
            // again.
            lock (_serialize)
            {
                return QualifiedNameResultTypedMemoryCache.GetOrCreateNotNull((equalizedServerDescriptor, browsePathStartingNodeDescriptor, browsePath), entry =>
                {
                    // Every entry counts as size 1.
                    entry.SetSize(1);
                    // The original descriptor, not the equalized one, is used for the actual
                    // browsing, so the inner client still receives the caller's server categories.
                    ClosedValueResult<string> result = InternalResolveBrowsePathToQualifiedName(serverDescriptor, browsePathStartingNodeDescriptor, browsePath);
                    if (!result.Succeeded)
                    {
                        // Successes are kept without expiration, while failures expire after one
                        // minute, so a node that was missing or unreachable is retried later
                        // instead of failing permanently.
                        entry.SetAbsoluteExpiration(TimeSpan.FromMinutes(1));
                    }
                    return result;
                });
            }
        }

        [NotNull]
        private ClosedValueResult<(AENodeDescriptor, BrowsePath)> ResolveQualifiedNameToBrowsePath([NotNull] ServerDescriptor serverDescriptor, [NotNull] string itemId)
        {
            ServerDescriptor equalizedServerDescriptor = EqualizeServerDescriptor(serverDescriptor);
            lock (_serialize)
            {
                // The cache is filled mostly by RecordNodeElements, and the factory below computes
                // only the root case. An unknown name therefore fails and is retried once its
                // one-minute expiration passes.
                return BrowsePathResultTypedMemoryCache.GetOrCreateNotNull((equalizedServerDescriptor, itemId), entry =>
                {
                    entry.SetSize(1);
                    ClosedValueResult<(AENodeDescriptor, BrowsePath)> result = InternalResolveQualifiedNameToBrowsePath(serverDescriptor, itemId);
                    if (!result.Succeeded)
                    {
                        entry.SetAbsoluteExpiration(TimeSpan.FromMinutes(1));
                    }
                    return result;
                });
            }
        }
    }
}
