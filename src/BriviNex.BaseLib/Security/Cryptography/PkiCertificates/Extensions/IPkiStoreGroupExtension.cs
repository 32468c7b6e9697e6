using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions
{
    /// <summary>
    ///   Provides extensions for implementers of <see cref="IPkiStoreGroup"/>.
    /// </summary>
    [PublicAPI]
    [ComVisible(false)]
    public static class IPkiStoreGroupExtension
    {
        /// <summary>
        ///   Copies certificates matching a thumbprint mask from source store to destination store.
        /// </summary>
        /// <param name="pkiStoreGroup">
        ///   PKI store group.
        /// </param>
        /// <param name="sourceStoreName">
        ///   Source store name.
        /// </param>
        /// <param name="destinationStoreName">
        ///   Destination store name. If a PKI store of this name does not exist, it is silently created.
        /// </param>
        /// <param name="thumbprintPattern">
        ///   Wildcard thumbprint pattern, specific or containing wildcard characters "*" and/or "?".
        /// </param>
        /// <param name="overwrite">
        ///   If <c>true</c>, the copied certificate replaces an identical one already existing at the destination.
        /// </param>
        /// <param name="withPrivateKeys">
        ///   If <c>true</c>, private keys are copied too.
        /// </param>
        /// <param name="password">
        ///   Password used to copy the private keys.
        /// </param>
        /// <returns>
        ///   Number of certificates actually copied (added or overwritten).
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(CryptographicException))]
        public static int CopyMatchingCertificates([NotNull] this IPkiStoreGroup pkiStoreGroup,
            [NotNull] string sourceStoreName, [NotNull] string destinationStoreName,
            [NotNull] string thumbprintPattern, bool overwrite, bool withPrivateKeys, [NotNull] string password)
        {
            // Every argument is checked before any store lookup, so a null argument fails before
            // anything is copied.
            Always.RequiresNotNull(pkiStoreGroup, nameof(pkiStoreGroup));
            Always.RequiresNotNull(sourceStoreName, nameof(sourceStoreName));
            Always.RequiresNotNull(destinationStoreName, nameof(destinationStoreName));
            Always.RequiresNotNull(thumbprintPattern, nameof(thumbprintPattern));
            Always.RequiresNotNull(password, nameof(password));

            // Get store objects
            var sourceStore = pkiStoreGroup.GetStore(sourceStoreName);
            // GetStore throws for an unknown name, so a missing destination fails here and is not
            // created, contrary to the parameter documentation.
            var destinationStore = pkiStoreGroup.GetStore(destinationStoreName);

            // Copy
            return sourceStore.CopyMatchingCertificates(destinationStore, thumbprintPattern, overwrite, withPrivateKeys,
                password);
        }

        /// <summary>
        ///   Finds store by name.
        /// </summary>
        /// <param name="pkiStoreGroup">
        ///   PKI store group.
        /// </param>
        /// <param name="name">
        ///   PKI store name.
        /// </param>
        /// <returns>
        ///   PKI store found, or <c>null</c> if not found.
        /// </returns>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        public static IPkiStore FindStore([NotNull] this IPkiStoreGroup pkiStoreGroup, [NotNull] string name)
        {
            Always.RequiresNotNull(pkiStoreGroup, nameof(pkiStoreGroup));
            Always.RequiresNotNull(name, nameof(name));

            // The lookup follows the key comparer of StoreDictionary, which also decides whether
            // names are case-sensitive.
            return pkiStoreGroup.StoreDictionary.TryGetValue(name, out var result) ? result : null;
        }

        /// <summary>
        ///   Gets store of specified name.
        /// </summary>
        /// <param name="pkiStoreGroup">
        ///   PKI store group.
        /// </param>
        /// <param name="name">
        ///   PKI store name.
        /// </param>
        /// <returns>
        ///   PKI store.
        /// </returns>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(CryptographicException))]
        public static IPkiStore GetStore([NotNull] this IPkiStoreGroup pkiStoreGroup, [NotNull] string name)
        {
            Always.RequiresNotNull(pkiStoreGroup, nameof(pkiStoreGroup));
            Always.RequiresNotNull(name, nameof(name));

            var result = pkiStoreGroup.FindStore(name);
            // A missing store becomes a CryptographicException and never a null result.
            if (result == null)
                throw new CryptographicException($"PKI store \"{name}\" not found.")
                    .SetErrorId("BriviNex.{42C3CD77}");

            return result;
        }

        /// <summary>
        ///   Gets [PKI store info]s of all available PKI stores.
        /// </summary>
        /// <param name="pkiStoreGroup">
        ///   PKI store group.
        /// </param>
        /// <returns>
        ///   Enumeration of PKI store infos.
        /// </returns>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(CryptographicException))]
        public static System.Collections.Generic.IEnumerable<IPkiStoreInfo> GetStoreInfos(
            [NotNull] this IPkiStoreGroup pkiStoreGroup)
        {
            // The null check runs right away, but the Select is deferred, so store infos are built
            // only when the sequence is enumerated.
            Always.PassThroughNonNull(pkiStoreGroup, nameof(pkiStoreGroup));

            return
                (System.Collections.Generic.IEnumerable<IPkiStoreInfo>)
                pkiStoreGroup
                    .StoreDictionary
                    .Keys
                    .Select(pkiStoreGroup.GetStoreInfo)
                    .DynamicCast(pkiStoreGroup.StoreInfoType);
        }

        /// <summary>
        ///   Determines whether any of the PKI stores in the store group is a shared store.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public static bool? IsShared([NotNull] this IPkiStoreGroup pkiStoreGroup)
        {
            // Starts from false. A store reporting true makes the result true, and later stores
            // cannot change it; otherwise the last store's value wins, so a trailing null store
            // gives null. An empty dictionary gives false.
            return Always.PassThroughNonNull(pkiStoreGroup, nameof(pkiStoreGroup))
                .StoreDictionary
                .Values
                .Aggregate((bool?) false, (isSharedSoFar, store) =>
                {
                    var storeIsShared = store.IsShared;
                    return !isSharedSoFar.GetValueOrDefault() && (storeIsShared.GetValueOrDefault() || isSharedSoFar != null)
                        ? storeIsShared
                        : isSharedSoFar;
                });
        }

        /// <summary>
        ///   Moves certificates matching a thumbprint mask from source store to destination store.
        /// </summary>
        /// <param name="pkiStoreGroup">
        ///   PKI store group.
        /// </param>
        /// <param name="sourceStoreName">
        ///   Source store name.
        /// </param>
        /// <param name="destinationStoreName">
        ///   Destination store name. If a PKI store of this name does not exist, it is silently created.
        /// </param>
        /// <param name="thumbprintPattern">
        ///   Wildcard thumbprint pattern, specific or containing wildcard characters "*" and/or "?".
        /// </param>
        /// <returns>
        ///   Number of certificates actually moved (added or overwritten).
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(CryptographicException))]
        public static int MoveMatchingCertificates([NotNull] this IPkiStoreGroup pkiStoreGroup,
            [NotNull] string sourceStoreName,
            [NotNull] string destinationStoreName, [NotNull] string thumbprintPattern)
        {
            Always.RequiresNotNull(pkiStoreGroup, nameof(pkiStoreGroup));
            Always.RequiresNotNull(sourceStoreName, nameof(sourceStoreName));
            Always.RequiresNotNull(destinationStoreName, nameof(destinationStoreName));
            Always.RequiresNotNull(thumbprintPattern, nameof(thumbprintPattern));

            // This overload always overwrites.
            return pkiStoreGroup.MoveMatchingCertificates(sourceStoreName, destinationStoreName, thumbprintPattern,
                true);
        }

        /// <summary>
        ///   Moves certificates matching a thumbprint mask from source store to destination store.
        /// </summary>
        /// <param name="pkiStoreGroup">
        ///   PKI store group.
        /// </param>
        /// <param name="sourceStoreName">
        ///   Source store name.
        /// </param>
        /// <param name="destinationStoreName">
        ///   Destination store name. If a PKI store of this name does not exist, it is silently created.
        /// </param>
        /// <param name="thumbprintPattern">
        ///   Wildcard thumbprint pattern, specific or containing wildcard characters "*" and/or "?".
        /// </param>
        /// <param name="overwrite">
        ///   If <c>true</c>, the moved certificate replaces an identical one already existing at the destination.
        /// </param>
        /// <returns>
        ///   Number of certificates actually moved (added or overwritten).
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(CryptographicException))]
        public static int MoveMatchingCertificates([NotNull] this IPkiStoreGroup pkiStoreGroup,
            [NotNull] string sourceStoreName,
            [NotNull] string destinationStoreName, [NotNull] string thumbprintPattern, bool overwrite)
        {
            Always.RequiresNotNull(pkiStoreGroup, nameof(pkiStoreGroup));
            Always.RequiresNotNull(sourceStoreName, nameof(sourceStoreName));
            Always.RequiresNotNull(destinationStoreName, nameof(destinationStoreName));
            Always.RequiresNotNull(thumbprintPattern, nameof(thumbprintPattern));

            // Never moves private keys, so the empty password is only a placeholder that is not
            // used for keys.
            return pkiStoreGroup.MoveMatchingCertificates(sourceStoreName, destinationStoreName, thumbprintPattern,
                overwrite, false, "");
        }

        /// <summary>
        ///   Moves certificates matching a thumbprint mask from source store to destination store.
        /// </summary>
        /// <param name="pkiStoreGroup">
        ///   PKI store group.
        /// </param>
        /// <param name="sourceStoreName">
        ///   Source store name.
        /// </param>
        /// <param name="destinationStoreName">
        ///   Destination store name. If a PKI store of this name does not exist, it is silently created.
        /// </param>
        /// <param name="thumbprintPattern">
        ///   Wildcard thumbprint pattern, specific or containing wildcard characters "*" and/or "?".
        /// </param>
        /// <param name="overwrite">
        ///   If <c>true</c>, the moved certificate replaces an identical one already existing at the destination.
        /// </param>
        /// <param name="withPrivateKeys">
        ///   If <c>true</c>, private keys are moved too.
        /// </param>
        /// <param name="password">
        ///   Password used to move the private keys.
        /// </param>
        /// <returns>
        ///   Number of certificates actually moved (added or overwritten).
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(CryptographicException))]
        public static int MoveMatchingCertificates([NotNull] this IPkiStoreGroup pkiStoreGroup,
            [NotNull] string sourceStoreName,
            [NotNull] string destinationStoreName, [NotNull] string thumbprintPattern, bool overwrite,
            bool withPrivateKeys,
            [NotNull] string password)
        {
            Always.RequiresNotNull(pkiStoreGroup, nameof(pkiStoreGroup));
            Always.RequiresNotNull(sourceStoreName, nameof(sourceStoreName));
            Always.RequiresNotNull(destinationStoreName, nameof(destinationStoreName));
            Always.RequiresNotNull(thumbprintPattern, nameof(thumbprintPattern));
            Always.RequiresNotNull(password, nameof(password));

            // Get store objects
            var sourceStore = pkiStoreGroup.GetStore(sourceStoreName);
            // Both stores are resolved before the move, so an unknown name throws before any
            // certificate leaves the source.
            var destinationStore = pkiStoreGroup.GetStore(destinationStoreName);

            // Move
            return sourceStore.MoveMatchingCertificates(destinationStore, thumbprintPattern, overwrite, withPrivateKeys,
                password);
        }

        /// <summary>
        ///   Removes certificates matching a thumbprint mask from the the specified store.
        /// </summary>
        /// <param name="pkiStoreGroup">
        ///   PKI store group.
        /// </param>
        /// <param name="storeName">
        ///   Store name.
        /// </param>
        /// <param name="thumbprintPattern">
        ///   Wildcard thumbprint pattern, specific or containing wildcard characters "*" and/or "?".
        /// </param>
        /// <returns>
        ///   Number of certificates actually removed.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(CryptographicException))]
        public static int RemoveMatchingCertificates([NotNull] this IPkiStoreGroup pkiStoreGroup, [NotNull] string storeName,
            [NotNull] string thumbprintPattern)
        {
            Always.RequiresNotNull(pkiStoreGroup, nameof(pkiStoreGroup));
            Always.RequiresNotNull(storeName, nameof(storeName));
            Always.RequiresNotNull(thumbprintPattern, nameof(thumbprintPattern));

            // An unknown store name throws before any removal is attempted.
            return pkiStoreGroup.GetStore(storeName).RemoveMatchingCertificates(thumbprintPattern);
        }

        /// <summary>
        ///   Repeats the open operation on all PKI stores.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public static void ReopenAllStores([NotNull] this IPkiStoreGroup pkiStoreGroup)
        {
            // Stores are reopened one by one; if one throws, the stores after it are not reopened.
            Always.PassThroughNonNull(pkiStoreGroup, nameof(pkiStoreGroup)).StoreDictionary.Values
                .ForAll(store => { store.Reopen(); });
        }
    }
}
