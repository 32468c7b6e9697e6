using System;
using System.Collections.Generic;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Administration;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Gds;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Application.Implementation
{
    /// <summary>
    /// Implements EasyUAClientApplication by forwarding all calls to another client application component.
    /// </summary>
    [DesignableAttribute(false)]
    internal class ForwardingEasyUAClientServerApplication : DisposableObject, IEasyUAClientServerApplication
    {
        /// <summary>
        /// Every member of the interface delegates to this one object, so the wrapper's behaviour,
        /// state and exceptions are whatever the inner component provides.
        /// </summary>
        [NotNull]
        private readonly IEasyUAClientServerApplication _innerClientApplication;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="innerClientApplication">Component to forward all calls to.</param>
        public ForwardingEasyUAClientServerApplication([NotNull] IEasyUAClientServerApplication innerClientApplication)
        {
            // No null check is made, so a null inner component fails on the next line with
            // NullReferenceException rather than ArgumentNullException. The field is readonly, so
            // the wrapper is bound to a single inner component for its whole lifetime.
            _innerClientApplication = innerClientApplication;
            // Subscribing here means the inner component holds a reference to this wrapper through
            // its event list for as long as the subscription lasts. Nothing shown removes the
            // handler, so disposing this wrapper does not by itself stop it from receiving and
            // re-raising certificate changes.
            _innerClientApplication.CertificatesChanged += InnerClientApplicationOnCertificatesChanged;
        }

        /// <summary>
        /// Determines whether events are currently locked.
        /// </summary>
        [DefaultValue(false)]
        [Description("Determines whether events are currently locked.")]
        [DisplayName("Are Events Locked")]
        [ThrowsNothing]
        public bool AreEventsLocked
        {
            // The lock state lives only in the inner component. Locking through this wrapper and
            // through the inner component directly therefore act on the same state.
            get { return _innerClientApplication.AreEventsLocked; }
        }

        /// <summary>
        /// Locks the events.
        /// </summary>
        public void LockEvents()
        {
            // Locking is delegated, so whether relayed CertificatesChanged notifications are held
            // back depends entirely on the inner component's handling of its own events. This
            // wrapper keeps no queue of its own.
            _innerClientApplication.LockEvents();
        }

        /// <summary>
        /// Unlocks the events that are currently locked.
        /// </summary>
        public void UnlockEvents()
        {
            // Locks and unlocks must be paired on the inner component, which is the same object
            // whether the call comes through the wrapper or not.
            _innerClientApplication.UnlockEvents();
        }

        /// <summary>
        /// Gets the <see cref="System.IServiceProvider"/> service of the specified type.
        /// </summary>
        /// <param name="serviceType">The type of service object to get.</param>
        /// <returns>Reference to service of given type, if the service is known; <b>null</b> otherwise.</returns>
        [CanBeNull]
        public object GetService([NotNull] Type serviceType)
        {
            // The cast to IServiceProvider is explicit because the call goes through that
            // interface. If the inner component's interface does not derive from IServiceProvider,
            // a non-implementing instance would throw InvalidCastException here instead of
            // returning null.
            return ((IServiceProvider)_innerClientApplication).GetService(serviceType);
        }

        /// <summary>
        /// Provides information about the client application identifier (ApplicationID) to the standard OPC UA
        /// Application Instance Certificate mapping, as well as to other fragments of information
        /// identifying parts of the OPC UA application.
        /// </summary>
        public IReadOnlyDictionary<string, UANodeId> ApplicationIdDictionary
        {
            // The same instance the inner component returns is handed out, so its contents reflect
            // the inner state and are not a snapshot.
            get { return _innerClientApplication.ApplicationIdDictionary; }
        }

        /// <summary>
        /// Gets the PKI application store group to be used.
        /// </summary>
        public IPkiApplicationStoreGroup ApplicationStoreGroup
        {
            // The store group is shared with the inner component, so changes made through it
            // affect both.
            get { return _innerClientApplication.ApplicationStoreGroup; }
        }

        /// <summary>
        /// Gets the parameters to be used for automatic creation of Application Instance Certificates.
        /// </summary>
        public BriviNex.BaseLib.Security.CertificateGenerationParameters CertificateGenerationParameters
        {
            // The inner component's parameter object is returned as is. Any change a caller makes
            // to it is a change to the inner configuration.
            get { return _innerClientApplication.CertificateGenerationParameters; }
        }

        /// <summary>
        /// The client application's certificate requesting parameters.
        /// </summary>
        public UACertificateRequestParameters CertificateRequestParameters
        {
            // The inner request parameters object is shared, not copied.
            get { return _innerClientApplication.CertificateRequestParameters; }
        }

        /// <summary>
        /// Suggested certificate type to be used when a certificate is to be requested, regardless of remote certificate type.
        /// </summary>
        public UANodeId DefaultCertificateTypeId
        {
            // The inner value is passed through with no default applied here.
            get { return _innerClientApplication.DefaultCertificateTypeId; }
        }

        /// <summary>
        /// The host names to be used in generation of Application Instance Certificates.
        /// </summary>
        public StringCollection HostNames
        {
            // The inner collection is returned as is. Compare GetEffectiveHostNames, which
            // validates its input before forwarding.
            get { return _innerClientApplication.HostNames; }
        }

        /// <summary>
        /// Suggested certificate type identifiers to be preferred when requesting a new certificate pack.
        /// </summary>
        public UANodeIdCollection PackCertificateTypeIds
        {
            // The inner collection is passed through, so changes made to it are seen by the inner
            // component.
            get { return _innerClientApplication.PackCertificateTypeIds; }
        }

        /// <summary>
        /// Gets a value indicating whether this application component currently supports GDS functionality.
        /// </summary>
        public bool SupportsGds
        {
            // Support can change as the inner component changes, so read this value each time it
            // is needed and do not cache it.
            get { return _innerClientApplication.SupportsGds; }
        }

        /// <summary>
        /// Assures that the own certificate or certificate pack contains a certificate for
        /// trusted peers (TrustedPeer application store).
        /// </summary>
        /// <param name="certificateSubId">A substitutional identifier of the certificate or certificate pack.</param>
        /// <param name="certificateTypeId">OPC UA certificate type identifier of the certificate or certificate pack.</param>
        /// <exception cref="System.ArgumentNullException">
        /// The <i>certificateSubId</i> or <i>certificateTypeId</i> is <b>null</b>.</exception>
        /// <exception cref="ObjectDisposedException">
        /// The object instance was previously disposed of.</exception>
        /// <exception cref="BriviNex.EasyOpc.UA.OperationModel.UAException">
        /// UA operation failed for some reason.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void AssureOwnTrustedPeersCertificateOrCertificatePack(string certificateSubId,
            UANodeId certificateTypeId)
        {
            // Argument validation and disposal checks are left to the inner component.
            _innerClientApplication.AssureOwnTrustedPeersCertificateOrCertificatePack(certificateSubId, certificateTypeId);
        }

        /// <summary>
        /// Begins an asynchronous request to create or to update own certificate or certificate pack.
        /// </summary>
        /// <param name="arguments">Arguments needed to create a certificate or certificate pack.</param>
        /// <param name="asyncCallback">
        /// An optional asynchronous callback, to be called when the create operation is complete.</param>
        /// <param name="state">A user-provided object that distinguishes this request from other requests.</param>
        /// <param name="progress">Optional object used to report progress of the operation.</param>
        /// <returns>Object that can be used to wait for async operation completion and to obtain its result.</returns>
        /// <exception cref="System.ArgumentNullException">
        /// The <i>arguments</i> is <b>null</b>.</exception>
        /// <exception cref="ObjectDisposedException">
        /// The object instance was previously disposed of.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        public IAsyncResult BeginObtainNewCertificateOrCertificatePack(UAObtainCertificateArguments arguments,
            AsyncCallback asyncCallback, object state, IProgress<string[]> progress)
        {
            // The returned IAsyncResult belongs to the inner component. It must be passed back to
            // the End or Cancel methods of this wrapper or of the same inner component.
            return _innerClientApplication.BeginObtainNewCertificateOrCertificatePack(arguments,
                asyncCallback, state, progress);
        }

        /// <summary>
        /// Cancels the pending asynchronous request to create or to update own certificate or certificate pack.
        /// </summary>
        /// <param name="asyncResult">Object that was returned by the corresponding Begin method.</param>
        /// <exception cref="System.ArgumentNullException">
        /// The <i>asyncResult</i> is <b>null</b>.</exception>
        /// <exception cref="System.InvalidOperationException">
        /// The operation was already completed or cancelled, or the <i>asyncResult</i> is invalid.
        /// </exception>
        /// <exception cref="ObjectDisposedException">
        /// The object instance was previously disposed of.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(ObjectDisposedException))]
        public void CancelObtainNewCertificateOrCertificatePack(IAsyncResult asyncResult)
        {
            // Cancelling needs the IAsyncResult produced by the inner Begin call, and that is the
            // only kind this wrapper's Begin ever returns.
            _innerClientApplication.CancelObtainNewCertificateOrCertificatePack(asyncResult);
        }

        /// <summary>
        /// Creates own certificate or certificate pack.
        /// </summary>
        /// <param name="createCertificateArguments">Information about certificate to be created.</param>
        /// <exception cref="System.ArgumentNullException">
        /// The <i>createCertificateArguments</i> is <b>null</b>.</exception>
        /// <exception cref="ObjectDisposedException">
        /// The object instance was previously disposed of.</exception>
        /// <exception cref="BriviNex.EasyOpc.UA.OperationModel.UAException">
        /// UA operation failed for some reason.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void CreateOwnCertificateOrCertificatePack(UACreateCertificateArguments createCertificateArguments)
        {
            _innerClientApplication.CreateOwnCertificateOrCertificatePack(createCertificateArguments);
        }

        /// <summary>
        /// Ends an asynchronous request to create or to update own certificate or certificate pack.
        /// </summary>
        /// <param name="asyncResult">Object that was returned by the corresponding Begin method.</param>
        /// <returns>
        /// Dictionary that maps the certificate or certificate pack type identifiers to the obtained certificates.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// The <i>asyncResult</i> is <b>null</b>.</exception>
        /// <exception cref="System.InvalidOperationException">
        /// The operation was already completed or cancelled, or the <i>asyncResult</i> is invalid.
        /// </exception>
        /// <exception cref="System.OperationCanceledException">
        /// The operation was cancelled.</exception>
        /// <exception cref="BriviNex.EasyOpc.UA.OperationModel.UAException">
        /// UA operation failed for some reason.</exception>
        /// <exception cref="ObjectDisposedException">
        /// The object instance was previously disposed of.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(OperationCanceledException))]
        [Throws(typeof(UAException))]
        public UANodeIdPkiCertificateDictionary EndObtainNewCertificateOrCertificatePack(IAsyncResult asyncResult)
        {
            // Cancellation and failure surface here as exceptions raised by the inner component.
            // This wrapper adds no handling of its own.
            return _innerClientApplication.EndObtainNewCertificateOrCertificatePack(asyncResult);
        }

        /// <summary>
        /// Exports OPC UA configuration data to a stream.
        /// </summary>
        /// <param name="stream">Stream to export the configuration data to.</param>
        /// <exception cref="System.ArgumentNullException">
        /// The <i>stream</i> is <b>null</b>.</exception>
        /// <exception cref="ObjectDisposedException">
        /// The object instance was previously disposed of.</exception>
        /// <exception cref="BriviNex.EasyOpc.UA.OperationModel.UAException">
        /// UA operation failed for some reason.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void ExportApplicationConfiguration(System.IO.Stream stream)
        {
            // The stream is written by the inner component. Opening and disposing it stays with
            // the caller.
            _innerClientApplication.ExportApplicationConfiguration(stream);
        }

        /// <summary>
        /// Exports a client application's certificate or certificate pack to file(s).
        /// </summary>
        /// <param name="exportCertificateArguments">Structure containing the export arguments.</param>
        /// <exception cref="System.ArgumentNullException">
        /// The <i>exportCertificateArguments</i> is <b>null</b>.</exception>
        /// <exception cref="ObjectDisposedException">
        /// The object instance was previously disposed of.</exception>
        /// <exception cref="BriviNex.EasyOpc.UA.OperationModel.UAException">
        /// UA operation failed for some reason.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void ExportOwnCertificateOrCertificatePackToFile(UAExportCertificateArguments exportCertificateArguments)
        {
            // Forwarded unchanged, so any file paths in the arguments are resolved by the inner
            // component.
            _innerClientApplication.ExportOwnCertificateOrCertificatePackToFile(exportCertificateArguments);
        }

        /// <summary>
        /// Exports OPC UA registered application data to a stream.
        /// </summary>
        /// <param name="stream">Stream to export the registered application data to.</param>
        /// <exception cref="System.ArgumentNullException">
        /// The <i>stream</i> is <b>null</b>.</exception>
        /// <exception cref="ObjectDisposedException">
        /// The object instance was previously disposed of.</exception>
        /// <exception cref="BriviNex.EasyOpc.UA.OperationModel.UAException">
        /// UA operation failed for some reason.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void ExportRegisteredApplication(System.IO.Stream stream)
        {
            // The caller keeps ownership of the stream.
            _innerClientApplication.ExportRegisteredApplication(stream);
        }

        /// <summary>
        /// Exports OPC UA secured application data to a stream.
        /// </summary>
        /// <param name="stream">Stream to export the secured application data to.</param>
        /// <exception cref="System.ArgumentNullException">
        /// The <i>stream</i> is <b>null</b>.</exception>
        /// <exception cref="ObjectDisposedException">
        /// The object instance was previously disposed of.</exception>
        /// <exception cref="BriviNex.EasyOpc.UA.OperationModel.UAException">
        /// UA operation failed for some reason.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void ExportSecuredApplication(System.IO.Stream stream)
        {
            // The caller keeps ownership of the stream.
            _innerClientApplication.ExportSecuredApplication(stream);
        }

        /// <summary>
        /// Finds registrations for this OPC UA client application via a Global Discovery Service (GDS) server.
        /// </summary>
        /// <param name="gdsEndpointDescriptor">Descriptor (locator) of the endpoint of the GDS server.</param>
        /// <exception cref="System.ArgumentNullException">
        /// The <i>gdsEndpointDescriptor</i> argument is <b>null</b>.</exception>
        /// <exception cref="ObjectDisposedException">
        /// The object instance was previously disposed of.</exception>
        /// <exception cref="BriviNex.EasyOpc.UA.OperationModel.UAException">
        /// UA operation failed for some reason.</exception>
        /// <returns>Dictionary that maps the service application IDs to application elements, assigned by the GDS server.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public IReadOnlyDictionary<UANodeId, UAApplicationElement> FindGdsRegistrations(UAEndpointDescriptor gdsEndpointDescriptor)
        {
            // The GDS server is contacted by the inner component, and any network failure surfaces
            // as a UAException from it.
            return _innerClientApplication.FindGdsRegistrations(gdsEndpointDescriptor);
        }

        /// <summary>
        /// Finds a client application's certificate or certificate pack.
        /// </summary>
        /// <param name="certificateSubId">A substitutional identifier of the certificate or certificate pack.</param>
        /// <param name="certificateTypeId">OPC UA certificate type identifier of the certificate or certificate pack.</param>
        /// <returns>The found certificate.</returns>
        /// <exception cref="System.ArgumentNullException">
        /// The <i>certificateSubId</i> or <i>certificateTypeId</i> is <b>null</b>.</exception>
        /// <exception cref="ObjectDisposedException">
        /// The object instance was previously disposed of.</exception>
        /// <exception cref="BriviNex.EasyOpc.UA.OperationModel.UAException">
        /// UA operation failed for some reason.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public IPkiCertificate FindOwnCertificate(string certificateSubId, UANodeId certificateTypeId)
        {
            // A missing certificate is handled however the inner component handles it, with no
            // separate null handling here.
            return _innerClientApplication.FindOwnCertificate(certificateSubId, certificateTypeId);
        }

        /// <summary>
        /// Gets the subject name of client application's certificate or certificate pack.
        /// </summary>
        /// <param name="certificateSubId">A substitutional identifier of the certificate or certificate pack.</param>
        /// <exception cref="System.ArgumentNullException">
        /// The <i>certificateSubId</i> is <b>null</b>.</exception>
        /// <exception cref="ObjectDisposedException">
        /// The object instance was previously disposed of.</exception>
        /// <exception cref="BriviNex.EasyOpc.UA.OperationModel.UAException">
        /// UA operation failed for some reason.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public string GetCertificateSubjectName(string certificateSubId)
        {
            // Forwarded as is, with null checks left to the inner component.
            return _innerClientApplication.GetCertificateSubjectName(certificateSubId);
        }

        /// <summary>
        /// Retrieves the application manifest effective for this instance.
        /// </summary>
        /// <returns>
        /// Effective application manifest.
        /// </returns>
        /// <exception cref="ObjectDisposedException">
        /// The object instance was previously disposed of.</exception>
        /// <exception cref="BriviNex.EasyOpc.UA.OperationModel.UAException">
        /// UA operation failed for some reason.</exception>
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public IUAReadOnlyApplicationManifest GetEffectiveApplicationManifest()
        {
            // The manifest comes from the inner component, so it describes that component's
            // configuration.
            return _innerClientApplication.GetEffectiveApplicationManifest();
        }

        /// <summary>
        /// Gets the client application host names to be used in generation of Application Instance Certificates.
        /// </summary>
        /// <param name="hostNames">
        /// The host names. May be <b>null</b>.</param>
        /// <returns>
        /// Collection of host names.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// The collection contains one or more <b>null</b> values.</exception>
        /// <exception cref="ObjectDisposedException">
        /// The object instance was previously disposed of.</exception>
        /// <exception cref="BriviNex.EasyOpc.UA.OperationModel.UAException">
        /// UA operation failed for some reason.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public StringCollection GetEffectiveHostNames(StringCollection hostNames)
        {
            // This is the only member that checks its argument before forwarding. A null
            // collection passes through unchanged, but a collection holding any null element is
            // rejected here with ArgumentNullException for "hostNames", before the inner component
            // is reached.
            return _innerClientApplication.GetEffectiveHostNames(Check.PassThroughNullOrAllNonNull(hostNames, "hostNames"));
        }

        /// <summary>
        /// Determines what is the password strength of the specified stored private key.
        /// </summary>
        /// <param name="certificateSubId">A substitutional identifier of the certificate or certificate pack.</param>
        /// <returns>
        /// Password strength of the stored private key.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// The <i>certificateSubId</i> is <b>null</b>.</exception>
        /// <exception cref="ObjectDisposedException">
        /// The object instance was previously disposed of.</exception>
        /// <exception cref="BriviNex.EasyOpc.UA.OperationModel.UAException">
        /// UA operation failed for some reason.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public float GetPrivateKeyPasswordStrength(string certificateSubId)
        {
            // The returned strength value is not changed here in any way.
            return _innerClientApplication.GetPrivateKeyPasswordStrength(certificateSubId);
        }

        /// <summary>
        /// Imports a client application's certificate or certificate pack from file(s).
        /// </summary>
        /// <param name="importCertificateArguments">Structure containing the import arguments.</param>
        /// <exception cref="System.ArgumentNullException">
        /// The <i>importCertificateArguments</i> is <b>null</b>.</exception>
        /// <exception cref="ObjectDisposedException">
        /// The object instance was previously disposed of.</exception>
        /// <exception cref="BriviNex.EasyOpc.UA.OperationModel.UAException">
        /// UA operation failed for some reason.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void ImportOwnCertificateOrCertificatePackFromFile(UAImportCertificateArguments importCertificateArguments)
        {
            // Import changes the inner component's certificate stores, and any CertificatesChanged
            // notification it raises is relayed through this wrapper.
            _innerClientApplication.ImportOwnCertificateOrCertificatePackFromFile(importCertificateArguments);
        }

        /// <summary>
        /// Lists substitutional identifiers of all certificates and certificate packs.
        /// </summary>
        /// <exception cref="ObjectDisposedException">
        /// The object instance was previously disposed of.</exception>
        /// <exception cref="BriviNex.EasyOpc.UA.OperationModel.UAException">
        /// UA operation failed for some reason.</exception>
        /// <returns>Collection of substitutional identifiers of all locally stored certificates.</returns>
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public StringSet ListCertificateSubIds()
        {
            // The returned set comes straight from the inner component.
            return _innerClientApplication.ListCertificateSubIds();
        }

        /// <summary>
        /// Lists elements of own certificates known by the GDS specified by the given endpoint descriptor.
        /// </summary>
        /// <param name="gdsEndpointDescriptor">Descriptor (locator) of the endpoint of the GDS server.</param>
        /// <param name="applicationStoreKind">Determines which application store should be queried for
        /// the own certificate types.</param>
        /// <exception cref="System.ArgumentNullException">
        /// The <i>gdsEndpointDescriptor</i> argument is <b>null</b>.</exception>
        /// <exception cref="ObjectDisposedException">
        /// The object instance was previously disposed of.</exception>
        /// <exception cref="BriviNex.EasyOpc.UA.OperationModel.UAException">
        /// UA operation failed for some reason.</exception>
        /// <returns>Collection of certificate type elements.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UACertificateTypeElementCollection ListCertificateTypeElements(UAEndpointDescriptor gdsEndpointDescriptor,
            PkiApplicationStoreKind applicationStoreKind)
        {
            // The store kind is forwarded without any validation.
            return _innerClientApplication.ListCertificateTypeElements(gdsEndpointDescriptor, applicationStoreKind);
        }

        /// <summary>
        /// Protects the client application's certificate or certificate pack by using password,
        /// or unprotects the certificate or certificate pack by removing the password.
        /// </summary>
        /// <param name="certificateSubId">A substitutional identifier of the certificate or certificate pack.</param>
        /// <param name="certificateTypeId">OPC UA certificate type identifier of the certificate or certificate pack.</param>
        /// <param name="newPrivateKeyPassword">Password to encrypt the private key of the certificate with.
        /// Should be <b>null</b> or empty if the private key is to be decrypted.</param>
        /// <returns>
        /// <b>True</b> if the operation was succesful; <b>false</b> otherwise.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// The <i>certificateSubId</i> or <i>certificateTypeId</i> is <b>null</b>.</exception>
        /// <exception cref="ObjectDisposedException">
        /// The object instance was previously disposed of.</exception>
        /// <exception cref="BriviNex.EasyOpc.UA.OperationModel.UAException">
        /// UA operation failed for some reason.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public bool ProtectOrUnprotectOwnCertificateOrCertificatePack(string certificateSubId,
            UANodeId certificateTypeId, string newPrivateKeyPassword)
        {
            // A null or empty password means remove the protection. That meaning is decided by the
            // inner component, and the password is not inspected here.
            return _innerClientApplication.ProtectOrUnprotectOwnCertificateOrCertificatePack(certificateSubId,
                certificateTypeId, newPrivateKeyPassword);
        }

        /// <summary>
        /// Refreshes the trust lists known by the GDS specified by the endpoint descriptor.
        /// </summary>
        /// <param name="gdsEndpointDescriptor">Descriptor (locator) of the endpoint of the GDS server.</param>
        /// <param name="updateGdsRegistration"><b>True</b> to initiate update of the GDS registration
        /// first (as needed); <b>false</b> otherwise.</param>
        /// <returns>Updated trust list masks after the operation.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// The <i>gdsEndpointDescriptor</i> argument is <b>null</b>.</exception>
        /// <exception cref="ObjectDisposedException">
        /// The object instance was previously disposed of.</exception>
        /// <exception cref="BriviNex.EasyOpc.UA.OperationModel.UAException">
        /// UA operation failed for some reason.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UATrustListMasks RefreshTrustLists(UAEndpointDescriptor gdsEndpointDescriptor, bool updateGdsRegistration)
        {
            // If updateGdsRegistration is true, the inner component may update the registration
            // before refreshing the trust lists.
            return _innerClientApplication.RefreshTrustLists(gdsEndpointDescriptor, updateGdsRegistration);
        }

        /// <summary>
        /// Registers this OPC UA client application to the GDS specified by the endpoint descriptor.
        /// </summary>
        /// <param name="gdsEndpointDescriptor">Descriptor (locator) of the endpoint of the GDS server.</param>
        /// <exception cref="System.ArgumentNullException">
        /// The <i>gdsEndpointDescriptor</i> argument is <b>null</b>.</exception>
        /// <exception cref="ObjectDisposedException">
        /// The object instance was previously disposed of.</exception>
        /// <exception cref="BriviNex.EasyOpc.UA.OperationModel.UAException">
        /// UA operation failed for some reason.</exception>
        /// <returns>Service id assigned to the client application by the GDS server.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UANodeId RegisterToGds(UAEndpointDescriptor gdsEndpointDescriptor)
        {
            // The returned id comes from the GDS server through the inner component.
            return _innerClientApplication.RegisterToGds(gdsEndpointDescriptor);
        }

        /// <summary>
        /// Removes own certificate(s) or certificate pack(s) that match the given pattern string.
        /// </summary>
        /// <param name="certificateSubIdPattern">A pattern matcher string for the substitutional identifiers of the certificates or certificate packs.</param>
        /// <param name="certificateTypeId">OPC UA certificate type identifier of the certificate or certificate pack.</param>
        /// <param name="mustExist">
        /// <b>True</b> if at least one certificate pack matching the pattern and type must exist;
        /// <b>false</b> otherwise.
        /// </param>
        /// <param name="updateTrustedPeerCertificates">
        /// <b>True</b> if the trusted peer certificates must be updated by this operation; otherwise <b>false</b>.
        /// </param>
        /// <returns>Number of certificate packs that were removed.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// The <i>certificateSubIdPattern</i> argument is <b>null</b>.</exception>
        /// <exception cref="ObjectDisposedException">
        /// The object instance was previously disposed of.</exception>
        /// <exception cref="BriviNex.EasyOpc.UA.OperationModel.UAException">
        /// UA operation failed for some reason.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public int RemoveOwnCertificatesOrCertificatePack(string certificateSubIdPattern,
            UANodeId certificateTypeId, bool mustExist, bool updateTrustedPeerCertificates)
        {
            // The pattern is matched by the inner component. When mustExist is false, a pattern
            // that matches nothing returns whatever count the inner component reports.
            return _innerClientApplication.RemoveOwnCertificatesOrCertificatePack(certificateSubIdPattern,
                certificateTypeId, mustExist, updateTrustedPeerCertificates);
        }

        /// <summary>
        /// Removes the stored password to the specified private key.
        /// </summary>
        /// <param name="certificateSubId">A substitutional identifier of the certificate or certificate pack.</param>
        /// <exception cref="System.ArgumentNullException">
        /// The <i>certificateSubId</i> is <b>null</b>.</exception>
        /// <exception cref="ObjectDisposedException">
        /// The object instance was previously disposed of.</exception>
        /// <exception cref="BriviNex.EasyOpc.UA.OperationModel.UAException">
        /// UA operation failed for some reason.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void RemovePrivateKeyPassword(string certificateSubId)
        {
            // Only the stored password is removed. The key's protection itself is handled by
            // ProtectOrUnprotectOwnCertificateOrCertificatePack.
            _innerClientApplication.RemovePrivateKeyPassword(certificateSubId);
        }

        /// <summary>
        /// Stores a password to the specified private key.
        /// </summary>
        /// <param name="certificateSubId">A substitutional identifier of the certificate or certificate pack.</param>
        /// <param name="privateKeyPassword">Private key password to be stored.</param>
        /// <exception cref="System.ArgumentNullException">
        /// The <i>certificateSubId</i> is <b>null</b>.</exception>
        /// <exception cref="ObjectDisposedException">
        /// The object instance was previously disposed of.</exception>
        /// <exception cref="BriviNex.EasyOpc.UA.OperationModel.UAException">
        /// UA operation failed for some reason.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void SetPrivateKeyPassword(string certificateSubId, string privateKeyPassword)
        {
            // The password string is handed on without any check on its value.
            _innerClientApplication.SetPrivateKeyPassword(certificateSubId, privateKeyPassword);
        }

        /// <summary>
        /// Unregisters this OPC UA client application from the GDS specified by the endpoint descriptor.
        /// </summary>
        /// <param name="gdsEndpointDescriptor">Descriptor (locator) of the endpoint of the GDS server.</param>
        /// <exception cref="System.ArgumentNullException">
        /// The <i>gdsEndpointDescriptor</i> argument is <b>null</b>.</exception>
        /// <exception cref="ObjectDisposedException">
        /// The object instance was previously disposed of.</exception>
        /// <exception cref="BriviNex.EasyOpc.UA.OperationModel.UAException">
        /// UA operation failed for some reason.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void UnregisterFromGds(UAEndpointDescriptor gdsEndpointDescriptor)
        {
            // The inner component performs the unregistration.
            _innerClientApplication.UnregisterFromGds(gdsEndpointDescriptor);
        }

        /// <summary>
        /// Updates the registration of this OPC UA client application to the GDS specified by the endpoint descriptor.
        /// </summary>
        /// <param name="gdsEndpointDescriptor">Descriptor (locator) of the endpoint of the GDS server.</param>
        /// <exception cref="System.ArgumentNullException">
        /// The <i>gdsEndpointDescriptor</i> argument is <b>null</b>.</exception>
        /// <exception cref="ObjectDisposedException">
        /// The object instance was previously disposed of.</exception>
        /// <exception cref="BriviNex.EasyOpc.UA.OperationModel.UAException">
        /// UA operation failed for some reason.
        /// </exception>
        /// <returns>Service id assigned to the client application by the GDS server.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UANodeId UpdateGdsRegistration(UAEndpointDescriptor gdsEndpointDescriptor)
        {
            // The service id returned may differ from the one returned by RegisterToGds, because
            // the GDS server assigns it.
            return _innerClientApplication.UpdateGdsRegistration(gdsEndpointDescriptor);
        }

        /// <summary>
        /// Validates the client application's certificate or certificate pack and its private key.
        /// </summary>
        /// <param name="validateCertificateArguments">Structure containing the validation arguments.</param>
        /// <exception cref="System.ArgumentNullException">
        /// The <i>validateCertificateArguments</i> is <b>null</b>.</exception>
        /// <exception cref="ObjectDisposedException">
        /// The object instance was previously disposed of.</exception>
        /// <exception cref="BriviNex.EasyOpc.UA.OperationModel.UAException">
        /// UA operation failed for some reason.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void ValidateOwnCertificateOrCertificatePack(UAValidateCertificateArguments validateCertificateArguments)
        {
            // Validation failures are reported as exceptions from the inner component.
            _innerClientApplication.ValidateOwnCertificateOrCertificatePack(validateCertificateArguments);
        }

        /// <summary>
        /// Event raised when the certificates of the inner application component change.
        /// </summary>
        [field: NonSerialized]
        public event UACertificatesChangedEventHandler CertificatesChanged;

        /// <summary>
        /// This is the handler attached to the inner component's event in the constructor. It runs
        /// on whatever thread the inner component raises the event on.
        /// </summary>
        private void InnerClientApplicationOnCertificatesChanged([NotNull] object sender,
            [NotNull] UACertificatesChangedEventArgs e)
        {
            // The inner sender is discarded on purpose, because only the event arguments are
            // relayed. A handler that needs to tell wrappers apart can still rely on the sender
            // being the wrapper.
            OnCertificatesChanged(e);
        }

        /// <summary>
        /// Relayed notifications all go through this single method, so every raise of
        /// CertificatesChanged follows the same path.
        /// </summary>
        private void OnCertificatesChanged([NotNull] UACertificatesChangedEventArgs e)
        {
            // The null-conditional call reads the delegate once, so a subscriber removed on
            // another thread between the check and the call cannot cause a NullReferenceException.
            // With no subscribers the notification is simply dropped. The sender passed on is this
            // wrapper, not the inner component, so subscribers see the object they subscribed to.
            CertificatesChanged?.Invoke(this, e);
        }
    }
}
