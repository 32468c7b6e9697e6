/*
 * Wraps another IEasyUAClientServerApplication and passes each property, method and service
 * request through to it, returning the inner results unchanged. The constructor stores the inner
 * application and subscribes to its CertificatesChanged event. The two private handlers then raise
 * this object's own CertificatesChanged with the wrapper as sender, so subscribers never see the
 * inner instance. Each forwarding method first checks the arguments it treats as required and then
 * calls the same member on the inner application with the same arguments. Event locking, services,
 * certificates and GDS state all live in the inner application; the wrapper keeps only the
 * reference and its own event delegate.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.Administration;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Application;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Gds;

namespace BriviNex.EasyOpc.UA.Application.Internal
{
    /// <summary>
    /// A linked OPC UA client/server application.
    /// </summary>
    /// <remarks>
    /// The linking is implemented as forwarding.
    /// This class serves as the ancestor for all implementations of if client application that are decorators of another
    /// client application.
    /// </remarks>
    /// <seealso cref="IEasyUAClientServerApplication"/>
    [BriviNex.BaseLib.Annotations.DesignableAttribute(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ForwardingEasyUAClientServerApplication : BriviNex.BaseLib.DisposableObject, BriviNex.EasyOpc.UA.Application.IEasyUAClientServerApplication
    {
        /// <summary>
        /// The inner client.
        /// </summary>
        [JetBrains.Annotations.NotNullAttribute]
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly BriviNex.EasyOpc.UA.Application.IEasyUAClientServerApplication _innerClientApplication;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ForwardingEasyUAClientServerApplication(
            [JetBrains.Annotations.NotNullAttribute] BriviNex.EasyOpc.UA.Application.IEasyUAClientServerApplication innerClientApplication)
        {
            // Rejects a null inner application up front. Every member below dereferences
            // _innerClientApplication without further checks, so a null accepted here would only
            // surface later, on first use, as a NullReferenceException.
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(innerClientApplication, "innerClientApplication");

            // The readonly field binds the wrapper to one inner application for its whole
            // lifetime, and every property and method below reads through it.
            _innerClientApplication = innerClientApplication;
            // This subscription lets inner certificate changes reach this wrapper's subscribers
            // via InnerClientApplicationOnCertificatesChanged. The delegate stored in the inner
            // event references this wrapper, so the inner application keeps the wrapper reachable
            // while the subscription stands.
            _innerClientApplication.CertificatesChanged += this.InnerClientApplicationOnCertificatesChanged;
        }

        #region IEventLocking Members

        /// <summary>
        /// Determines whether events are currently locked.
        /// </summary>
        [BriviNex.BaseLib.Annotations.ThrowsNothingAttribute]
        [System.ComponentModel.DefaultValue(false)]
        [System.ComponentModel.Description("Determines whether events are currently locked.")]
        [System.ComponentModel.DisplayName("Are Events Locked")]
        public bool AreEventsLocked
        {
            // Reports the inner application's lock state. The wrapper has no lock flag of its own,
            // so LockEvents or UnlockEvents called on either object shows up here.
            get { return _innerClientApplication.AreEventsLocked; }
        }

        /// <summary>
        /// Locks all events of this component.
        /// </summary>
        public void LockEvents()
        {
            // Locking acts on the inner application's events. This wrapper raises
            // CertificatesChanged only from the inner event's handler, so anything the inner lock
            // holds back of that event never reaches this wrapper's subscribers either.
            _innerClientApplication.LockEvents();
        }

        /// <summary>
        /// Unlocks all events of this component.
        /// </summary>
        public void UnlockEvents()
        {
            // Unlocking goes to the same inner object that LockEvents locked. Locking through the
            // wrapper and unlocking through the inner application, or the reverse, therefore act
            // on one shared state.
            _innerClientApplication.UnlockEvents();
        }

        #endregion

        #region IServiceProvider Members

        /// <summary>
        /// Gets the service object of the specified type. 
        /// </summary>
        /// <param name="serviceType">
        ///   An object that specifies the the type of service object to get. 
        ///  </param>
        /// <returns>
        /// A service object of the specified type.-or- A null reference (Nothing in Visual Basic) if there is no service object of type serviceType.
        /// </returns>
        /// <remarks>
        /// If the service provider does not have a service of the speciﬁed type, it returns a <see langword="null" />.
        /// </remarks>
        [JetBrains.Annotations.CanBeNullAttribute]
        public object GetService([JetBrains.Annotations.NotNullAttribute] Type serviceType)
        {
            // A null type is rejected here, before the cast and the inner lookup run.
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(serviceType, "serviceType");
            // The wrapper answers no service request itself; the inner application resolves every
            // one. AssureCache in IEasyUAClientServerApplicationExtension0 asks for ICacheControl
            // this way, so it sees whatever the inner application provides. A null result means
            // the inner application has no service of that type.
            return ((IServiceProvider)_innerClientApplication).GetService(serviceType);
        }

        #endregion

        /// <inheritdoc cref="IEasyUAClientServerApplication.ApplicationIdDictionary" />
        public IReadOnlyDictionary<string, UANodeId> ApplicationIdDictionary
        {
            // Returns the inner dictionary object itself. This layer makes no copy, so the
            // contents are whatever the inner application currently holds.
            get { return _innerClientApplication.ApplicationIdDictionary; }
        }

        /// <inheritdoc cref="IEasyUAClientServerApplication.ApplicationStoreGroup" />
        public BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiApplicationStoreGroup ApplicationStoreGroup
        {
            // The store group object is the one the inner application hands out, so stores reached
            // through the wrapper and through the inner object are the same ones.
            get { return _innerClientApplication.ApplicationStoreGroup; }
        }

        /// <inheritdoc cref="IEasyUAClientServerApplication.CertificateGenerationParameters" />
        public BriviNex.BaseLib.Security.CertificateGenerationParameters CertificateGenerationParameters
        {
            // Passed through unchanged. Changes made to the returned parameters object act on
            // whatever instance the inner application returned.
            get { return _innerClientApplication.CertificateGenerationParameters; }
        }

        /// <inheritdoc cref="IEasyUAClientServerApplication.CertificateRequestParameters" />
        public BriviNex.EasyOpc.UA.Application.UACertificateRequestParameters CertificateRequestParameters
        {
            // Forwarded as is; the wrapper keeps no request parameters of its own and applies no
            // defaults.
            get { return _innerClientApplication.CertificateRequestParameters; }
        }

        /// <inheritdoc cref="IEasyUAClientServerApplication.DefaultCertificateTypeId" />
        public UANodeId DefaultCertificateTypeId
        {
            // The wrapper holds no default type ID; the value is entirely the inner application's.
            get { return _innerClientApplication.DefaultCertificateTypeId; }
        }

        /// <inheritdoc cref="IEasyUAClientServerApplication.HostNames" />
        public BriviNex.BaseLib.Collections.Specialized.StringCollection HostNames
        {
            // Returns the inner StringCollection instance without copying. Adding or removing host
            // names through it changes the object the inner application returned, not a separate
            // wrapper copy.
            get { return _innerClientApplication.HostNames; }
        }

        /// <inheritdoc cref="IEasyUAClientServerApplication.PackCertificateTypeIds" />
        public UANodeIdCollection PackCertificateTypeIds
        {
            // Forwarded unchanged; the collection object is the one the inner application returns.
            get { return _innerClientApplication.PackCertificateTypeIds; }
        }

        /// <inheritdoc cref="IEasyUAClientServerApplication.SupportsGds" />
        public bool SupportsGds
        {
            // Whether GDS is supported is decided entirely by the inner application.
            get { return _innerClientApplication.SupportsGds; }
        }

        /// <inheritdoc cref="IEasyUAClientServerApplication.AssureOwnTrustedPeersCertificateOrCertificatePack(String, UANodeId)" />
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentNullException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ObjectDisposedException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
        public void AssureOwnTrustedPeersCertificateOrCertificatePack(string certificateSubId, UANodeId certificateTypeId)
        {
            // Only certificateSubId is checked. certificateTypeId goes to the inner application as
            // given, null included, and how a null type ID is treated is up to that
            // implementation.
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(certificateSubId, "certificateSubId");
            _innerClientApplication.AssureOwnTrustedPeersCertificateOrCertificatePack(certificateSubId, certificateTypeId);
        }

        /// <inheritdoc cref="IEasyUAClientServerApplication.BeginObtainNewCertificateOrCertificatePack(UAObtainCertificateArguments, AsyncCallback, Object, IProgress{String[]})" />
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentNullException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ObjectDisposedException))]
        public IAsyncResult BeginObtainNewCertificateOrCertificatePack(
            UAObtainCertificateArguments arguments, AsyncCallback asyncCallback, Object state, IProgress<string[]> progress)
        {
            // Only the arguments object is required. asyncCallback, state and progress may be null
            // and are passed through untouched for the inner application to use.
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(arguments, "arguments");
            // The IAsyncResult returned is the inner application's own token. Hand it later to
            // EndObtainNewCertificateOrCertificatePack or
            // CancelObtainNewCertificateOrCertificatePack; on the wrapper both forward it to the
            // same inner object that issued it.
            return _innerClientApplication.BeginObtainNewCertificateOrCertificatePack(arguments, asyncCallback, state, progress);
        }

        /// <inheritdoc cref="IEasyUAClientServerApplication.CancelObtainNewCertificateOrCertificatePack(IAsyncResult)" />
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentNullException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.InvalidOperationException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ObjectDisposedException))]
        public void CancelObtainNewCertificateOrCertificatePack(IAsyncResult asyncResult)
        {
            // A null token is rejected here. A non-null token is handed on without checking that
            // it came from BeginObtainNewCertificateOrCertificatePack, so any check on its origin
            // is done by the inner application.
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(asyncResult, "asyncResult");
            _innerClientApplication.CancelObtainNewCertificateOrCertificatePack(asyncResult);
        }

        /// <inheritdoc cref="IEasyUAClientServerApplication.CreateOwnCertificateOrCertificatePack(UACreateCertificateArguments)" />
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentNullException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ObjectDisposedException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
        public void CreateOwnCertificateOrCertificatePack(UACreateCertificateArguments createCertificateArguments)
        {
            // Null arguments are rejected before the inner application starts creating the
            // certificate or pack.
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(createCertificateArguments, "createCertificateArguments");
            _innerClientApplication.CreateOwnCertificateOrCertificatePack(createCertificateArguments);
        }

        /// <inheritdoc cref="IEasyUAClientServerApplication.EndObtainNewCertificateOrCertificatePack(IAsyncResult)" />
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentNullException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.InvalidOperationException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ObjectDisposedException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.OperationCanceledException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
        public UANodeIdPkiCertificateDictionary EndObtainNewCertificateOrCertificatePack(IAsyncResult asyncResult)
        {
            // Expects the token produced by the matching Begin call. The resulting dictionary is
            // returned exactly as the inner application built it.
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(asyncResult, "asyncResult");
            return _innerClientApplication.EndObtainNewCertificateOrCertificatePack(asyncResult);
        }

        /// <inheritdoc cref="IEasyUAClientServerApplication.ExportApplicationConfiguration(Stream)" />
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentNullException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ObjectDisposedException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
        public void ExportApplicationConfiguration(System.IO.Stream stream)
        {
            // The stream is checked only for null. Its position, writability and closing are left
            // to the inner export and to the caller, because this wrapper neither opens nor closes
            // it.
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(stream, "stream");
            _innerClientApplication.ExportApplicationConfiguration(stream);
        }

        /// <inheritdoc cref="IEasyUAClientServerApplication.ExportOwnCertificateOrCertificatePackToFile(UAExportCertificateArguments)" />
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentNullException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ObjectDisposedException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
        public void ExportOwnCertificateOrCertificatePackToFile(UAExportCertificateArguments exportCertificateArguments)
        {
            // The arguments object must be non-null. Where and how the file is written is decided
            // by the inner application.
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(exportCertificateArguments, "exportCertificateArguments");
            _innerClientApplication.ExportOwnCertificateOrCertificatePackToFile(exportCertificateArguments);
        }

        /// <inheritdoc cref="IEasyUAClientServerApplication.ExportRegisteredApplication(Stream)" />
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentNullException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ObjectDisposedException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
        public void ExportRegisteredApplication(System.IO.Stream stream)
        {
            // Same rule as ExportApplicationConfiguration: a non-null stream supplied by the
            // caller and written by the inner application.
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(stream, "stream");
            _innerClientApplication.ExportRegisteredApplication(stream);
        }

        /// <inheritdoc cref="IEasyUAClientServerApplication.ExportSecuredApplication(Stream)" />
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentNullException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ObjectDisposedException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
        public void ExportSecuredApplication(System.IO.Stream stream)
        {
            // A non-null stream is required here as well; its lifetime stays with the caller.
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(stream, "stream");
            _innerClientApplication.ExportSecuredApplication(stream);
        }

        /// <inheritdoc cref="IEasyUAClientServerApplication.FindGdsRegistrations(UAEndpointDescriptor)" />
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentNullException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ObjectDisposedException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
        public IReadOnlyDictionary<UANodeId, UAApplicationElement> FindGdsRegistrations(UAEndpointDescriptor gdsEndpointDescriptor)
        {
            // The GDS endpoint is required. The returned read-only dictionary comes straight from
            // the inner application.
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(gdsEndpointDescriptor, "gdsEndpointDescriptor");
            return _innerClientApplication.FindGdsRegistrations(gdsEndpointDescriptor);
        }

        /// <inheritdoc cref="IEasyUAClientServerApplication.FindOwnCertificate(String, UANodeId)" />
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentNullException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ObjectDisposedException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
        public BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiCertificate FindOwnCertificate(string certificateSubId, UANodeId certificateTypeId)
        {
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(certificateSubId, "certificateSubId");
            // Unlike most members here, this one also requires the certificate type ID, so a null
            // type ID fails at this layer instead of in the inner application.
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(certificateTypeId, "certificateTypeId");
            return _innerClientApplication.FindOwnCertificate(certificateSubId, certificateTypeId);
        }

        /// <inheritdoc cref="IEasyUAClientServerApplication.GetCertificateSubjectName(String)" />
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentNullException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ObjectDisposedException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
        public string GetCertificateSubjectName(string certificateSubId)
        {
            // The sub-ID is required before the inner application builds the subject name.
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(certificateSubId, "certificateSubId");
            return _innerClientApplication.GetCertificateSubjectName(certificateSubId);
        }

        /// <inheritdoc cref="IEasyUAClientServerApplication.GetEffectiveApplicationManifest()" />
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ObjectDisposedException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
        public IUAReadOnlyApplicationManifest GetEffectiveApplicationManifest()
        {
            // There are no arguments to check, so the call is a pure pass-through and returns the
            // inner manifest object.
            return _innerClientApplication.GetEffectiveApplicationManifest();
        }

        /// <inheritdoc cref="IEasyUAClientServerApplication.GetEffectiveHostNames(StringCollection)" />
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentNullException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ObjectDisposedException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
        public BriviNex.BaseLib.Collections.Specialized.StringCollection
            GetEffectiveHostNames(StringCollection hostNames)
        {
            // Validation is done inline and the checked value is passed on. A null collection is
            // allowed here, unlike the required arguments elsewhere in this class.
            return _innerClientApplication.GetEffectiveHostNames(
                BriviNex.BaseLib.Diagnostics.Always.PassThroughNullOrAllNonNull(hostNames, "hostNames"));
        }

        /// <inheritdoc cref="IEasyUAClientServerApplication.GetPrivateKeyPasswordStrength(String)" />
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentNullException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ObjectDisposedException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
        public float GetPrivateKeyPasswordStrength(string certificateSubId)
        {
            // The sub-ID is required. The float returned is the inner application's rating,
            // unchanged.
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(certificateSubId, "certificateSubId");
            return _innerClientApplication.GetPrivateKeyPasswordStrength(certificateSubId);
        }

        /// <inheritdoc cref="IEasyUAClientServerApplication.ImportOwnCertificateOrCertificatePackFromFile(UAImportCertificateArguments)" />
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentNullException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ObjectDisposedException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
        public void ImportOwnCertificateOrCertificatePackFromFile(UAImportCertificateArguments importCertificateArguments)
        {
            // Null import arguments are rejected before any file is touched by the inner
            // application.
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(importCertificateArguments, "importCertificateArguments");
            _innerClientApplication.ImportOwnCertificateOrCertificatePackFromFile(importCertificateArguments);
        }

        /// <inheritdoc cref="IEasyUAClientServerApplication.ListCertificateSubIds(String)" />
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ObjectDisposedException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
        public StringSet ListCertificateSubIds(string certificateSubIdPattern)
        {
            // The pattern is checked and forwarded in one expression. A null pattern stops here,
            // and the pattern's content is interpreted only by the inner application.
            return _innerClientApplication.ListCertificateSubIds(
                BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(certificateSubIdPattern, "certificateSubIdPattern"));
        }

        /// <inheritdoc cref="IEasyUAClientServerApplication.ListCertificateTypeElements(UAEndpointDescriptor, PkiApplicationStoreKind)" />
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentNullException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ObjectDisposedException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
        public UACertificateTypeElementCollection ListCertificateTypeElements(
            UAEndpointDescriptor gdsEndpointDescriptor, BriviNex.BaseLib.Security.Cryptography.PkiCertificates.PkiApplicationStoreKind applicationStoreKind)
        {
            // Neither argument is checked at this layer. Both reach the inner application exactly
            // as given, including a null endpoint descriptor.
            return _innerClientApplication.ListCertificateTypeElements(gdsEndpointDescriptor, applicationStoreKind);
        }

        /// <inheritdoc cref="IEasyUAClientServerApplication.ProtectOrUnprotectOwnCertificateOrCertificatePack(String, UANodeId, String)" />
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentNullException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ObjectDisposedException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
        public bool ProtectOrUnprotectOwnCertificateOrCertificatePack(string certificateSubId, UANodeId certificateTypeId, string newPrivateKeyPassword)
        {
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(certificateSubId, "certificateSubId");
            // Both the sub-ID and the new password must be non-null here, while certificateTypeId
            // is forwarded unchecked.
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(newPrivateKeyPassword, "newPrivateKeyPassword");
            // The Boolean result is the inner application's answer, returned unchanged.
            return _innerClientApplication.ProtectOrUnprotectOwnCertificateOrCertificatePack(certificateSubId, certificateTypeId, newPrivateKeyPassword);
        }

        /// <inheritdoc cref="IEasyUAClientServerApplication.RefreshTrustLists(UAEndpointDescriptor, Boolean)" />
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentNullException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ObjectDisposedException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
        public UATrustListMasks RefreshTrustLists(UAEndpointDescriptor gdsEndpointDescriptor, bool updateGdsRegistration)
        {
            // The mask result, and any GDS registration update requested through
            // updateGdsRegistration, are produced by the inner application.
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(gdsEndpointDescriptor, "gdsEndpointDescriptor");
            return _innerClientApplication.RefreshTrustLists(gdsEndpointDescriptor, updateGdsRegistration);
        }

        /// <inheritdoc cref="IEasyUAClientServerApplication.RegisterToGds(UAEndpointDescriptor)" />
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentNullException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ObjectDisposedException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
        public UANodeId RegisterToGds(UAEndpointDescriptor gdsEndpointDescriptor)
        {
            // The node ID returned is whatever the inner application's registration yields.
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(gdsEndpointDescriptor, "gdsEndpointDescriptor");
            return _innerClientApplication.RegisterToGds(gdsEndpointDescriptor);
        }

        /// <inheritdoc cref="IEasyUAClientServerApplication.RemoveOwnCertificatesOrCertificatePack(String, UANodeId, Boolean, Boolean)" />
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentNullException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ObjectDisposedException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
        public int RemoveOwnCertificatesOrCertificatePack(string certificateSubIdPattern, UANodeId certificateTypeId, bool mustExist,
            bool updateTrustedPeerCertificates)
        {
            // The pattern is required, but certificateTypeId, mustExist and
            // updateTrustedPeerCertificates are passed through without checks.
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(certificateSubIdPattern, "certificateSubIdPattern");
            // The integer result comes from the inner application unchanged.
            return _innerClientApplication.RemoveOwnCertificatesOrCertificatePack(certificateSubIdPattern, certificateTypeId, mustExist,
                updateTrustedPeerCertificates);
        }

        /// <inheritdoc cref="IEasyUAClientServerApplication.RemovePrivateKeyPassword(String)" />
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentNullException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ObjectDisposedException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
        public void RemovePrivateKeyPassword(string certificateSubId)
        {
            // The sub-ID must be non-null; removing the password itself is done by the inner
            // application.
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(certificateSubId, "certificateSubId");
            _innerClientApplication.RemovePrivateKeyPassword(certificateSubId);
        }

        /// <inheritdoc cref="IEasyUAClientServerApplication.RevokeOwnCertificatesOrCertificatePack(UAEndpointDescriptor, String, UANodeId)" />
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentNullException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ObjectDisposedException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
        public int RevokeOwnCertificatesOrCertificatePack(UAEndpointDescriptor gdsEndpointDescriptor, string certificateSubIdPattern, UANodeId certificateTypeId)
        {
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(gdsEndpointDescriptor, "gdsEndpointDescriptor");
            // Both the GDS endpoint and the pattern are required here, while the type ID is not.
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(certificateSubIdPattern, "certificateSubIdPattern");
            return _innerClientApplication.RevokeOwnCertificatesOrCertificatePack(gdsEndpointDescriptor, certificateSubIdPattern, certificateTypeId);
        }

        /// <inheritdoc cref="IEasyUAClientServerApplication.SetPrivateKeyPassword(String, String)" />
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentNullException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ObjectDisposedException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
        public void SetPrivateKeyPassword(string certificateSubId, string privateKeyPassword)
        {
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(certificateSubId, "certificateSubId");
            // Both the sub-ID and the password must be non-null before the password reaches the
            // inner application.
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(privateKeyPassword, "privateKeyPassword");
            _innerClientApplication.SetPrivateKeyPassword(certificateSubId, privateKeyPassword);
        }

        /// <inheritdoc cref="IEasyUAClientServerApplication.UnregisterFromGds(UAEndpointDescriptor)" />
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentNullException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ObjectDisposedException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
        public void UnregisterFromGds(UAEndpointDescriptor gdsEndpointDescriptor)
        {
            // The GDS endpoint is required; unregistration is carried out entirely by the inner
            // application.
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(gdsEndpointDescriptor, "gdsEndpointDescriptor");
            _innerClientApplication.UnregisterFromGds(gdsEndpointDescriptor);
        }

        /// <inheritdoc cref="IEasyUAClientServerApplication.UpdateGdsRegistration(UAEndpointDescriptor)" />
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentNullException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ObjectDisposedException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
        public UANodeId UpdateGdsRegistration(UAEndpointDescriptor gdsEndpointDescriptor)
        {
            // The GDS endpoint is required, and the returned node ID is passed back unchanged.
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(gdsEndpointDescriptor, "gdsEndpointDescriptor");
            return _innerClientApplication.UpdateGdsRegistration(gdsEndpointDescriptor);
        }

        /// <inheritdoc cref="IEasyUAClientServerApplication.ValidateOwnCertificateOrCertificatePack(UAValidateCertificateArguments)" />
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentNullException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ObjectDisposedException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
        public void ValidateOwnCertificateOrCertificatePack(UAValidateCertificateArguments validateCertificateArguments)
        {
            // The arguments object is required; the validation outcome, or any exception, comes
            // from the inner application.
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(validateCertificateArguments, "validateCertificateArguments");
            _innerClientApplication.ValidateOwnCertificateOrCertificatePack(validateCertificateArguments);
        }

        /// <inheritdoc cref="IEasyUAClientServerApplication.CertificatesChanged"/>
        [field: NonSerialized]
        public event UACertificatesChangedEventHandler CertificatesChanged;

        /// <summary>
        /// Runs on whatever thread the inner application raises its event on. The inner sender is
        /// dropped and the same event-args instance is passed on, so subscribers receive this
        /// wrapper as the sender.
        /// </summary>
        private void InnerClientApplicationOnCertificatesChanged([JetBrains.Annotations.NotNullAttribute] object sender, [JetBrains.Annotations.NotNullAttribute] UACertificatesChangedEventArgs e)
        {
            OnCertificatesChanged(e);
        }

        /// <summary>
        /// This is the single raising point for this wrapper's CertificatesChanged. Its only caller
        /// shown is the inner-event handler, so the event fires only when the inner application
        /// raises its own.
        /// </summary>
        private void OnCertificatesChanged([JetBrains.Annotations.NotNullAttribute] UACertificatesChangedEventArgs e)
        {
            // The null-conditional call reads the delegate once. With no subscribers nothing
            // happens, and a subscriber removed on another thread after that read can still be
            // called once. The backing field is NonSerialized, so subscriptions are not carried
            // into serialized copies.
            this.CertificatesChanged?.Invoke(this, e);
        }
    }
}
