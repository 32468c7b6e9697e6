/*
 * Wraps another IEasyUAClientServerApplication and memoizes four of its query operations in
 * size-limited in-memory caches with sliding expiration: FindOwnCertificate,
 * ListCertificateSubIds, ListCertificateTypeElements and ValidateOwnCertificateOrCertificatePack.
 * Every other member validates its arguments, checks that the wrapper is not disposed, and
 * forwards to the inner instance unchanged. A cached entry stores the whole outcome, so a
 * UAException from the inner call is cached too and rethrown on later hits until the entry expires
 * or is removed. Entries leave by expiration, by InvalidateCache, or by selective removal when the
 * inner application raises CertificatesChanged, which the wrapper then re-raises with itself as
 * sender.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Extensions.Caching.Memory;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Caching;
using BriviNex.BaseLib.Extensions.Caching.Memory;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Administration;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Gds;
using BriviNex.EasyOpc.UA.OperationModel;
using DisposableObject = BriviNex.BaseLib.DisposableObject;

namespace BriviNex.EasyOpc.UA.Application.Implementation
{
    /// <summary>
    /// Publicly this surfaces as IEasyUAClientServerApplication; implementing ICacheControl as well
    /// lets callers flush the caches via GetService(typeof(ICacheControl)).
    /// </summary>
    [SurfacesPubliclyAttribute(typeof(IEasyUAClientServerApplication))]
    [Designable(false)]
    internal class CachingEasyUAClientServerApplication: DisposableObject, ICacheControl, IEasyUAClientServerApplication
    {
        #region Class constants

        /// <summary>
        /// Sliding window for the certificate-store caches (find, list sub-IDs, validate); an entry
        /// read at least every 15000 ms stays alive indefinitely.
        /// </summary>
        private const int ExpirationTimeSpanForCertificateStoresMilliseconds = 15*1000;  // 15 seconds
        /// <summary>
        /// Sliding window used only by the certificate type elements cache, which is not touched by
        /// InvalidateCache or the change handler, so expiry is its only way out.
        /// </summary>
        private const int ExpirationTimeSpanForGdsConfigurationMilliseconds = 60*1000;   // 1 minute
        /// <summary>
        /// Size limit for the find-own-certificate cache and also for the certificate type elements
        /// cache; each entry has size 1, so either holds at most 100 entries.
        /// </summary>
        private const int MaximumFindOwnCertificateEntries = 100;
        /// <summary>
        /// With entries of size 1, this caps the validation cache at 100 distinct argument objects.
        /// </summary>
        private const int MaximumValidateOwnCertificateOrCertificatePackEntries = 100;

        #endregion

        #region Private fields

        /// <summary>
        /// Set once in the constructor; every cache miss and every non-cached member ends up
        /// calling this instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly IEasyUAClientServerApplication _innerClientApplication;

        /// <summary>
        /// Keyed by the (sub-ID, certificate type ID) pair, so two type IDs under one sub-ID are
        /// separate entries; the value holds either the certificate, which may be null, or the
        /// captured exception.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly ITypedMemoryCache<(string, UANodeId), ValueResult<IPkiCertificate>>
            _findOwnCertificateTypedMemoryCache = new MemoryCache(new MemoryCacheOptions
                {SizeLimit = MaximumFindOwnCertificateEntries}).AsTyped<(string, UANodeId), ValueResult<IPkiCertificate>>();

        /// <summary>
        /// A size limit of 1 combined with entry size 1 allows one stored entry at a time.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly ITypedMemoryCache<string, ValueResult<StringSet>> _listCertificateSubIdsTypedMemoryCache =
            new MemoryCache(new MemoryCacheOptions {SizeLimit = 1}).AsTyped<string, ValueResult<StringSet>>();

        /// <summary>
        /// Hits depend on how UAEndpointDescriptor defines equality, since the descriptor is part
        /// of the tuple key together with the store kind.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly
            ITypedMemoryCache<(UAEndpointDescriptor, PkiApplicationStoreKind), ValueResult<UACertificateTypeElementCollection>>
            _listCertificateTypeElementsTypedMemoryCache = new MemoryCache(new MemoryCacheOptions
                {SizeLimit = MaximumFindOwnCertificateEntries}).AsTyped<(UAEndpointDescriptor, PkiApplicationStoreKind),
                ValueResult<UACertificateTypeElementCollection>>();

        /// <summary>
        /// The arguments object itself is the key, so whether two validation calls share an entry
        /// depends on the equality defined by UAValidateCertificateArguments.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly ITypedMemoryCache<UAValidateCertificateArguments, OperationResult>
            _validateOwnCertificateOrCertificatePackTypedMemoryCache = new MemoryCache(new MemoryCacheOptions
                {SizeLimit = MaximumValidateOwnCertificateOrCertificatePackEntries}).AsTyped
                <UAValidateCertificateArguments, OperationResult>();

        #endregion  // Private fields

        #region Constructor

        /// <summary>
        /// Subscribing here, before any call can be made, ensures certificate changes reported by
        /// the inner application invalidate entries from the very first cached lookup.
        /// </summary>
        public CachingEasyUAClientServerApplication([NotNull] IEasyUAClientServerApplication innerClientApplication)
        {
            _innerClientApplication = innerClientApplication;
            _innerClientApplication.CertificatesChanged += InnerClientApplicationOnCertificatesChanged;
        }

        #endregion

        #region Overridden methods

        [MustUseReturnValue]
        public override string ToString()
        {
            // Casting to object selects string-plus-object concatenation, which calls the inner
            // instance's ToString, yielding text such as "Caching -> " followed by that
            // description.
            return "Caching -> " + (object)_innerClientApplication;
        }

        #endregion

        #region ICacheControl implementation

        /// <summary>
        /// Clears the find, list-sub-IDs and validate caches; the certificate type elements cache
        /// is left to its 60-second expiration.
        /// </summary>
        public void InvalidateCache()
        {
            InvalidateFindOwnCertificateCache();
            InvalidateListCertificateSubIdsCache();
            InvalidateValidateOwnCertificateOrCertificatePackCache();
        }

        #endregion

        #region IEventLocking implementation

        [DefaultValue(false)]
        [Description("Determines whether events are currently locked.")]
        [DisplayName("Are Events Locked")]
        [ThrowsNothing]
        public bool AreEventsLocked
        {
            // Event locking is entirely the inner instance's; cache invalidation here is driven by
            // the inner CertificatesChanged event, so it follows whatever that lock does to the
            // event.
            get { return _innerClientApplication.AreEventsLocked; }
        }

        /// <summary>
        /// Forwarded as-is; the wrapper keeps no lock state of its own.
        /// </summary>
        public void LockEvents()
        {
            _innerClientApplication.LockEvents();
        }

        public void UnlockEvents()
        {
            _innerClientApplication.UnlockEvents();
        }

        #endregion

        #region IServiceProvider implementation

        /// <summary>
        /// Answers ICacheControl itself so the caching layer can be reached through the service
        /// interface; every other request goes to the inner instance.
        /// </summary>
        [CanBeNull]
        public object GetService([NotNull] Type serviceType)
        {
            Always.RequiresNotNull(serviceType, nameof(serviceType));

            if (serviceType == typeof(ICacheControl))
                return this;

            // The cast means the inner instance must implement IServiceProvider; its answer,
            // including null, is returned unchanged.
            return ((IServiceProvider)_innerClientApplication).GetService(serviceType);
        }

        #endregion

        #region IEasyUAClientServerApplication implementation

        /// <summary>
        /// These properties are read from the inner instance on every access and are never cached.
        /// </summary>
        public IReadOnlyDictionary<string, UANodeId> ApplicationIdDictionary =>
            _innerClientApplication.ApplicationIdDictionary;

        public IPkiApplicationStoreGroup ApplicationStoreGroup => _innerClientApplication.ApplicationStoreGroup;

        public CertificateGenerationParameters CertificateGenerationParameters =>
            _innerClientApplication.CertificateGenerationParameters;

        public UACertificateRequestParameters CertificateRequestParameters =>
            _innerClientApplication.CertificateRequestParameters;

        public UANodeId DefaultCertificateTypeId => _innerClientApplication.DefaultCertificateTypeId;
        public StringCollection HostNames => _innerClientApplication.HostNames;
        public UANodeIdCollection PackCertificateTypeIds => _innerClientApplication.PackCertificateTypeIds;
        public bool SupportsGds => _innerClientApplication.SupportsGds;

        /// <summary>
        /// Forwarded without caching; as in the other forwarders, the null check runs before the
        /// disposed check, so a null sub-ID on a disposed wrapper raises ArgumentNullException.
        /// </summary>
        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(UAException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        public void AssureOwnTrustedPeersCertificateOrCertificatePack(string certificateSubId,
            UANodeId certificateTypeId)
        {
            Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            _innerClientApplication.AssureOwnTrustedPeersCertificateOrCertificatePack(certificateSubId,
                certificateTypeId);
        }

        /// <summary>
        /// Only the arguments are checked; the callback, state and progress go through as given,
        /// and the returned IAsyncResult is the inner one, to be passed back to EndObtain or
        /// CancelObtain.
        /// </summary>
        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        public IAsyncResult BeginObtainNewCertificateOrCertificatePack(UAObtainCertificateArguments arguments,
            AsyncCallback asyncCallback, object state, IProgress<string[]> progress)
        {
            Always.RequiresNotNull(arguments, nameof(arguments));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return _innerClientApplication.BeginObtainNewCertificateOrCertificatePack(arguments, asyncCallback, state,
                progress);
        }

        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(InvalidOperationException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        public void CancelObtainNewCertificateOrCertificatePack(IAsyncResult asyncResult)
        {
            Always.RequiresNotNull(asyncResult, nameof(asyncResult));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            _innerClientApplication.CancelObtainNewCertificateOrCertificatePack(asyncResult);
        }

        /// <summary>
        /// No cache is cleared directly here; cached lookups refresh only when the inner
        /// application raises CertificatesChanged, when InvalidateCache is called, or when entries
        /// expire.
        /// </summary>
        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(UAException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        public void CreateOwnCertificateOrCertificatePack(UACreateCertificateArguments createCertificateArguments)
        {
            Always.RequiresNotNull(createCertificateArguments, nameof(createCertificateArguments));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            _innerClientApplication.CreateOwnCertificateOrCertificatePack(createCertificateArguments);
        }

        /// <summary>
        /// Returns the inner dictionary unchanged; obtaining certificates does not itself clear any
        /// cache entry.
        /// </summary>
        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(InvalidOperationException))]
        [ThrowsAttribute(typeof(UAException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        [ThrowsAttribute(typeof(OperationCanceledException))]
        public UANodeIdPkiCertificateDictionary
            EndObtainNewCertificateOrCertificatePack(IAsyncResult asyncResult)
        {
            Always.RequiresNotNull(asyncResult, nameof(asyncResult));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return _innerClientApplication.EndObtainNewCertificateOrCertificatePack(asyncResult);
        }

        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(UAException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        public void ExportApplicationConfiguration(Stream stream)
        {
            Always.RequiresNotNull(stream, nameof(stream));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            _innerClientApplication.ExportApplicationConfiguration(stream);
        }

        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(UAException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        public void ExportOwnCertificateOrCertificatePackToFile(
            UAExportCertificateArguments exportCertificateArguments)
        {
            Always.RequiresNotNull(exportCertificateArguments, nameof(exportCertificateArguments));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            _innerClientApplication.ExportOwnCertificateOrCertificatePackToFile(exportCertificateArguments);
        }

        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(UAException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        public void ExportRegisteredApplication(Stream stream)
        {
            Always.RequiresNotNull(stream, nameof(stream));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            _innerClientApplication.ExportRegisteredApplication(stream);
        }

        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(UAException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        public void ExportSecuredApplication(Stream stream)
        {
            Always.RequiresNotNull(stream, nameof(stream));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            _innerClientApplication.ExportSecuredApplication(stream);
        }

        /// <summary>
        /// GDS registration lookups are not cached, unlike ListCertificateTypeElements, which also
        /// takes a GDS endpoint.
        /// </summary>
        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(UAException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        public IReadOnlyDictionary<UANodeId, UAApplicationElement> FindGdsRegistrations(
            UAEndpointDescriptor gdsEndpointDescriptor)
        {
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return _innerClientApplication.FindGdsRegistrations(gdsEndpointDescriptor);
        }

        /// <summary>
        /// Cache-backed lookup: a hit within the sliding window returns the stored certificate,
        /// null or failure without calling the inner instance.
        /// </summary>
        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(UAException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        public IPkiCertificate? FindOwnCertificate(string certificateSubId, UANodeId certificateTypeId)
        {
            Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));
            Always.RequiresNotNull(certificateTypeId, nameof(certificateTypeId));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // On a miss the factory runs and its ValueResult becomes the entry, so successes and
            // failures are stored alike.
            ValueResult<IPkiCertificate> result = _findOwnCertificateTypedMemoryCache.GetOrCreateNotNull(
                (certificateSubId, certificateTypeId),
                entry => {
                    // A MemoryCache created with SizeLimit requires every entry to declare a size;
                    // each entry counts as 1 toward the limit of 100.
                    entry.SetSize(1);
                    // Each read resets the 15000 ms window; an entry last read at t=0 expires
                    // after t=15000 ms unless read again before then.
                    entry.SetSlidingExpiration(TimeSpan.FromMilliseconds(ExpirationTimeSpanForCertificateStoresMilliseconds));

                    // A UAException thrown by the inner call is captured in the result instead of
                    // escaping, which is what lets a failure be cached.
                    return ValueResult.PerformOperation<IPkiCertificate, UAException>(() =>
                        _innerClientApplication.FindOwnCertificate(certificateSubId, certificateTypeId));
                });

            // A cached or fresh failure is rethrown as UAException on every call that hits it,
            // until the entry leaves the cache.
            if (!result.Succeeded)
                throw UAException.Create(result.Exception);
            // Can be null when the inner instance found no certificate, and that not-found answer
            // is cached like a found one.
            return result.Value;
        }

        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(UAException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        public string GetCertificateSubjectName(string certificateSubId)
        {
            Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return _innerClientApplication.GetCertificateSubjectName(certificateSubId);
        }

        [ThrowsAttribute(typeof(UAException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        public IUAReadOnlyApplicationManifest GetEffectiveApplicationManifest()
        {
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return _innerClientApplication.GetEffectiveApplicationManifest();
        }

        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(UAException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        public StringCollection GetEffectiveHostNames(StringCollection hostNames)
        {
            // hostNames itself may be null, but a non-null collection must not contain null
            // elements.
            Always.RequiresNullOrAllNotNull(hostNames, nameof(hostNames));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return _innerClientApplication.GetEffectiveHostNames(hostNames);
        }

        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(UAException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        public float GetPrivateKeyPasswordStrength(string certificateSubId)
        {
            Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return _innerClientApplication.GetPrivateKeyPasswordStrength(certificateSubId);
        }

        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(UAException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        public void ImportOwnCertificateOrCertificatePackFromFile(
            UAImportCertificateArguments importCertificateArguments)
        {
            Always.RequiresNotNull(importCertificateArguments, nameof(importCertificateArguments));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            _innerClientApplication.ImportOwnCertificateOrCertificatePackFromFile(importCertificateArguments);
        }

        /// <summary>
        /// Cache-backed like FindOwnCertificate with the same 15-second sliding window; the whole
        /// entry is cleared whenever any own certificate changes, because stored pattern results
        /// cannot be matched against individual sub-IDs.
        /// </summary>
        [ThrowsAttribute(typeof(UAException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        public StringSet ListCertificateSubIds(string certificateSubIdPattern)
        {
            Always.RequiresNotNull(certificateSubIdPattern, nameof(certificateSubIdPattern));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // The cache holds a single entry, keyed by certificateSubIdPattern.
            ValueResult<StringSet> result = _listCertificateSubIdsTypedMemoryCache.GetOrCreateNotNull(
                certificateSubIdPattern,
                entry =>
                {
                    entry.SetSize(1);
                    entry.SetSlidingExpiration(TimeSpan.FromMilliseconds(ExpirationTimeSpanForCertificateStoresMilliseconds));

                    // A UAException from listing is stored in the result, so the failure is
                    // replayed on later hits within the window.
                    return ValueResult.PerformOperation<StringSet, UAException>(() =>
                        _innerClientApplication.ListCertificateSubIds(certificateSubIdPattern));
                });

            if (!result.Succeeded)
                throw UAException.Create(result.Exception);
            return result.Value;
        }

        /// <summary>
        /// Cache-backed with a 60-second window; neither InvalidateCache nor CertificatesChanged
        /// removes these entries.
        /// </summary>
        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(UAException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        public UACertificateTypeElementCollection ListCertificateTypeElements(
            UAEndpointDescriptor gdsEndpointDescriptor, PkiApplicationStoreKind applicationStoreKind)
        {
            // Only the disposed state is checked here before the arguments become part of the
            // cache key.
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            ValueResult<UACertificateTypeElementCollection> result = _listCertificateTypeElementsTypedMemoryCache.GetOrCreateNotNull(
                (gdsEndpointDescriptor, applicationStoreKind),
                entry => {
                    entry.SetSize(1);
                    // 60 * 1000 = 60000 ms, four times the certificate-store window; reads within
                    // it keep the entry alive.
                    entry.SetSlidingExpiration(TimeSpan.FromMilliseconds(ExpirationTimeSpanForGdsConfigurationMilliseconds));

                    return ValueResult.PerformOperation<UACertificateTypeElementCollection, UAException>(() =>
                        _innerClientApplication.ListCertificateTypeElements(gdsEndpointDescriptor, applicationStoreKind));
                });

            // Rethrows a stored or fresh failure, as the other cached members do.
            if (!result.Succeeded)
                throw UAException.Create(result.Exception);
            return result.Value;
        }

        /// <summary>
        /// Forwarded without caching; stale validation entries are removed only if the inner
        /// application later reports this sub-ID in PrivateKeyPasswordChangedSubIdSet or
        /// OwnCertificatesChangedSubIdSet.
        /// </summary>
        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(UAException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        public bool ProtectOrUnprotectOwnCertificateOrCertificatePack(string certificateSubId,
            UANodeId certificateTypeId, string newPrivateKeyPassword)
        {
            Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));
            Always.RequiresNotNull(newPrivateKeyPassword, nameof(newPrivateKeyPassword));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return _innerClientApplication.ProtectOrUnprotectOwnCertificateOrCertificatePack(certificateSubId,
                certificateTypeId, newPrivateKeyPassword);
        }

        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(UAException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        public UATrustListMasks RefreshTrustLists(UAEndpointDescriptor gdsEndpointDescriptor, bool updateGdsRegistration)
        {
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return _innerClientApplication.RefreshTrustLists(gdsEndpointDescriptor, updateGdsRegistration);
        }

        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(UAException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        public UANodeId RegisterToGds(UAEndpointDescriptor gdsEndpointDescriptor)
        {
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return _innerClientApplication.RegisterToGds(gdsEndpointDescriptor);
        }

        /// <summary>
        /// Returns the inner count unchanged; removal relies on the inner CertificatesChanged event
        /// to clear cached lookups for the affected sub-IDs.
        /// </summary>
        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(UAException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        public int RemoveOwnCertificatesOrCertificatePack(string certificateSubIdPattern,
            UANodeId certificateTypeId, bool mustExist, bool updateTrustedPeerCertificates)
        {
            Always.RequiresNotNull(certificateSubIdPattern, nameof(certificateSubIdPattern));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return _innerClientApplication.RemoveOwnCertificatesOrCertificatePack(certificateSubIdPattern,
                certificateTypeId, mustExist, updateTrustedPeerCertificates);
        }

        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(UAException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        public void RemovePrivateKeyPassword(string certificateSubId)
        {
            Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            _innerClientApplication.RemovePrivateKeyPassword(certificateSubId);
        }

        /// <summary>
        /// Both the endpoint and the pattern must be non-null; the type ID is passed through
        /// unchecked.
        /// </summary>
        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(UAException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        public int RevokeOwnCertificatesOrCertificatePack(UAEndpointDescriptor gdsEndpointDescriptor, string certificateSubIdPattern,
            UANodeId certificateTypeId)
        {
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
            Always.RequiresNotNull(certificateSubIdPattern, nameof(certificateSubIdPattern));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return _innerClientApplication.RevokeOwnCertificatesOrCertificatePack(gdsEndpointDescriptor, certificateSubIdPattern, certificateTypeId);
        }

        /// <summary>
        /// Forwarded; later validation entries for this sub-ID are cleared only through the change
        /// event.
        /// </summary>
        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(UAException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        public void SetPrivateKeyPassword(string certificateSubId, string privateKeyPassword)
        {
            Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));
            Always.RequiresNotNull(certificateSubId, privateKeyPassword);
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            _innerClientApplication.SetPrivateKeyPassword(certificateSubId, privateKeyPassword);
        }

        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(UAException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        public void UnregisterFromGds(UAEndpointDescriptor gdsEndpointDescriptor)
        {
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            _innerClientApplication.UnregisterFromGds(gdsEndpointDescriptor);
        }

        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(UAException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        public UANodeId UpdateGdsRegistration(UAEndpointDescriptor gdsEndpointDescriptor)
        {
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return _innerClientApplication.UpdateGdsRegistration(gdsEndpointDescriptor);
        }

        /// <summary>
        /// Cache-backed validation: within the 15-second sliding window, a repeated call with equal
        /// arguments replays the earlier outcome instead of validating again.
        /// </summary>
        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(UAException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        public void ValidateOwnCertificateOrCertificatePack(UAValidateCertificateArguments validateCertificateArguments)
        {
            Always.RequiresNotNull(validateCertificateArguments, nameof(validateCertificateArguments));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            OperationResult result = _validateOwnCertificateOrCertificatePackTypedMemoryCache.GetOrCreateNotNull(
                validateCertificateArguments,
                entry => {
                    // Size 1 toward the limit of 100, the same accounting as the other caches.
                    entry.SetSize(1);
                    entry.SetSlidingExpiration(TimeSpan.FromMilliseconds(ExpirationTimeSpanForCertificateStoresMilliseconds));

                    // OperationResult carries no value, only success or a captured UAException, so
                    // both outcomes are cached.
                    return OperationResult.PerformOperation<UAException>(() =>
                        _innerClientApplication.ValidateOwnCertificateOrCertificatePack(validateCertificateArguments));
                });

            // On success nothing is returned; the method simply completes.
            if (!result.Succeeded)
                throw UAException.Create(result.Exception);
        }

        #endregion  // IEasyUAClientServerApplication implementation

        #region Events

        #region CertificatesChanged

        /// <summary>
        /// Keeps the handler list out of serialization of the backing field.
        /// </summary>
        [field: NonSerialized]
        public event UACertificatesChangedEventHandler? CertificatesChanged;

        /// <summary>
        /// Invalidates the affected cache entries first, then re-raises the event, so subscribers
        /// that query this wrapper from their handlers see fresh data rather than stale cached
        /// answers.
        /// </summary>
        private void InnerClientApplicationOnCertificatesChanged([NotNull] object sender, [NotNull] UACertificatesChangedEventArgs e)
        {
            // The method group resolves to the string overload, removing every find entry for each
            // changed sub-ID across all certificate types.
            e.OwnCertificatesChangedSubIdSet.ForAll(InvalidateFindOwnCertificateCache);
            // Any own-certificate change clears the whole sub-ID list cache, because a cached
            // pattern result could include or omit the changed sub-ID.
            if (e.OwnCertificatesChangedSubIdSet.Count > 0)
                InvalidateListCertificateSubIdsCache();

            // A trust-list change can alter validation of any certificate, so everything is
            // cleared; otherwise only entries whose sub-ID appears in either change set are
            // removed, for example sub-IDs {A} and {B} remove validation entries for A and B.
            if (e.TrustListsChanged)
                InvalidateValidateOwnCertificateOrCertificatePackCache();
            else
                e.OwnCertificatesChangedSubIdSet.Union(e.PrivateKeyPasswordChangedSubIdSet).ForAll(
                    InvalidateValidateOwnCertificateOrCertificatePackCache);

            // The sender is replaced with this wrapper, so subscribers see the object they
            // registered with rather than the inner instance.
            CertificatesChanged?.Invoke(/*sender*/ this, e);
        }

        #endregion

        #endregion  // Events

        #region Private methods

        /// <summary>
        /// Parameterless overload used by InvalidateCache; drops every find entry regardless of
        /// key.
        /// </summary>
        private void InvalidateFindOwnCertificateCache()
        {
            _findOwnCertificateTypedMemoryCache.RemoveAll();
        }

        private void InvalidateFindOwnCertificateCache([NotNull] string certificateSubId)
        {
            // Matches on the sub-ID part of the key with ordinal string equality, so sub-ID "A"
            // removes ("A", t1) and ("A", t2) but not ("a", t1).
            _findOwnCertificateTypedMemoryCache.Remove(tuple => tuple.Item1 == certificateSubId);
        }

        private void InvalidateListCertificateSubIdsCache()
        {
            // Drops the stored pattern result, whatever pattern it was for.
            _listCertificateSubIdsTypedMemoryCache.RemoveAll();
        }

        private void InvalidateValidateOwnCertificateOrCertificatePackCache()
        {
            // Used when trust lists change or InvalidateCache runs; every stored validation
            // outcome goes.
            _validateOwnCertificateOrCertificatePackTypedMemoryCache.RemoveAll();
        }

        private void InvalidateValidateOwnCertificateOrCertificatePackCache([NotNull] string certificateSubId)
        {
            // Filters keys by their CertificateSubId with case-sensitive string equality; entries
            // for other sub-IDs stay cached.
            _validateOwnCertificateOrCertificatePackTypedMemoryCache.Remove(arguments => arguments.CertificateSubId == certificateSubId);
        }

        #endregion  // Private methods
    }
}
