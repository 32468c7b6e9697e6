using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.FileProviders;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions.Caching.Memory;
using BriviNex.BaseLib.Extensions.FileProviders;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Navigation;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.OperationModel.Generic.Internal;
using BriviNex.BaseLib.Persistence.Storage;
using BriviNex.BaseLib.Persistence.Xml;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.OperationModel;
using BD=BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Implementation
{
	/// <summary>
	/// An EasyAEClient that resolves browse path of a node descriptor to an item.
	/// </summary>
	internal class BrowsePathResolvingEasyAEClient : DelegatingEasyAEClient
	{
        #region Constructor and Destructor

	    /// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="innerClient"></param>
		public BrowsePathResolvingEasyAEClient([NotNull] IEasyAEClient innerClient)
			: this(BD::Check.PassThroughNonNull(innerClient, "innerClient"), null)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="innerClient"></param>
		/// <param name="cacheStorageProvider"></param>
		public BrowsePathResolvingEasyAEClient([NotNull] IEasyAEClient innerClient, [CanBeNull] IStorageProvider cacheStorageProvider)
			: base(BD::Check.PassThroughNonNull(innerClient, "innerClient"))
		{
			this._initializeBrowsePathResultTypedMemoryCache =
				new Initialize<ITypedMemoryCache<(ServerDescriptor, string), ClosedValueResult<(AENodeDescriptor, BrowsePath)>>>(
					CreateBrowsePathResultMemoryCache);
			this._initializeQualifiedNameResultTypedMemoryCache =
				new Initialize<ITypedMemoryCache<(ServerDescriptor, AENodeDescriptor, BrowsePath), ClosedValueResult<string>>>(
					CreateQualifiedNameResultMemoryCache);

			this._cacheStorageProvider = cacheStorageProvider;
		}

        #endregion

		/// <summary>
		/// Returns a server descriptor with the minimum set of categories to be cached.
		/// </summary>
		/// <param name="serverDescriptor"></param>
		/// <returns></returns>
		[NotNull]
		private static ServerDescriptor EqualizeServerDescriptor([NotNull] ServerDescriptor serverDescriptor)
		{
			// Cache keys use a copy with all categories, so requests that differ only in
			// categories share entries; otherwise each category combination would browse and cache
			// separately.
			if (serverDescriptor.ServerCategories != ServerCategories.All)
				return new ServerDescriptor(serverDescriptor) {ServerCategories = ServerCategories.All};

			return serverDescriptor;
		}

		/// <summary>
		/// Indicates whether a qualified name of a node descriptor is needed for given server descriptor.
		/// </summary>
		/// <param name="serverDescriptor"></param>
		/// <returns></returns>
		private static bool NeedsQualifiedName([NotNull] ServerDescriptor serverDescriptor) => serverDescriptor.ServerCategories.OpcAlarmsAndEvents10;

		#region IEasyAEClient implementation

		/// <summary>Browses child nodes of a given parent node.</summary>
		/// <param name="serverDescriptor">Server descriptor.</param>
		/// <param name="parentNodeDescriptor">Parent node descriptor.</param>
		/// <param name="browseParameters">Browse parameters.</param>
		/// <returns>Child nodes of the parent node.</returns>
		public override AENodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor,
			AENodeDescriptor parentNodeDescriptor, AEBrowseParameters browseParameters)
		{
			var result = base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
			// Every browse result, including those from callers, seeds the caches both ways.
			if (this.RecordBrowseNodesResults)
				this.RecordNodeElements(serverDescriptor, parentNodeDescriptor, result);
			return result;
		}

		#endregion

		#region DelegatingEasyAEClient ovverride implementation

		#region Properties

		/// <summary>
		/// Whether the client does transform the node descriptor.
		/// </summary>
		protected override bool DoesTransformNodeDescriptor
		{
			get { return true; }
		}

		#endregion

		#region Methods

		/// <summary>The inner Dispose method handling the actual release of managed and unmanaged resources.</summary>
		/// <param name="disposing">If <c>true</c>, it was called from the Dispose method.</param>
		protected override void InnerDispose(bool disposing)
		{
			base.InnerDispose(disposing);

			// Caches are saved only when a storage provider was given. Reading the cache
			// properties here builds the caches (and loads their files) if they were never used.
			if (this._cacheStorageProvider != null)
			{
				var writableDirectory = this._cacheStorageProvider.GetWritableDirectory();
				// These file names must match the ones used by TryLoad in the Create methods, or
				// saved entries are never loaded back.
				this.BrowsePathResultTypedMemoryCache.TrySave(writableDirectory.GetWritableFileInfo("BrowsePathResultTypedMemoryCache.xml"));
				this.QualifiedNameResultTypedMemoryCache.TrySave(writableDirectory.GetWritableFileInfo("QualifiedNameResultTypedMemoryCache.xml"));
			}
		}

		/// <summary>Transforms a partial node descriptor to a full node descriptor.</summary>
		/// <param name="serverDescriptor">Server descriptor.</param>
		/// <param name="nodeDescriptor">Partial node descriptor.</param>
		/// <returns>A full node descriptor.</returns>
		protected override ValueResult<AENodeDescriptor> TransformNodeDescriptor(ServerDescriptor serverDescriptor,
			AENodeDescriptor nodeDescriptor)
		{
			var resultPrevious = base.TransformNodeDescriptor(serverDescriptor, nodeDescriptor);
			if (!resultPrevious.Succeeded)
				return resultPrevious;
			nodeDescriptor = resultPrevious.Value;

			// We are in business only for node descriptors with browse path and no qualified name.
			string qualifiedName = nodeDescriptor.NodeId;
			var browsePath = nodeDescriptor.BrowsePath;
			// Resolution happens only when the node has no NodeId, has a browse path, and the
			// server is used for OPC Alarms&Events 1.0. This condition must stay in line with
			// WillTransformNodeDescriptor.
			if ((qualifiedName == null) && (browsePath != null) && NeedsQualifiedName(serverDescriptor))
			{
				// Flattening comes first, so the starting node descriptor passed on is the one the
				// path is relative to after flattening.
				nodeDescriptor = nodeDescriptor.Flatten();
				browsePath = nodeDescriptor.BrowsePath;

				var resultResolve = this.ResolveBrowsePathToQualifiedName(serverDescriptor,
					nodeDescriptor.BrowsePathStartingNodeDescriptor,
					browsePath);
				if (!resultResolve.Succeeded)
					return ValueResult.Success(nodeDescriptor); // Optimistically let it go as is.
				qualifiedName = resultResolve.Value;

				return ValueResult.Success(new AENodeDescriptor(nodeDescriptor)
					{
						QualifiedName = qualifiedName,
					});
			}

			// Return the node descriptor as is.
			return ValueResult.Success(nodeDescriptor);
		}

		// Indicates whether node descriptor transformation is needed (needs to be before it has been transformed).
		// In this case, it is true when browse path has positive length and qualified name is not specified
		// (so that it can be supposedly queried)
		// and associated selector specified in server descriptor requires them.
		/// <summary>Indicates whether the <c>TransformNodeDescriptor</c> method will need to
		/// transform the node descriptor.</summary>
		/// <param name="serverDescriptor">Server descriptor.</param>
		/// <param name="nodeDescriptor">Node descriptor.</param>
		/// <returns><c>true</c> if the method <c>TransformNodeDescriptor</c> would alter the <c>nodeDescriptor</c>.</returns>
		protected override bool WillTransformNodeDescriptor(ServerDescriptor serverDescriptor,
			AENodeDescriptor nodeDescriptor)
		{
			// Uses HasBrowsePath where TransformNodeDescriptor checks BrowsePath != null, and
			// QualifiedName where it checks NodeId; keep both in line.
			if ((nodeDescriptor.QualifiedName == null) && nodeDescriptor.HasBrowsePath && NeedsQualifiedName(serverDescriptor))
				return true;

			return false;
		}

		#endregion // methods

		#endregion // DelegatingEasyAEClient ovverride implementation

		#region Private Instance Fields

		// Dependencies.
		[CanBeNull] private readonly IStorageProvider _cacheStorageProvider;

		[DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
		private readonly object _serialize = new object();

		#endregion // Private Instance Fields

		#region Caching Members

		#region Memory Cache

		[DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
		private readonly Initialize<ITypedMemoryCache<(ServerDescriptor serverDescriptor, string qualifiedName),
				ClosedValueResult<
					(AENodeDescriptor startingNodeDescriptor, BrowsePath browsePath)>>>
			_initializeBrowsePathResultTypedMemoryCache;

		[DebuggerBrowsableAttribute(DebuggerBrowsableState.Never), NotNull]
		private ITypedMemoryCache<(ServerDescriptor serverDescriptor, string qualifiedName),
				ClosedValueResult<
					(AENodeDescriptor startingNodeDescriptor, BrowsePath browsePath)>> BrowsePathResultTypedMemoryCache =>
			this._initializeBrowsePathResultTypedMemoryCache.Value;

		[DebuggerBrowsableAttribute(DebuggerBrowsableState.Never), NotNull]
		private readonly Initialize<ITypedMemoryCache<(ServerDescriptor serverDescriptor, AENodeDescriptor nodeDescriptor, BrowsePath browsePath),
				ClosedValueResult<string>>>
			_initializeQualifiedNameResultTypedMemoryCache;

		[DebuggerBrowsableAttribute(DebuggerBrowsableState.Never), NotNull]
		private ITypedMemoryCache<(ServerDescriptor serverDescriptor, AENodeDescriptor nodeDescriptor, BrowsePath browsePath),
				ClosedValueResult<string>> QualifiedNameResultTypedMemoryCache =>
			this._initializeQualifiedNameResultTypedMemoryCache.Value;

		#endregion // Memory Cache

		#region Testing and Tuning

		// Switch for determining whether BrowseNodes cache operation results while calling actual procedurs
		// 'BrowseNodes'.
		private bool RecordBrowseNodesResults => true;

		[NotNull]
		private ITypedMemoryCache<(ServerDescriptor serverDescriptor, string qualifiedName),
				ClosedValueResult<(AENodeDescriptor startingNodeDescriptor, BrowsePath browsePath)>>
			CreateBrowsePathResultMemoryCache()
		{
			// Created lazily on first use; the saved file is loaded at that time, so entries saved
			// by an earlier instance are available before any browsing.
			var cache = new AdaptedTypedMemoryCache<(ServerDescriptor serverDescriptor, string qualifiedName),
					ClosedValueResult<(AENodeDescriptor startingNodeDescriptor, BrowsePath browsePath)>>(
				new MemoryCache(new MemoryCacheOptions()));
			if (this._cacheStorageProvider != null)
			{
				cache.TryLoad(this._cacheStorageProvider.GetWritableDirectory()
					.GetWritableFileInfo("BrowsePathResultTypedMemoryCache.xml"));
			}

			return cache;
		}

		[NotNull]
		private ITypedMemoryCache<(ServerDescriptor serverDescriptor, AENodeDescriptor nodeDescriptor, BrowsePath browsePath),
				ClosedValueResult<string>>
			CreateQualifiedNameResultMemoryCache()
		{
			var cache = new AdaptedTypedMemoryCache<(ServerDescriptor serverDescriptor, AENodeDescriptor nodeDescriptor, BrowsePath browsePath),
					ClosedValueResult<string>>(
				new MemoryCache(new MemoryCacheOptions()));
			if (this._cacheStorageProvider != null)
			{
				cache.TryLoad(this._cacheStorageProvider.GetWritableDirectory()
					.GetWritableFileInfo("QualifiedNameResultTypedMemoryCache.xml"));
			}

			return cache;
		}

		#endregion // Testing and Tuning

		#endregion // Caching Members

		#region Path to item ID resolution

		[NotNull]
		private ClosedValueResult<string> InternalResolveBrowsePathToQualifiedName([NotNull] ServerDescriptor serverDescriptor,
			[CanBeNull] AENodeDescriptor browsePathStartingNodeDescriptor, [NotNull] BrowsePath browsePath)
		{
			// Recursion base case: an empty path with no starting node is the root, whose
			// qualified name is the empty string. An empty path with a starting node resolves to
			// the qualified name of the starting node.
			if (browsePath.IsEmpty)
				return ValueResult.ClosedSuccess(browsePathStartingNodeDescriptor?.QualifiedName ?? string.Empty);

			// Drops the last browse name, so "A/B/C" is resolved by first resolving "A/B", which
			// goes through the cache and recurses down to the root. Each level browses the server
			// only once per cache lifetime.
			var parentBrowsePath = new BrowsePath(browsePath.BrowseNames.Take(browsePath.BrowseNames.Count - 1));
			var resultResolveParent = this.ResolveBrowsePathToQualifiedName(serverDescriptor, browsePathStartingNodeDescriptor, parentBrowsePath);
			if (!resultResolveParent.Succeeded)
				return resultResolveParent;
			var parentQualifiedName = resultResolveParent.Value;

			var browseName = browsePath.BrowseNames.Last();

			// Browse the hierarchy to get the result.
			AENodeElementCollection nodeElements;
			AENodeDescriptor parentNodeDescriptor = new AENodeDescriptor(parentQualifiedName, parentBrowsePath);
			try
			{
				nodeElements = this.BrowseNodes(serverDescriptor,
					parentNodeDescriptor,
					AEBrowseParameters.Default);
			}
			catch (OpcException exception)
			{
				// Only the inner exception of an OpcException is kept in the failure; other
				// exceptions propagate to the caller.
				return ValueResult.ClosedFailure<string>(exception.InnerException);
			}

			// Browsing the parent also fills both caches for every sibling, so later lookups of
			// sibling paths need no server round trip.
			this.RecordNodeElements(serverDescriptor, parentNodeDescriptor, nodeElements);

			// The first child whose name matches wins; if names repeat under one parent, later
			// matches are never returned.
			var nodeElement = nodeElements
				.FirstOrDefault(element => element.Name == browseName);
			if (nodeElement == null)
			{
				var errorMessage = string.Format(
					"Could not resolve OPC Alarms&Events browse name \"{0}\" under parent browse path \"{1}\" and parent item ID \"{2}\".",
					browseName, parentBrowsePath, parentQualifiedName);
				return ValueResult.ClosedFailure<string>(new ExtendedCOMException(errorMessage));
			}

			return ValueResult.ClosedSuccess(nodeElement.QualifiedName);
		}

		[NotNull]
		private ClosedValueResult<(AENodeDescriptor nodeDescriptor, BrowsePath browsePath)>
			InternalResolveQualifiedNameToBrowsePath([NotNull] ServerDescriptor serverDescriptor, [NotNull] string qualifiedName)
		{
			// If item ID passed to this method is empty, the result will be an empty browse path - don't try to
			// evaluate it.
			if (string.IsNullOrEmpty(qualifiedName))
				return ValueResult.ClosedSuccess((
					(AENodeDescriptor) null,
					BrowsePath.Root));

			return ValueResult.ClosedFailure<(AENodeDescriptor, BrowsePath)>(
				new CustomException($"Could not resolve OPC Alarms&Events qualified name \"{qualifiedName}\" to a browse path.")
				.SetErrorId("{CAB0E81F}"));
		}

		// Assuming that the elements passed in have browse paths relative to the parent.
		private void RecordNodeElements([NotNull] ServerDescriptor serverDescriptor,
			[NotNull] AENodeDescriptor parentNodeDescriptor, [ElementsNotNullAttribute] [NotNull] AENodeElementCollection nodeElements)
		{
			// We need to do something different
			// when the parent is specified by browse path than when it is specified by item ID.
			ClosedValueResult<(AENodeDescriptor startingNodeDescriptor, BrowsePath browsePath)> resultParent;
#pragma warning disable 252
			if (null == parentNodeDescriptor.BrowsePath)
#pragma warning restore 252
			{
				// A parent with neither browse path nor qualified name gives no base to build
				// child paths on, so nothing is recorded.
				if (parentNodeDescriptor.QualifiedName == null)
					return;

				resultParent = this.ResolveQualifiedNameToBrowsePath(serverDescriptor, parentNodeDescriptor.QualifiedName);
			}
			else
			{
				resultParent = ValueResult.ClosedSuccess((
					parentNodeDescriptor.BrowsePathStartingNodeDescriptor,
					parentNodeDescriptor.BrowsePath));
			}

			// Actual work goes here.
			foreach (var element in nodeElements)
			{
				var qualifiedName = element.QualifiedName;

				ClosedValueResult<(AENodeDescriptor startingNodeDescriptor, BrowsePath browsePath)> result;
				if (resultParent.Succeeded)
				{
					result = ValueResult.ClosedSuccess((
						resultParent.Value.startingNodeDescriptor,
						resultParent.Value.browsePath + element.Name));
				}
				else
				{
					// When the parent path cannot be resolved, each child is cached with the
					// parent's failure. These entries have no expiration, unlike failures cached
					// by the resolve methods.
					result = resultParent;
				}

				// Equalized the same way as in the resolve methods, so the keys written here match
				// the keys they read.
				var equalizedServerDescriptor = EqualizeServerDescriptor(serverDescriptor);
				// Normal, non-conditional insertion.
				this.BrowsePathResultTypedMemoryCache.Set((equalizedServerDescriptor, qualifiedName), result,
					new MemoryCacheEntryOptions()
					{
						Size = 1
					});
				// The inverse entry is keyed by starting node and full path, the same key
				// ResolveBrowsePathToQualifiedName looks up.
				if (result.Succeeded)
				{
					// If successful, also insert inverse result.
					this.QualifiedNameResultTypedMemoryCache.Set((equalizedServerDescriptor, result.Value.startingNodeDescriptor, result.Value.browsePath),
						ValueResult.ClosedSuccess(qualifiedName),
						new MemoryCacheEntryOptions()
						{
							Size = 1
						});
				}
			}
		}

		/// <summary>
		/// Resolves the <paramref name="browsePath"/>, relative to
		/// the <paramref name="browsePathStartingNodeDescriptor"/>, to a qualified name.
		/// </summary>
		/// <param name="serverDescriptor"></param>
		/// <param name="browsePathStartingNodeDescriptor"></param>
		/// <param name="browsePath"></param>
		/// <returns></returns>
		[NotNull]
		private ClosedValueResult<string> ResolveBrowsePathToQualifiedName([NotNull] ServerDescriptor serverDescriptor,
			[CanBeNull] AENodeDescriptor browsePathStartingNodeDescriptor, [NotNull] BrowsePath browsePath)
		{
			var equalizedServerDescriptor = EqualizeServerDescriptor(serverDescriptor);

			lock (this._serialize)
			{
				// The lock spans the factory as well, so resolution runs under _serialize, and the
				// recursive call from InternalResolveBrowsePathToQualifiedName re-enters it on the
				// same thread, which Monitor allows.
				return this.QualifiedNameResultTypedMemoryCache.GetOrCreateNotNull((equalizedServerDescriptor, browsePathStartingNodeDescriptor, browsePath), entry =>
				{
					// Entries have size 1 so they would count one unit each against a size limit;
					// the options created here set no limit.
					entry.SetSize(1);

					// Perform actual resolution.
					var result = this.InternalResolveBrowsePathToQualifiedName(serverDescriptor, browsePathStartingNodeDescriptor, browsePath);

					// Expire unsuccessful results after some duration.
					if (!result.Succeeded)
						entry.SetAbsoluteExpiration(TimeSpan.FromMinutes(1));

					return result;
				});
			}
		}

		/// <summary>
		/// Resolves the <paramref name="itemId"/> to a browse path.
		/// </summary>
		/// <param name="serverDescriptor"></param>
		/// <param name="itemId"></param>
		/// <returns></returns>
		[NotNull]
		private ClosedValueResult<(AENodeDescriptor startingNodeDescriptor, BrowsePath browsePath)>
			ResolveQualifiedNameToBrowsePath([NotNull] ServerDescriptor serverDescriptor, [NotNull] string itemId)
		{
			var equalizedServerDescriptor = EqualizeServerDescriptor(serverDescriptor);

			lock (this._serialize)
			{
				// Keyed by the equalized server descriptor, matching the keys RecordNodeElements
				// writes, so recorded entries are found here.
				return this.BrowsePathResultTypedMemoryCache.GetOrCreateNotNull((equalizedServerDescriptor, itemId), entry =>
				{
					entry.SetSize(1);

					// Perform actual resolution.
					var result = this.InternalResolveQualifiedNameToBrowsePath(serverDescriptor, itemId);

					// Expire unsuccessful results after some duration.
					if (!result.Succeeded)
						entry.SetAbsoluteExpiration(TimeSpan.FromMinutes(1));

					return result;
				});
			}
		}

		#endregion // Path to item ID resolution
	}
}
