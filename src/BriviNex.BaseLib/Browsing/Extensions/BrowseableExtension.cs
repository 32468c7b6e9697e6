/*
 * Wraps an IBrowseable in decorator objects. Each method returns a new wrapper around the given
 * browseable, so calls chain, as in browseable.Cache().Root(node). All arguments are checked for
 * null first, and each method promises a non-null result. Only Extend does more than construct,
 * because it also registers the extender under the given parent. The LeavesToBranches overload
 * without types calls the one with types, and that overload can put a cache between the wrapper
 * and the base.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Browsing.Extensions
{
    /// <summary>
    /// Provides extension methods for the <see cref="IBrowseable"/> interface.
    /// </summary>
    [ComVisible(false)]
    public static class BrowseableExtension
    {
        /// <summary>
        /// Transforms this browseable to add cache to it.
        /// </summary>
        [NotNull]
        public static CachedBrowseable Cache([NotNull] this IBrowseable browseable)
        {
            // Each call builds a new cache wrapper, so calling Cache twice nests two caches
            // instead of reusing one.
            ContractUtils.RequiresNotNull(browseable, "browseable");
            ContractUtils.EnsuresNotNullResult<CachedBrowseable>();
            return new CachedBrowseable(browseable);
        }


        /// <summary />
        [NotNull]
        public static ExtensionBrowseable Extend([NotNull] this IBrowseable browseable,
            [NotNull] object parentNode,
            [NotNull] IBrowseable extenderBrowseable)
        {
            ContractUtils.RequiresNotNull(browseable, "browseable");
            ContractUtils.RequiresNotNull(parentNode, "parentNode");
            ContractUtils.RequiresNotNull(extenderBrowseable, "extenderBrowseable");
            ContractUtils.EnsuresNotNullResult<ExtensionBrowseable>();
            // The extender is added before the wrapper is returned, so the caller gets an object
            // that already holds one extension.
            var extensionBrowseable = new ExtensionBrowseable(browseable);
            // Further extenders can be added to the returned object through the
            // ExtensionBrowseable overload of Extend, which reuses this wrapper.
            extensionBrowseable.AddExtension(parentNode, extenderBrowseable);
            return extensionBrowseable;
        }


        /// <summary />
        [NotNull]
        public static LeavesToBranchesBrowseable LeavesToBranches([NotNull] this IBrowseable browseable,
            bool keepOriginalLeaves, bool cacheBase)
        {
            // Only the browseable is checked here; the type list built below is never null.
            ContractUtils.RequiresNotNull(browseable, "browseable");
            ContractUtils.EnsuresNotNullResult<LeavesToBranchesBrowseable>();
            // Every leaf type derives from object, so all leaves are presented as branches.
            return browseable.LeavesToBranches(new[] { typeof(object) }, keepOriginalLeaves, cacheBase);
        }

        /// <summary />
        [NotNull]
        public static LeavesToBranchesBrowseable LeavesToBranches([NotNull] this IBrowseable browseable,
            [NotNull] IEnumerable<System.Type> types, bool keepOriginalLeaves, bool cacheBase)
        {
            ContractUtils.RequiresNotNull(browseable, "browseable");
            // The type list must be non-null, but an empty list is not rejected here.
            ContractUtils.RequiresNotNull(types, "types");
            ContractUtils.EnsuresNotNullResult<LeavesToBranchesBrowseable>();
            // The base is browsed twice for each parent (for branches and for leaves), which a cache avoids.
            return new LeavesToBranchesBrowseable(cacheBase ? browseable.Cache() : browseable, types, keepOriginalLeaves);
        }

        /// <summary />
        [NotNull]
        public static RootedBrowseable Root([NotNull] this IBrowseable browseable,
            [NotNull] object rootNode)
        {
            ContractUtils.RequiresNotNull(browseable, "browseable");
            ContractUtils.RequiresNotNull(rootNode, "rootNode");
            ContractUtils.EnsuresNotNullResult<RootedBrowseable>();
            // The root node must be non-null and is handed to the new wrapper as given.
            return new RootedBrowseable(browseable, rootNode);
        }


        /// <summary />
        [NotNull]
        public static TypeMatchBrowseable TypeMatch([NotNull] this IBrowseable browseable,
            [NotNull] ISet<System.Type> matchTypes)
        {
            ContractUtils.RequiresNotNull(browseable, "browseable");
            ContractUtils.RequiresNotNull(matchTypes, "matchTypes");
            ContractUtils.EnsuresNotNullResult<TypeMatchBrowseable>();
            // The set is passed straight to the wrapper's constructor.
            return new TypeMatchBrowseable(browseable, matchTypes);
        }
    }
}
