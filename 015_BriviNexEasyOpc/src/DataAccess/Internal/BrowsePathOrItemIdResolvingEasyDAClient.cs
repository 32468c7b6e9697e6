using System;
using System.Diagnostics;
using System.Linq;

using JetBrains.Annotations;

using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.FileProviders;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Caching.Memory;
using BriviNex.BaseLib.Extensions.FileProviders;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Navigation;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.OperationModel.Generic.Internal;
using BriviNex.BaseLib.Persistence.Storage;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.BaseLib.Xml;

using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.OperationModel;

using ValueResult = BriviNex.BaseLib.OperationModel.ValueResult;

namespace BriviNex.EasyOpc.DataAccess.Internal
{
    /// <summary>
    /// Wraps an <b>IEasyDAClient</b>, adding browse path and item ID resolving functionality.
    /// </summary>
    /// <remarks>
    /// <para>
    /// OPC DA 1.0 servers only work with browse paths. In (very rare) theory, there may be servers that would
    /// only work with <see cref="DANodeDescriptor.ItemId"/>s, and no browse paths.
    /// In practice, the DA3 spec mandates that browsing should be implemented,
    /// i.e. browse paths should be supported by OPC DA 2.0+.
    /// </para>
    /// <para>
    /// However, some OPC DA 3.0 servers seem to only return very short path components for their browse paths,
    /// e.g. just the closing braces of their GUIDs as returned by OPC DA 2.0.
    /// In such cases, item IDs start to become necessary.
    /// </para>
    /// <para>
    /// This class strives to figure out missing browse paths or item IDs from what is available.
    /// It does so through following strategies:
    /// </para>
    /// <list type="number">
    /// <item><description>
    /// Parent browse paths and parent item IDs are obtained from <b>BrowseElements</b> results.
    /// </description></item>
    /// <item><description>
    /// If a browse path is missing, the owner of a parent item ID is found by enumerating child nodes
    /// until one incorporates the item ID.
    /// </description></item>
    /// <item><description>
    /// If an item ID is missing, the owner of a parent browse path is found by enumerating child nodes
    /// until one incorporates the browse name.
    /// </description></item>
    /// </list>
    /// <para>
    /// If a requested operation requires a browse path/item ID and none is available,
    /// it may sound strange that OPC DA category already does not return a missing identifier.
    /// Remember that this feature is already compensating a deficiency. Some servers
    /// actually do not support all of OPC DA historically, they implemented just enough to
    /// pass the "conformance tests". This applies to both the server and its address space.
    /// </para>
    /// </remarks>
#if NET5_0_OR_GREATER
    [System.Runtime.Versioning.UnsupportedOSPlatform("ios")]
    [System.Runtime.Versioning.UnsupportedOSPlatform("maccatalyst")]
    [System.Runtime.Versioning.UnsupportedOSPlatform("tvos")]
    [System.Runtime.Versioning.UnsupportedOSPlatform("android")]
#endif
    [System.Runtime.InteropServices.ComVisible(false)]
    public class BrowsePathOrItemIdResolvingEasyDAClient : DelegatingEasyDAClient
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BrowsePathOrItemIdResolvingEasyDAClient"/> class.
        /// </summary>
        /// <param name="innerClient">
        /// Inner client.
        /// </param>
        /// <seealso cref="ComponentCatalog.CreateComponent{T0,TResult}(ComponentKey,T0)" />
        public BrowsePathOrItemIdResolvingEasyDAClient([NotNull] IEasyDAClient innerClient)
            : this(Always.PassThroughNonNull(innerClient, nameof(innerClient)), null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BrowsePathOrItemIdResolvingEasyDAClient"/> class.
        /// </summary>
        /// <param name="innerClient">
        /// Inner client.
        /// </param>
        /// <param name="cacheStorageProvider">
        /// Cache storage provider.
        /// </param>
        /// <seealso cref="ComponentCatalog.CreateComponent{T0,TResult}(ComponentKey,T0)" />
        public BrowsePathOrItemIdResolvingEasyDAClient([NotNull] IEasyDAClient innerClient, [CanBeNull] IStorageProvider cacheStorageProvider)
            : base(Always.PassThroughNonNull(innerClient, nameof(innerClient)))
        {
            _initializeBrowsePathResultTypedMemoryCache = new Initialize<ITypedMemoryCache<(ServerDescriptor serverDescriptor, string browseName), ClosedValueResult<(DANodeDescriptor nodeDescriptor, BrowsePath browsePath)>>>(CreateBrowsePathResultMemoryCache);
            _initializeItemIdResultTypedMemoryCache = new Initialize<ITypedMemoryCache<(ServerDescriptor serverDescriptor, DANodeDescriptor browsePathStartingNodeDescriptor, BrowsePath browsePath), ClosedValueResult<string>>>(CreateItemIdResultMemoryCache);
            _cacheStorageProvider = cacheStorageProvider;
            _cacheWritableDirectory = _cacheStorageProvider?.SafeGetWritableDirectory();
        }

        /// <summary>
        /// Executes the "BrowseNodes" operation.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        public override DANodeElementCollection BrowseNodes([NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor parentNodeDescriptor, [NotNull] DABrowseParameters browseParameters)
        {
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(parentNodeDescriptor, nameof(parentNodeDescriptor));
            Always.RequiresNotNull(browseParameters, nameof(browseParameters));

            DANodeElementCollection elements = base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
            if (RecordBrowseNodesResults)
                RecordNodeElements(serverDescriptor, parentNodeDescriptor, elements);
            return elements;
        }


        /// <inheritdoc />
        protected override bool DoesTransformNodeDescriptor => true;

        /// <inheritdoc />
        protected override void InnerDispose(bool disposing)
        {
            base.InnerDispose(disposing);
            if (_cacheWritableDirectory != null)
            {
                if (_browsePathResultTypedMemoryCacheDirty)
                    BrowsePathResultTypedMemoryCache.TrySave(_cacheWritableDirectory.GetWritableFileInfo(BrowsePathResultTypedMemoryCacheXmlFileName));
                if (_itemIdResultTypedMemoryCacheDirty)
                    ItemIdResultTypedMemoryCache.TrySave(_cacheWritableDirectory.GetWritableFileInfo(ItemIdResultTypedMemoryCacheXmlFileName));
            }
        }


        protected override ValueResult<DANodeDescriptor> TransformNodeDescriptor(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor, string operationName)
        {
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Always.RequiresNotNull(operationName, nameof(operationName));
            Always.RequiresState(DoesTransformNodeDescriptor);

            // Make sure we get a consistent result.
            ValueResult<DANodeDescriptor> transformResult = base.TransformNodeDescriptor(serverDescriptor, nodeDescriptor, operationName);
            if (!transformResult.Succeeded)
                return transformResult;
            nodeDescriptor = transformResult.Value;

            string itemId = nodeDescriptor.ItemId;
            BrowsePath browsePath = nodeDescriptor.BrowsePath;

            // Compute missing ItemId.
            if (itemId == null && browsePath != null && NeedsItemId(operationName, serverDescriptor))
            {
                nodeDescriptor = nodeDescriptor.Flatten();
                var computeResult = ResolveBrowsePathToItemId(serverDescriptor, nodeDescriptor.BrowsePathStartingNodeDescriptor, nodeDescriptor.BrowsePath);
                if (!computeResult.Succeeded)
                    return ValueResult.Success(nodeDescriptor); // keep the 'itemId' null
                itemId = computeResult.Value;
                return ValueResult.Success(new DANodeDescriptor(nodeDescriptor) { ItemId = itemId });
            }

            // Compute missing browse path and browse path starting node descriptor.
            if (browsePath == null && itemId != null && NeedsBrowsePath(operationName, serverDescriptor))
            {
                var computeResult = ResolveItemIdToBrowsePath(serverDescriptor, itemId);
                if (!computeResult.Succeeded)
                    return ValueResult.Success(nodeDescriptor); // keep the 'browsePath' null
                (var browsePathStartingNodeDescriptor, browsePath) = computeResult.Value;
                return ValueResult.Success(new DANodeDescriptor(nodeDescriptor) { BrowsePathStartingNodeDescriptor = browsePathStartingNodeDescriptor, BrowsePath = browsePath });
            }

            return ValueResult.Success(nodeDescriptor);
        }

        /// <inheritdoc />
        protected override bool WillTransformNodeDescriptor(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor, string operationName)
        {
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Always.RequiresNotNull(operationName, nameof(operationName));

            // If both exist or neither exists, nothing will be done.
            if (nodeDescriptor.HasNodeId == nodeDescriptor.HasBrowsePath)
                return false;

            // If item ID is null and we need it, description will change
            if (nodeDescriptor.ItemId == null && NeedsItemId(operationName, serverDescriptor))
                return true;

            // If browse path is null and we need it, description will change
            if (nodeDescriptor.BrowsePath == null && NeedsBrowsePath(operationName, serverDescriptor))
                return true;

            return false;
        }

        /// <summary>
        /// Returns a server descriptor that is equal for all server categories, for use in cache keys.
        /// </summary>
        [NotNull]
        private static ServerDescriptor EqualizeServerDescriptor([NotNull] ServerDescriptor serverDescriptor)
        {
            if (serverDescriptor.ServerCategories == ServerCategories.All)
                return serverDescriptor;
            return new ServerDescriptor(serverDescriptor) { ServerCategories = ServerCategories.All };
        }

        /// <summary>
        /// Gets a value indicating whether the given server descriptor implies a need for browse paths.
        /// </summary>
        private static bool NeedsBrowsePath([NotNull] string operationName, [NotNull] ServerDescriptor serverDescriptor)
        {
            // Note: For ENUMERATION_NOT_SUPPORTED, rely on exception

            switch (operationName)
            {
                case "BrowseNodes":
                    if (serverDescriptor.ServerCategories.OpcDataAccess10)
                        return true; // needs browse path on the parent node
                    return false;
            }

            return false;
        }

        /// <summary>
        /// Gets a value indicating whether the given server descriptor implies a need for item IDs.
        /// </summary>
        private static bool NeedsItemId([NotNull] string operationName, [NotNull] ServerDescriptor serverDescriptor)
        {
            // Note: For ENUMERATION_NOT_SUPPORTED, rely on exception

            switch (operationName)
            {
                case "BrowseNodes":
                    return
                        serverDescriptor.ServerCategories.OpcDataAccess20 ||
                        serverDescriptor.ServerCategories.OpcDataAccess30 ||
                        serverDescriptor.ServerCategories.OpcXmlDataAccess10;
            }

            return true;
        }

        /// <summary>
        /// Gets the browse path result memory cache.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private ITypedMemoryCache<(ServerDescriptor serverDescriptor, string browseName), ClosedValueResult<(DANodeDescriptor nodeDescriptor, BrowsePath browsePath)>> BrowsePathResultTypedMemoryCache => _initializeBrowsePathResultTypedMemoryCache.Value;

        /// <summary>
        /// Gets the item ID result memory cache.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private ITypedMemoryCache<(ServerDescriptor serverDescriptor, DANodeDescriptor browsePathStartingNodeDescriptor, BrowsePath browsePath), ClosedValueResult<string>> ItemIdResultTypedMemoryCache => _initializeItemIdResultTypedMemoryCache.Value;

        /// <summary>
        /// Gets the value indicating whether to record browse nodes operation results to the memory caches.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool RecordBrowseNodesResults => true;

        /// <summary>
        /// Creates the compare browse path computation result memory cache.
        /// </summary>
        // ReSharper disable once SuggestBaseTypeForParameter
        [NotNull]
        private ITypedMemoryCache<(ServerDescriptor serverDescriptor, string browseName), ClosedValueResult<(DANodeDescriptor nodeDescriptor, BrowsePath browsePath)>> CreateBrowsePathResultMemoryCache()
        {
            var memoryCacheOptions = new MemoryCacheOptions();
            var typedMemoryCache = new MemoryCache(memoryCacheOptions)
                .AsTyped<(ServerDescriptor, string), ClosedValueResult<(DANodeDescriptor, BrowsePath)>>()
                .Observe(_ => _browsePathResultTypedMemoryCacheDirty = true);
            if (_cacheWritableDirectory != null)
                typedMemoryCache.TryLoad(_cacheWritableDirectory.GetWritableFileInfo(BrowsePathResultTypedMemoryCacheXmlFileName));
            _browsePathResultTypedMemoryCacheDirty = false;
            return typedMemoryCache;
        }

        /// <summary>
        /// Creates the compute item ID computation result memory cache.
        /// </summary>
        // ReSharper disable once SuggestBaseTypeForParameter
        [NotNull]
        private ITypedMemoryCache<(ServerDescriptor serverDescriptor, DANodeDescriptor browsePathStartingNodeDescriptor, BrowsePath browsePath), ClosedValueResult<string>> CreateItemIdResultMemoryCache()
        {
            var memoryCacheOptions = new MemoryCacheOptions();
            var typedMemoryCache = new MemoryCache(memoryCacheOptions)
                .AsTyped<(ServerDescriptor, DANodeDescriptor, BrowsePath), ClosedValueResult<string>>()
                .Observe(_ => _itemIdResultTypedMemoryCacheDirty = true);
            if (_cacheWritableDirectory != null)
                typedMemoryCache.TryLoad(_cacheWritableDirectory.GetWritableFileInfo(ItemIdResultTypedMemoryCacheXmlFileName));
            _itemIdResultTypedMemoryCacheDirty = false;
            return typedMemoryCache;
        }

        /// <summary>
        /// Internal implementation of resolving browse path to item ID.
        /// </summary>
        /// <param name="serverDescriptor">
        /// Server descriptor. Must not be null.
        /// </param>
        /// <param name="browsePathStartingNodeDescriptor">
        /// Parent node descriptor. Can be null.
        /// </param>
        /// <param name="browsePath">
        /// Browse path. Must not be null.
        /// </param>
        [NotNull]
        private ClosedValueResult<string> InternalResolveBrowsePathToItemId([NotNull] ServerDescriptor serverDescriptor, [CanBeNull] DANodeDescriptor browsePathStartingNodeDescriptor, [NotNull] BrowsePath browsePath)
        {
            // Make sure empty browse path always resolves to empty item Id, except for root server with null parent.
            if (browsePathStartingNodeDescriptor == null && (browsePath.IsEmpty))
            {
                return ValueResult.ClosedSuccess<string>(String.Empty);
            }

            // Browse path to parent of tested node
            var parentBrowsePath = new BrowsePath(browsePath.BrowseNames.Take(browsePath.BrowseNames.Count - 1));

            // Resolve browse path to item ID of the parent node.
            ClosedValueResult<string> resolveBrowsePathToItemIdResult = ResolveBrowsePathToItemId(serverDescriptor, browsePathStartingNodeDescriptor, parentBrowsePath);
            if (!resolveBrowsePathToItemIdResult.Succeeded)
                return resolveBrowsePathToItemIdResult;
            string parentItemId = resolveBrowsePathToItemIdResult.Value;

            // Browse name
            string browseName = browsePath.BrowseNames.Last();

            // Browse parent node, find the child node and return its item ID.
            var parentNodeDescriptor = new DANodeDescriptor(parentItemId, parentBrowsePath);
            DANodeElementCollection elements;
            try
            {
                elements = base.BrowseNodes(serverDescriptor, parentNodeDescriptor, DABrowseParameters.Default);
            }
            catch (OpcException exception)
            {
                return ValueResult.ClosedFailure<string>(exception.InnerException);
            }
            RecordNodeElements(serverDescriptor, parentNodeDescriptor, elements);
            DANodeElement nodeElement = elements.FirstOrDefault(element => element.Name == browseName);
            // ReSharper disable once ConvertIfStatementToReturnStatement
            if (nodeElement == null)
            {
                return ValueResult.ClosedFailure<string>(new ExtendedCOMException($"Could not resolve OPC Data Access browse name \"{browseName}\" under parent browse path \"{parentBrowsePath}\" and parent item ID \"{parentItemId}\".", unchecked((int)0xC004903D), new XmlQualifiedName2("E_FAIL.0xC004903D", "http://opcfoundation.org/DataAccess/")));
            }

            return ValueResult.ClosedSuccess(nodeElement.ItemId);
        }

        /// <summary>
        /// Internal implementation of resolving item ID to browse path.
        /// </summary>
        /// <param name="serverDescriptor">
        /// Server descriptor. Must not be <b>null</b>.
        /// </param>
        /// <param name="itemId">
        /// Item ID. Must not be <b>null</b>.
        /// </param>
        [NotNull]
        private ClosedValueResult<(DANodeDescriptor nodeDescriptor, BrowsePath browsePath)> InternalResolveItemIdToBrowsePath([NotNull] ServerDescriptor serverDescriptor, [NotNull] string itemId)
        {
            if (String.IsNullOrEmpty(itemId))
            {
                return ValueResult.ClosedSuccess((default(DANodeDescriptor), BrowsePath.Root));
            }

            return ValueResult.ClosedFailure<(DANodeDescriptor, BrowsePath)>(new CustomException("Could not resolve OPC Data Access item ID \"" + itemId + "\" to a browse path.").SetErrorId("BriviNex.{2C4D4BF8}"));
        }

        /// <summary>
        /// Records the browse paths and item IDs of the given node elements into the memory caches.
        /// </summary>
        private void RecordNodeElements([NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor parentNodeDescriptor, [NotNull, ItemNotNull] DANodeElementCollection nodeElements)
        {
            ClosedValueResult<(DANodeDescriptor nodeDescriptor, BrowsePath browsePath)> parentResult;
            if (parentNodeDescriptor.BrowsePath == null)
            {
                if (parentNodeDescriptor.ItemId == null)
                    return;
                parentResult = ResolveItemIdToBrowsePath(serverDescriptor, parentNodeDescriptor.ItemId);
            }
            else
                parentResult = ValueResult.ClosedSuccess((parentNodeDescriptor.BrowsePathStartingNodeDescriptor, parentNodeDescriptor.BrowsePath));

            foreach (DANodeElement nodeElement in nodeElements)
            {
                string itemId = nodeElement.ItemId;
                ClosedValueResult<(DANodeDescriptor nodeDescriptor, BrowsePath browsePath)> browsePathResult = parentResult.Succeeded
                    ? ValueResult.ClosedSuccess((parentResult.Value.nodeDescriptor, parentResult.Value.browsePath + nodeElement.Name))
                    : parentResult;
                ServerDescriptor equalizedServerDescriptor = EqualizeServerDescriptor(serverDescriptor);
                BrowsePathResultTypedMemoryCache.Set((equalizedServerDescriptor, itemId), browsePathResult, new MemoryCacheEntryOptions { Size = 1 });
                if (browsePathResult.Succeeded)
                {
                    (DANodeDescriptor browsePathStartingNodeDescriptor, BrowsePath browsePath) = browsePathResult.Value;
                    ItemIdResultTypedMemoryCache.Set((equalizedServerDescriptor, browsePathStartingNodeDescriptor, browsePath), ValueResult.ClosedSuccess(itemId), new MemoryCacheEntryOptions { Size = 1 });
                }
            }
        }

        /// <summary>
        /// Resolves browse path to item ID, using the memory cache.
        /// </summary>
        [NotNull]
        private ClosedValueResult<string> ResolveBrowsePathToItemId([NotNull] ServerDescriptor serverDescriptor, [CanBeNull] DANodeDescriptor browsePathStartingNodeDescriptor, [NotNull] BrowsePath browsePath)
        {
            ServerDescriptor equalizedServerDescriptor = EqualizeServerDescriptor(serverDescriptor);
            lock (_serialize)
            {
                return ItemIdResultTypedMemoryCache.GetOrCreateNotNull((equalizedServerDescriptor, browsePathStartingNodeDescriptor, browsePath), entry =>
                {
                    entry.SetSize(1);
                    ClosedValueResult<string> result = InternalResolveBrowsePathToItemId(serverDescriptor, browsePathStartingNodeDescriptor, browsePath);
                    if (!result.Succeeded)
                        entry.SetAbsoluteExpiration(TimeSpan.FromMinutes(1));
                    return result;
                });
            }
        }

        /// <summary>
        /// Resolves item ID to browse path, using the memory cache.
        /// </summary>
        [NotNull]
        private ClosedValueResult<(DANodeDescriptor nodeDescriptor, BrowsePath browsePath)> ResolveItemIdToBrowsePath([NotNull] ServerDescriptor serverDescriptor, [NotNull] string itemId)
        {
            ServerDescriptor equalizedServerDescriptor = EqualizeServerDescriptor(serverDescriptor);
            lock (_serialize)
            {
                return BrowsePathResultTypedMemoryCache.GetOrCreateNotNull((equalizedServerDescriptor, itemId), entry =>
                {
                    entry.SetSize(1);
                    ClosedValueResult<(DANodeDescriptor nodeDescriptor, BrowsePath browsePath)> result = InternalResolveItemIdToBrowsePath(serverDescriptor, itemId);
                    if (!result.Succeeded)
                        entry.SetAbsoluteExpiration(TimeSpan.FromMinutes(1));
                    return result;
                });
            }
        }

        private const string BrowsePathResultTypedMemoryCacheXmlFileName = "BrowsePathResultTypedMemoryCache.xml";

        private const string ItemIdResultTypedMemoryCacheXmlFileName = "ItemIdResultTypedMemoryCache.xml";

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _browsePathResultTypedMemoryCacheDirty;

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IStorageProvider _cacheStorageProvider;

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IWritableDirectory _cacheWritableDirectory;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Initialize<ITypedMemoryCache<(ServerDescriptor serverDescriptor, string browseName), ClosedValueResult<(DANodeDescriptor nodeDescriptor, BrowsePath browsePath)>>> _initializeBrowsePathResultTypedMemoryCache;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Initialize<ITypedMemoryCache<(ServerDescriptor serverDescriptor, DANodeDescriptor browsePathStartingNodeDescriptor, BrowsePath browsePath), ClosedValueResult<string>>> _initializeItemIdResultTypedMemoryCache;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _itemIdResultTypedMemoryCacheDirty;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly object _serialize = new object();
    }
}
