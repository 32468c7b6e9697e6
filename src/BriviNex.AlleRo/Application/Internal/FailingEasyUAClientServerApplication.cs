using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Security.Cryptography;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Administration;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Gds;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Application.Internal;

/// <summary>
/// Implements a failing <strong>UA client-server application</strong>.
/// </summary>
[ComVisible(false)]
[DisplayName("Failing AlleRo Client-Server Application")]
public class FailingEasyUAClientServerApplication : DisposableObject, IEasyUAClientServerApplication
{
    /// <summary>
    /// Initializes an instance of the <see cref="FailingEasyUAClientServerApplication"/> class.
    /// </summary>
    /// <param name="createInnerExceptionFunction">
    /// Argument specifying a function to call that will create an exception whose instance will be set
    /// as the inner exception when creating other exceptions.
    /// </param>
    // ReSharper disable RedundantArgumentDefaultValue
    public FailingEasyUAClientServerApplication([NotNull] Func<Exception> createInnerExceptionFunction)
    {
        // The factory is stored and called later on every failure, so a null here would only
        // surface as a NullReferenceException deep inside an unrelated operation; rejecting it up
        // front keeps that error at construction.
        Always.RequiresNotNull(createInnerExceptionFunction, nameof(createInnerExceptionFunction));

        _createInnerExceptionFunction = createInnerExceptionFunction;
        // The application, trusted-peer and issuer store slots are each given a separate failing
        // group built from the same factory, so any store access fails with the same supplied
        // cause that the application's own members report. Each group is a distinct instance
        // because the whole store group is disposed together with this object.
        ApplicationStoreGroup = new PkiApplicationStoreGroup(
            PkiCommunicationStoreGroup.CreateFailing(createInnerExceptionFunction),
            PkiCommunicationStoreGroup.CreateFailing(createInnerExceptionFunction),
            PkiCommunicationStoreGroup.CreateFailing(createInnerExceptionFunction));
        // ReSharper restore RedundantArgumentDefaultValue
    }

    /// <summary>
    /// The settings properties below are created empty or with defaults once per instance and are
    /// never populated, so callers reading them get empty collections and default parameters rather
    /// than an exception.
    /// </summary>
    [Browsable(false)]
    [Description("A dictionary containing the application ID for each GDS endpoint the application is registered with, as known to the application.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DisplayName("Application ID Dictionary")]
    public IReadOnlyDictionary<string, UANodeId> ApplicationIdDictionary { get; } =
        new Dictionary<string, UANodeId>();

    [Browsable(false)]
    [Description("The certificate generation parameters used by the application if no other parameters are specified.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DisplayName("Certificate Generation Parameters")]
    public CertificateGenerationParameters CertificateGenerationParameters { get; } =
        new CertificateGenerationParameters();

    [Browsable(false)]
    [Description("The certificate request parameters used by the application if no other parameters are specified.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DisplayName("Certificate Request Parameters")]
    public UACertificateRequestParameters CertificateRequestParameters { get; } =
        new UACertificateRequestParameters();

    [Browsable(false)]
    [Description("The certificate type Id of the default certificate type used by the application.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DisplayName("Default Certificate Type Id")]
    public UANodeId DefaultCertificateTypeId { get; } = UANodeId.Null;

    [Browsable(false)]
    [Description("A collection of host names for the application instance.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DisplayName("Host Names")]
    public StringCollection HostNames { get; } = [];

    [Browsable(false)]
    [Description("The certificate type Ids of the certificates in the application certificate pack.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DisplayName("Pack Certificate Type Ids")]
    public UANodeIdCollection PackCertificateTypeIds { get; } = [];

    #region Implementation of IEventLocking

    /// <summary>
    /// Gets a value determining whether events are currently locked.
    /// </summary>
    /// <value>True if events are locked, false otherwise.</value>
    [DefaultValue(false)]
    [Description("Determines whether events are currently locked.")]
    [DisplayName("Are Events Locked")]
    [ThrowsNothing]
    public bool AreEventsLocked => _eventsLockCount != 0;

    /// <summary>
    /// Locks events.
    /// </summary>
    /// <remarks>
    /// This is a reference-counting method. For each call to <see cref="LockEvents"/>,
    /// there must be one call to <see cref="UnlockEvents"/>; as long as there are <see cref="LockEvents"/>
    /// calls that have not been "canceled" by <see cref="UnlockEvents"/>, the events remain locked.
    /// </remarks>
    public void LockEvents()
    {
        // The counter is not synchronized, so lock and unlock calls from several threads at once
        // can lose updates; callers are expected to pair the calls on one thread or serialize
        // them.
        _eventsLockCount++;
    }

    /// <summary>
    /// Unlocks events.
    /// </summary>
    public void UnlockEvents()
    {
        // Unlocking more times than locking would drive the counter negative and make
        // AreEventsLocked report true again; the state check rejects an unlock with no matching
        // lock, so the count never goes below zero.
        Always.RequiresState(_eventsLockCount != 0);
        _eventsLockCount--;
    }

    /// <summary>
    /// Gets a service object.
    /// </summary>
    /// <param name="serviceType">
    /// Type of the service object to get, for example, <c>typeof(IServiceProvider)</c>.
    /// </param>
    /// <returns>
    /// The service object, or <c>null</c> if the service is not available.
    /// </returns>
    [CanBeNull]
    public object? GetService([NotNull] Type serviceType)
    {
        Always.RequiresNotNull(serviceType, nameof(serviceType));

        // No services are offered, so null is returned for every requested type once the argument
        // check passes.
        return null;
    }
    #endregion

    #region Implementation of IEasyUAClientServerApplication

    /// <summary>
    /// Gets the PKI store group used by the OPC UA application.
    /// </summary>
    [Browsable(false)]
    [Description("The PKI store group used by the OPC UA application.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DisplayName("Application Store Group")]
    public IPkiApplicationStoreGroup ApplicationStoreGroup { get; }

    /// <summary>
    /// Gets a value determining whether GDS and CM operations are supported.
    /// </summary>
    /// <value>True if GDS and CM operation are supported, false if these operations will fail.</value>
    [Browsable(false)]
    [Description("Determines whether GDS and CM operations are supported.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DisplayName("Supports GDS")]
    public bool SupportsGds => false;

    /// <summary>
    /// Ensures that own client application has a valid own and trusted-peer certificate or a certificate
    /// pack of given type.
    /// </summary>
    /// <param name="certificateSubId">Certificate Sub ID, or a null reference for default.</param>
    /// <param name="certificateTypeId">
    /// Certificate Type Id of the certificates, or null reference to use the application default certificate type.
    /// </param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void AssureOwnTrustedPeersCertificateOrCertificatePack(
        string certificateSubId, [CanBeNull] UANodeId certificateTypeId)
    {
        // The type Id may be null to mean the application default type, so only the Sub ID is
        // checked.
        Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));
        // Argument checks come before the disposal check in every member here, so a null argument
        // is reported as ArgumentNullException even on a disposed instance, and only valid calls
        // report ObjectDisposedException.
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        // Fail
        throw CreateException();
    }

    /// <summary>
    /// Begins an asynchronous request for a new certificate or a certificate pack.
    /// </summary>
    /// <param name="arguments">Arguments of the operation.</param>
    /// <param name="asyncCallback"><c>AsyncCallback</c> dependency property.</param>
    /// <param name="state"><c>AsyncState</c> dependency property.</param>
    /// <param name="progress">Progress object.</param>
    /// <returns>An <c>IAsyncResult</c> representing the async operation.</returns>
    /// <remarks>
    /// Call <see cref="EndObtainNewCertificateOrCertificatePack"/> to obtain the result.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    public IAsyncResult BeginObtainNewCertificateOrCertificatePack(
        UAObtainCertificateArguments arguments, AsyncCallback? asyncCallback, object? state,
        IProgress<string[]>? progress)
    {
        // Nothing is started and no IAsyncResult is produced; the exception is thrown
        // synchronously from Begin, so the callback is never invoked and End and Cancel can never
        // receive a result from this instance.
        Always.RequiresNotNull(arguments, nameof(arguments));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        // Fail
        throw CreateException();
    }

    /// <summary>
    /// Cancels an executing <see cref="BeginObtainNewCertificateOrCertificatePack"/> operation.
    /// </summary>
    /// <param name="asyncResult">
    /// The saved IAsyncResult object that was returned from calling <see cref="BeginObtainNewCertificateOrCertificatePack"/>.
    /// </param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(ObjectDisposedException))]
    public void CancelObtainNewCertificateOrCertificatePack(IAsyncResult asyncResult)
    {
        // Any non-null result object passes the argument check, after which cancellation fails
        // with the supplied cause.
        Always.RequiresNotNull(asyncResult, nameof(asyncResult));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        // Fail
        throw CreateException();
    }

    /// <summary>
    /// Create an own certificate or a certificate pack.
    /// </summary>
    /// <param name="createCertificateArguments">Arguments of the operation.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void CreateOwnCertificateOrCertificatePack(UACreateCertificateArguments createCertificateArguments)
    {
        Always.RequiresNotNull(createCertificateArguments, nameof(createCertificateArguments));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        // Fail
        throw CreateException();
    }

    /// <summary>
    /// Ends an asynchronous request for a new certificate or certificate pack.
    /// </summary>
    /// <param name="asyncResult">The <c>IAsyncResult</c> returned by a previous call to
    /// <see cref="BeginObtainNewCertificateOrCertificatePack"/>.</param>
    /// <returns>Dictionary of obtained certificates, indexed by Certificate Type ID. The
    /// certificates in the dictionary contain private keys.</returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(OperationCanceledException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UANodeIdPkiCertificateDictionary EndObtainNewCertificateOrCertificatePack(IAsyncResult asyncResult)
    {
        // Any non-null result object is accepted before the failure is raised, whether or not it
        // came from this instance.
        Always.RequiresNotNull(asyncResult, nameof(asyncResult));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        // Fail
        throw CreateException();
    }

    /// <summary>
    /// Exports client application configuration to XML.
    /// </summary>
    /// <param name="stream">Stream to write the exported data to.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void ExportApplicationConfiguration(Stream stream)
    {
        // Nothing is written to the stream before the failure, so its position and contents are
        // left as the caller passed them.
        Always.RequiresNotNull(stream, nameof(stream));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        // Fail
        throw CreateException();
    }

    /// <summary>
    /// Exports an own certificate or a certificate pack to file.
    /// </summary>
    /// <param name="exportCertificateArguments">Arguments of the operation.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void ExportOwnCertificateOrCertificatePackToFile(UAExportCertificateArguments exportCertificateArguments)
    {
        Always.RequiresNotNull(exportCertificateArguments, nameof(exportCertificateArguments));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        // Fail
        throw CreateException();
    }

    /// <summary>
    /// Exports registered application to XML.
    /// </summary>
    /// <param name="stream">Stream to write the exported data to.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void ExportRegisteredApplication(Stream stream)
    {
        // The stream is left untouched when this export fails.
        Always.RequiresNotNull(stream, nameof(stream));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        // Fail
        throw CreateException();
    }

    /// <summary>
    /// Exports secured application (registered application and private keys).
    /// </summary>
    /// <param name="stream">Stream to write the exported data to.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void ExportSecuredApplication(Stream stream)
    {
        // The stream is left untouched when this export fails, so no partial private key data is
        // written.
        Always.RequiresNotNull(stream, nameof(stream));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        // Fail
        throw CreateException();
    }

    /// <summary>
    /// Finds client application registered at a certain GDS server.
    /// </summary>
    /// <param name="gdsEndpointDescriptor">GDS endpoint descriptor.</param>
    /// <returns>The dictionary of application elements registered at the destination GDS server.</returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public IReadOnlyDictionary<UANodeId, UAApplicationElement> FindGdsRegistrations(
        UAEndpointDescriptor gdsEndpointDescriptor)
    {
        // The endpoint is required even though the lookup never reaches a server.
        Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        // Fail
        throw CreateException();
    }

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public IPkiCertificate FindOwnCertificate(
        string certificateSubId, UANodeId certificateTypeId)
    {
        Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));
        // Unlike the assure operation, this lookup requires a non-null type Id as well as a Sub
        // ID.
        Always.RequiresNotNull(certificateTypeId, nameof(certificateTypeId));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        // Fail
        throw CreateException();
    }

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public string GetCertificateSubjectName(string certificateSubId)
    {
        // A null Sub ID is rejected before the failure is raised.
        Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        // Fail
        throw CreateException();
    }

    /// <summary>
    /// Gets the effective application manifest.
    /// </summary>
    /// <returns>The effective application manifest as read-only.</returns>
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public IUAReadOnlyApplicationManifest GetEffectiveApplicationManifest()
    {
        // Fail
        throw CreateException();
    }
    
    /// <summary>
    /// Gets client effective host names.
    /// </summary>
    /// <returns>Collection of effective host names.</returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public StringCollection GetEffectiveHostNames(StringCollection hostNames)
    {
        // A null collection is accepted here, while a non-null collection must not contain null
        // entries; either way the call then fails with the supplied cause.
        Always.RequiresNullOrAllNotNull(hostNames, nameof(hostNames));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        // Fail
        throw CreateException();
    }

    /// <summary>
    /// Gets the private key password strength of an own certificate or a certificate pack.
    /// </summary>
    /// <param name="certificateSubId">Certificate Subsidiary ID of the certificate set the private key
    /// password of which is to be set.
    /// Can be a certificate pack wildcards character.</param>
    /// <returns>
    /// Password strength as a number between 0 (worst) and 1 (best).
    /// When the strength is unknown, value 0.5 is returned.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public float GetPrivateKeyPasswordStrength(string certificateSubId)
    {
        // The failure replaces any strength value, including the 0.5 described for an unknown
        // strength.
        Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        // Fail
        throw CreateException();
    }

    /// <summary>
    /// Imports an own certificate or a certificate pack from given file.
    /// </summary>
    /// <param name="importCertificateArguments">Arguments of the operation.</param>
    /// <remarks>
    /// The imported certificates are stored in the own application certificate store.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void ImportOwnCertificateOrCertificatePackFromFile(
        UAImportCertificateArguments importCertificateArguments)
    {
        // Nothing is stored in the own certificate store when this import fails.
        Always.RequiresNotNull(importCertificateArguments, nameof(importCertificateArguments));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        // Fail
        throw CreateException();
    }
    
    /// <summary>
    /// Lists certificate Sub IDs of own certificates or certificate packs.
    /// </summary>
    /// <param name="certificateSubIdPattern">Certificate subsidiary ID pattern. If not null or empty,
    /// the Certificate ID must match the given pattern.</param>
    /// <returns>Collection of certificate Sub IDs.</returns>
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public StringSet ListCertificateSubIds(string certificateSubIdPattern)
    {
        // An empty pattern passes this check; only a null pattern is rejected before the call
        // fails.
        Always.RequiresNotNull(certificateSubIdPattern, nameof(certificateSubIdPattern));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        // Fail
        throw CreateException();
    }

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UACertificateTypeElementCollection ListCertificateTypeElements(
        UAEndpointDescriptor gdsEndpointDescriptor, PkiApplicationStoreKind applicationStoreKind)
    {
        // Only the disposal state is checked before the failure is raised, so any endpoint
        // descriptor and store kind reach the thrown exception.
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        // Fail
        throw CreateException();
    }

    /// <summary>
    /// Protects or unprotects the private key of an own certificate or a certificate pack
    /// by changing the password.
    /// </summary>
    /// <param name="certificateSubId">Certificate Sub ID of the certificate set the private key
    /// password of which is to be changed.</param>
    /// <param name="certificateTypeId">Certificate Type ID of the certificate set  the private key
    /// password of which is to be changed. If a null reference is specified, all certificates matching the
    /// Sub ID will be subject to the change.</param>
    /// <param name="newPrivateKeyPassword">New private key password to set.</param>
    /// <returns>True if some certificates have been set at all.</returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public bool ProtectOrUnprotectOwnCertificateOrCertificatePack(
        string certificateSubId, UANodeId certificateTypeId,
        string newPrivateKeyPassword)
    {
        // The certificate type may be null here, meaning every certificate matching the Sub ID in
        // the described behavior; only the Sub ID and the new password are required.
        Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));
        // An empty password string passes this check; only null is rejected.
        Always.RequiresNotNull(newPrivateKeyPassword, nameof(newPrivateKeyPassword));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        // Fail
        throw CreateException();
    }

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UATrustListMasks RefreshTrustLists(
        UAEndpointDescriptor gdsEndpointDescriptor, bool updateGdsRegistration)
    {
        // The endpoint is required; the update flag is not examined before the failure.
        Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        // Fail
        throw CreateException();
    }
    
    /// <summary>
    /// Registers this client application to a certain GDS server.
    /// </summary>
    /// <param name="gdsEndpointDescriptor">GDS endpoint descriptor.</param>
    /// <returns>The application ID assigned by GDS.</returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UANodeId RegisterToGds(UAEndpointDescriptor gdsEndpointDescriptor)
    {
        // No application ID is assigned, so the ID dictionary stays empty.
        Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        // Fail
        throw CreateException();
    }

    /// <summary>
    /// Removes own certificates or a certificate packs from the certificate stores.
    /// </summary>
    /// <param name="certificateSubIdPattern">Certificate subsidiary ID pattern. Specifies Certificate Sub IDs of
    /// the certificates to be removed.</param>
    /// <param name="certificateTypeId">
    /// Certificate Type ID. Specifies Certificate Sub IDs of the certificates to be removed. If the
    /// value is <c>NodeId</c>, then all certificates matching <c>certificateIds</c> will be removed.
    /// </param>
    /// <param name="mustExist">Determines whether an exception will be thrown in case no certificates are removed.</param>
    /// <param name="updateTrustedPeerCertificates">
    /// Value indicating whether to update the certificates of any other own application as trusted peers in each store.</param>
    /// <returns>Number of certificates that were removed from the application certificate store.</returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public int RemoveOwnCertificatesOrCertificatePack(
        string certificateSubIdPattern, UANodeId certificateTypeId,
        bool mustExist, bool updateTrustedPeerCertificates)
    {
        // The type Id and the two flags are not checked; only a null pattern is rejected before
        // the failure.
        Always.RequiresNotNull(certificateSubIdPattern, nameof(certificateSubIdPattern));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        // Fail
        throw CreateException();
    }
    
    /// <summary>
    /// Removes the private key password for an own certificate or a certificate pack.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void RemovePrivateKeyPassword(string certificateSubId)
    {
        // A null Sub ID is rejected before the failure is raised.
        Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        // Fail
        throw CreateException();
    }
    
    /// <summary>
    /// Revokes the own certificates or certificate packs from the GDS server,
    /// then removes the certificates from the certificate stores.
    /// </summary>
    /// <param name="gdsEndpointDescriptor">GDS endpoint descriptor.</param>
    /// <param name="certificateSubIdPattern">Name ID pattern. Specifies the certificates to be removed.</param>
    /// <param name="certificateTypeId">
    /// Certificate TypeID. Specifies the type of the certificates to be revoked and removed. If the
    /// value is <c>NodeId</c>, then all certificate types will be used.
    /// </param>
    /// <returns>Number of certificates that were revoked and removed from the application certificate store.</returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public int RevokeOwnCertificatesOrCertificatePack(
        UAEndpointDescriptor gdsEndpointDescriptor, string certificateSubIdPattern,
        UANodeId certificateTypeId)
    {
        // Both the endpoint and the pattern are required, while the certificate type may be null,
        // matching the described meaning of selecting all types.
        Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
        Always.RequiresNotNull(certificateSubIdPattern, nameof(certificateSubIdPattern));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        // Fail
        throw CreateException();
    }
    
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void SetPrivateKeyPassword(
        string certificateSubId, string? privateKeyPassword)
    {
        // The Sub ID and the password are both checked for null before the disposal state, so the
        // order of reported errors matches the other members.
        Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));
        Always.RequiresNotNull(privateKeyPassword, nameof(privateKeyPassword));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        // Fail
        throw CreateException();
    }
    
    /// <summary>
    /// Unregisters this client application from a certain GDS server.
    /// </summary>
    /// <param name="gdsEndpointDescriptor">GDS endpoint descriptor.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void UnregisterFromGds(UAEndpointDescriptor gdsEndpointDescriptor)
    {
        // The endpoint is required before the failure is raised, as for registration.
        Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        // Fail
        throw CreateException();
    }

    /// <summary>
    /// Updates the registration of this client application at a certain GDS server.
    /// </summary>
    /// <param name="gdsEndpointDescriptor">GDS endpoint descriptor.</param>
    /// <returns>The application ID known to GDS.</returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UANodeId UpdateGdsRegistration(UAEndpointDescriptor gdsEndpointDescriptor)
    {
        // The endpoint is required before the failure is raised, and the ID dictionary is left
        // unchanged.
        Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        // Fail
        throw CreateException();
    }
    
    /// <summary>
    /// Validates an own certificate or a certificate pack based on set criteria.
    /// </summary>
    /// <param name="validateCertificateArguments">Set of certificate validation arguments.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void ValidateOwnCertificateOrCertificatePack(UAValidateCertificateArguments validateCertificateArguments)
    {
        // The argument set must be non-null; its contents are not examined before the failure.
        Always.RequiresNotNull(
            validateCertificateArguments, nameof(validateCertificateArguments));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        // Fail
        throw CreateException();
    }

    /// <summary>
    /// Raised when the application certificate environment has changed.
    /// </summary>
    [Description("Raised when the application certificate environment has changed.")]
    [DisplayName("Certificates Changed")]
    [field: NonSerialized]
    public event UACertificatesChangedEventHandler? CertificatesChanged;
    #endregion

    #region Overrides of DisposableObject

    /// <summary>
    /// Base cleanup runs first, then the store group is disposed; the cast is needed because the
    /// group is exposed only through its interface. The store group is created in the constructor
    /// and owned solely by this object, so nothing else disposes it.
    /// </summary>
    protected override void FreeManagedObjects()
    {
        base.FreeManagedObjects();
        ((IDisposable)ApplicationStoreGroup).Dispose();
    }
    #endregion

    #region CreateException

    [NotNull]
    private Exception CreateException(
        [CallerMemberName][NotNull] string memberName = "")
    {
        // CallerMemberName fills memberName with the name of the public method that called
        // CreateException, so the message identifies which operation was attempted on this
        // application; callers must not pass the argument explicitly, or the reported name would
        // be wrong.
        var message = $"Member '{memberName}' called in failing OPC UA application.";
        // Every failing operation reports through this one exception type and error identifier, so
        // callers can recognize the failure uniformly whatever member they invoked. The cause
        // supplied at construction is attached as the inner exception.
        return new UAException(message, CreateInnerException())
            .SetErrorId("BriviNex.{EAA4945C}");
    }

    [NotNull]
    private Exception CreateInnerException()
    {
        // The factory is invoked anew on every failure, so each thrown exception gets its own
        // inner exception instance rather than sharing one object across calls and threads.
        // Whatever the factory throws propagates in place of the intended exception.
        return _createInnerExceptionFunction();
    }
    #endregion

    /// <summary>
    /// The factory is hidden from the debugger view so inspecting the object does not show the
    /// delegate alongside the meaningful state.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Func<Exception> _createInnerExceptionFunction;

    /// <summary>
    /// Zero means unlocked; each LockEvents call adds one and each UnlockEvents call removes one.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _eventsLockCount;
}
