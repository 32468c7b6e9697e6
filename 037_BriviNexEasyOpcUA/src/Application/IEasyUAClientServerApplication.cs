using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Administration;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Gds;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Application
{
    /// <summary>
    /// Offers features of an OPC UA client-server application (combination of OPC UA client and OPC UA server).
    /// </summary>
    [ComVisible(false)]
    [ExceptionContractAnnotation(true)]
    public interface IEasyUAClientServerApplication : IServiceProvider, IEventLocking, IDisposable
    {
        #region Properties

        /// <summary>
        /// A dictionary containing the application ID for each GDS endpoint the application is registered with,
        /// as known to the application.
        /// </summary>
        [Description("A dictionary containing the application ID for each GDS endpoint the application is registered with, as known to the application.")]
        [DisplayName("Application ID Dictionary")]
        [ElementsNotNull]
        [NotNull]
        IReadOnlyDictionary<string, UANodeId> ApplicationIdDictionary { [Pure, ThrowsNothing] get; }

        /// <summary>
        /// The PKI store group used by the OPC UA application.
        /// </summary>
        /// <include file='PkiComment.xml' path='doc/member[@name="ComputerIndependencyCommentGroup"]/remarks/node()' />
        [Description("The PKI store group used by the OPC UA application.")]
        [DisplayName("Application Store Group")]
        [NotNull]
        IPkiApplicationStoreGroup ApplicationStoreGroup { [Pure, ThrowsNothing] get; }

        /// <summary>
        /// The certificate generation parameters used by the application if no other parameters are specified.
        /// </summary>
        [Description("The certificate generation parameters used by the application if no other parameters are specified.")]
        [DisplayName("Certificate Generation Parameters")]
        [NotNull]
        CertificateGenerationParameters CertificateGenerationParameters { [Pure, ThrowsNothing] get; }

        /// <summary>
        /// The certificate request parameters used by the application if no other parameters are specified.
        /// </summary>
        [Description("The certificate request parameters used by the application if no other parameters are specified.")]
        [DisplayName("Certificate Request Parameters")]
        [NotNull]
        UACertificateRequestParameters CertificateRequestParameters { [Pure, ThrowsNothing] get; }

        /// <summary>
        /// The certificate type Id of the default certificate type used by the application.
        /// </summary>
        [Description("The certificate type Id of the default certificate type used by the application.")]
        [DisplayName("Default Certificate Type Id")]
        [NotNull]
        UANodeId DefaultCertificateTypeId { [Pure, ThrowsNothing] get; }

        /// <summary>
        /// A collection of host names for the application instance.
        /// </summary>
        [Description("A collection of host names for the application instance.")]
        [DisplayName("Host Names")]
        [ItemNotNull]
        [NotNull]
        StringCollection HostNames { [Pure, ThrowsNothing] get; }

        /// <summary>
        /// The certificate type Ids of the certificates in the application certificate pack.
        /// </summary>
        [Description("The certificate type Ids of the certificates in the application certificate pack.")]
        [DisplayName("Pack Certificate Type Ids")]
        [ItemNotNull]
        [NotNull]
        UANodeIdCollection PackCertificateTypeIds { [Pure, ThrowsNothing] get; }

        /// <summary>
        /// Determines whether GDS and CM operations are supported.
        /// </summary>
        [Description("Determines whether GDS and CM operations are supported.")]
        [DisplayName("Supports GDS")]
        bool SupportsGds { [Pure, ThrowsNothing] get; }

        #endregion

        #region Methods

        /// <summary>
        /// Assures that the currently configured own certificate (or certificate pack) is in the
        /// TrustedPeer store for this application.
        /// </summary>
        /// <param name="certificateSubId">
        /// The subject Id of the own certificate to assure.
        /// </param>
        /// <param name="certificateTypeId">
        /// Type Id of the certificate within the certificate pack,
        /// or <c>null</c> if the current OPC UA application has a single-certificate configuration.
        /// This parameter is ignored for single-certificate OPC UA applications.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        void AssureOwnTrustedPeersCertificateOrCertificatePack([NotNull] string certificateSubId, [CanBeNull] UANodeId certificateTypeId);

        /// <summary>
        /// Begins an asynchronous operation that will obtain (create or update) own certificate or certificate pack.
        /// </summary>
        /// <param name="arguments">
        /// Arguments to the obtain-certificate operation.
        /// </param>
        /// <param name="state">
        /// A user-defined object that qualifies or contains information about an asynchronous operation.
        /// </param>
        /// <param name="asyncCallback">
        /// <para>
        /// An optional asynchronous callback, to be called when the operation is complete.
        /// </para>
        /// </param>
        /// <param name="progress">
        /// An optional object that reports progress of the operation.
        /// </param>
        /// <returns>
        /// An <see cref="System.IAsyncResult" /> that references the asynchronous operation.
        /// </returns>
        /// <remarks>
        /// When the asynchronous operation is complete, you need to call the
        /// <see cref="EndObtainNewCertificateOrCertificatePack" /> method with the <see cref="IAsyncResult" /> returned
        /// from this method.
        /// </remarks>
        /// <seealso cref="EndObtainNewCertificateOrCertificatePack" />
        /// <seealso cref="CancelObtainNewCertificateOrCertificatePack" />
        [MustUseReturnValue]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        IAsyncResult BeginObtainNewCertificateOrCertificatePack([NotNull] UAObtainCertificateArguments arguments,
            [CanBeNull] AsyncCallback asyncCallback, [CanBeNull] object state, [CanBeNull] IProgress<string[]> progress);

        /// <summary>
        /// Cancels an asynchronous operation that will obtain certificate or certificate pack.
        /// </summary>
        /// <param name="asyncResult">
        /// The <see cref="IAsyncResult" /> object which references the asynchronous operation to be cancelled,
        /// and which was returned by a call to <see cref="BeginObtainNewCertificateOrCertificatePack" />.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(ObjectDisposedException))]
        void CancelObtainNewCertificateOrCertificatePack([NotNull] IAsyncResult asyncResult);

        /// <summary>
        /// Creates the own certificate or certificate pack the application is currently configured to use.
        /// </summary>
        /// <param name="createCertificateArguments">
        /// Parameters of the create-certificate operation.
        /// </param>
        [Description("Creates the own certificate or certificate pack the application is currently configured to use.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        void CreateOwnCertificateOrCertificatePack([NotNull] UACreateCertificateArguments createCertificateArguments);

        /// <summary>
        /// Ends an asynchronous operation that will obtain (create or update) own certificate or certificate pack.
        /// </summary>
        /// <param name="asyncResult">
        /// The <see cref="IAsyncResult" /> object which references the asynchronous operation to be ended,
        /// and which was returned by a call to <see cref="BeginObtainNewCertificateOrCertificatePack" />.
        /// </param>
        /// <returns>
        /// Dictionary of OPC UA node IDs and the corresponding PKI certificates obtained.
        /// </returns>
        [ElementsCanBeNull]
        [MustUseReturnValue]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(OperationCanceledException))]
        [Throws(typeof(UAException))]
        UANodeIdPkiCertificateDictionary EndObtainNewCertificateOrCertificatePack([NotNull] IAsyncResult asyncResult);

        /// <summary>
        /// Exports the application configuration.
        /// </summary>
        /// <param name="stream">
        /// Stream to which the data will be exported.
        /// </param>
        /// <remarks>
        /// The exported data may contain secret information. Make sure that the stream (or file) is stored
        /// in a secure location and accessible only to the intended audience.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        void ExportApplicationConfiguration([NotNull] Stream stream);

        /// <summary>
        /// Exports the own certificate or certificate pack to a file.
        /// </summary>
        /// <param name="exportCertificateArguments">
        /// Parameters of the export-certificate operation.
        /// </param>
        /// <remarks>
        /// The exported data may contain secret information. Make sure that the stream (or file) is stored
        /// in a secure location and accessible only to the intended audience.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        void ExportOwnCertificateOrCertificatePackToFile([NotNull] UAExportCertificateArguments exportCertificateArguments);

        /// <summary>
        /// Exports the current status of the application registration in GDS servers to which the application
        /// is registered.
        /// </summary>
        /// <param name="stream">
        /// Stream to which the data will be exported.
        /// </param>
        /// <remarks>
        /// The exported data may contain secret information. Make sure that the stream (or file) is stored
        /// in a secure location and accessible only to the intended audience.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        void ExportRegisteredApplication([NotNull] Stream stream);

        /// <summary>
        /// Exports the current status of the application registration in GDS servers to which the application
        /// is registered, and the application configuration.
        /// </summary>
        /// <param name="stream">
        /// Stream to which the data will be exported.
        /// </param>
        /// <remarks>
        /// The exported data may contain secret information. Make sure that the stream (or file) is stored
        /// in a secure location and accessible only to the intended audience.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        void ExportSecuredApplication([NotNull] Stream stream);

        /// <summary>
        /// Finds all registrations for this application URI in the GDS.
        /// </summary>
        /// <param name="gdsEndpointDescriptor">
        /// Properties of the GDS endpoint.
        /// </param>
        /// <returns>
        /// Application element dictionary. The keys are full application IDs, and the values are the corresponding
        /// found application elements.
        /// </returns>
        [Description("Finds all registrations for this application URI in the GDS.")]
        [ElementsNotNull]
        [MustUseReturnValue]
        [NotNull]
        [Pure]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        IReadOnlyDictionary<UANodeId, UAApplicationElement> FindGdsRegistrations([NotNull] UAEndpointDescriptor gdsEndpointDescriptor);

        /// <summary>
        /// Finds the own certificate the application is currently configured to use.
        /// </summary>
        /// <param name="certificateSubId">
        /// The subject Id of the certificate to find.
        /// </param>
        /// <param name="certificateTypeId">
        /// Certificate type Id. Corresponds to the value of the <c>CertificateTypeId</c> parameter in the
        /// OPC UA <c>GetCertificates</c> method.
        /// </param>
        /// <returns>
        /// The certificate found, or <c>null</c> if no certificate was found.
        /// </returns>
        [Description("Finds the own certificate the application is currently configured to use.")]
        [MustUseReturnValue]
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        IPkiCertificate FindOwnCertificate([NotNull] string certificateSubId, [NotNull] UANodeId certificateTypeId);

        /// <summary>
        /// Gets the subject distinguished name the application is configured to use for its certificates.
        /// </summary>
        /// <returns>
        /// Subject distinguished name the application is configured to use for its certificates.
        /// </returns>
        [Description("Gets the subject distinguished name the application is configured to use for its certificates.")]
        [MustUseReturnValue]
        [NotNull]
        [Pure]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        string GetCertificateSubjectName([NotNull] string certificateSubId);

        /// <summary>
        /// Gets the effective OPC UA application manifest, i.e. the currently used application registration
        /// information together with data related to PKI administration, such as paths to the certificate stores
        /// used.
        /// </summary>
        /// <returns>
        /// OPC UA application manifest.
        /// </returns>
        [Description("Gets the effective OPC UA application manifest, i.e. the currently used application registration information together with data related to PKI administration, such as paths to the certificate stores used.")]
        [MustUseReturnValue]
        [NotNull]
        [Pure]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        IUAReadOnlyApplicationManifest GetEffectiveApplicationManifest();

        /// <summary>
        /// Gets the effective list of host names after filling in the host name automatically, if there is no host name
        /// configured by the user.
        /// </summary>
        /// <param name="hostNames">
        /// Host names to use. If this argument is null, the automatically determined host name will be returned as
        /// effective.
        /// </param>
        /// <returns>
        /// Effective collection of host names.
        /// </returns>
        [MustUseReturnValue]
        [ItemNotNull]
        [NotNull]
        [Pure]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        StringCollection GetEffectiveHostNames([CanBeNull, ItemNotNull] StringCollection hostNames);

        /// <summary>
        /// Determines strength of the password that is configured for use with the given certificate.
        /// </summary>
        /// <param name="certificateSubId">
        /// Distinguished name of the certificate whose private key password strength to measure.
        /// </param>
        /// <returns>
        /// Password strength value, or <c>NaN</c> if there is no password set.
        /// </returns>
        [Description("Determines strength of the password that is configured for use with the given certificate.")]
        [MustUseReturnValue]
        [Pure]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        float GetPrivateKeyPasswordStrength([NotNull] string certificateSubId);

        /// <summary>
        /// Imports the own certificate and its private key from a given file.
        /// </summary>
        /// <param name="importCertificateArguments">
        /// Parameters of the import-certificate operation.
        /// </param>
        [Description("Imports the own certificate and its private key from a given file.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        void ImportOwnCertificateOrCertificatePackFromFile([NotNull] UAImportCertificateArguments importCertificateArguments);

        /// <summary>
        /// Finds all application certificate sub-ids.
        /// </summary>
        /// <returns>
        /// String collection of application certificate sub-ids, or a empty string collection if there was none.
        /// </returns>
        [Description("Finds all application certificate sub-ids.")]
        [ItemNotNull]
        [MustUseReturnValue]
        [NotNull]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        StringSet ListCertificateSubIds();

        /// <summary>
        /// Retrieves certificate type elements for the certificate types available for a given application store kind.
        /// </summary>
        /// <param name="gdsEndpointDescriptor">
        /// <para>
        /// Properties of the GDS endpoint.
        /// </para>
        /// <para>
        /// A <c>null</c> value means that the application URI is also used as an endpoint URL. Therefore
        /// the application URI must be a valid endpoint URL in such case.
        /// </para>
        /// </param>
        /// <param name="applicationStoreKind">
        /// PKI application store kind to list.
        /// </param>
        /// <returns>
        /// Certificate type element collection.
        /// </returns>
        [Description("Retrieves certificate type elements for the certificate types available for a given application store kind.")]
        [ItemNotNull]
        [MustUseReturnValue]
        [NotNull]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        UACertificateTypeElementCollection ListCertificateTypeElements([CanBeNull] UAEndpointDescriptor gdsEndpointDescriptor, PkiApplicationStoreKind applicationStoreKind);

        /// <summary>
        /// Protects or unprotects the private key of the given certificate, or certificate pack.
        /// </summary>
        /// <param name="certificateSubId">
        /// Subject distinguished name of the certificate to protect or unprotect.
        /// </param>
        /// <param name="certificateTypeId">
        /// Type Id of the certificate within the certificate pack,
        /// or <c>null</c> if the current OPC UA application has a single-certificate configuration.
        /// This parameter is ignored for single-certificate OPC UA applications.
        /// </param>
        /// <param name="newPrivateKeyPassword">
        /// New private key password.
        /// </param>
        /// <returns>
        /// <c>True</c> if the certificate was found, or <c>false</c> if the certificate was not found.
        /// </returns>
        [Description("Protects or unprotects the private key of the given certificate, or certificate pack.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        bool ProtectOrUnprotectOwnCertificateOrCertificatePack([NotNull] string certificateSubId, [CanBeNull] UANodeId certificateTypeId,
            [NotNull] string newPrivateKeyPassword);

        /// <summary>
        /// Retrieves the current trust lists for the application from the certificate manager,
        /// and refreshes own certificate stores accordingly.
        /// </summary>
        /// <param name="gdsEndpointDescriptor">
        /// Properties of the GDS endpoint.
        /// </param>
        /// <param name="updateGdsRegistration">
        /// <c>True</c> to also re-create GDS registration for the application. This will result in update
        /// of certificates in the GDS database, as well as creation of new app id and removal of the old one.
        /// </param>
        /// <returns>
        /// Trust list masks, indicating which trust lists were actually refreshed.
        /// </returns>
        [Description("Retrieves the current trust lists for the application from the certificate manager, and refreshes own certificate stores accordingly.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        UATrustListMasks RefreshTrustLists([NotNull] UAEndpointDescriptor gdsEndpointDescriptor, bool updateGdsRegistration);

        /// <summary>
        /// Creates an application registration in the GDS, assigning it a new application ID.
        /// Existing registrations with the same application URI are removed first.
        /// </summary>
        /// <param name="gdsEndpointDescriptor">
        /// Properties of the GDS endpoint.
        /// </param>
        /// <returns>
        /// Application ID assigned.
        /// </returns>
        [Description("Creates an application registration in the GDS, assigning it a new application ID. Existing registrations with the same application URI are removed first.")]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        UANodeId RegisterToGds([NotNull] UAEndpointDescriptor gdsEndpointDescriptor);

        /// <summary>
        /// Removes the own certificates or certificate pack the application is currently configured to use.
        /// </summary>
        /// <param name="certificateSubIdPattern">
        /// Pattern for the subject distinguished name of the certificates to remove.
        /// </param>
        /// <param name="certificateTypeId">
        /// Type Id of the certificate within the certificate pack,
        /// or <c>null</c> if the current OPC UA application has a single-certificate configuration.
        /// This parameter is ignored for single-certificate OPC UA applications.
        /// </param>
        /// <param name="mustExist">
        /// <c>True</c> to require that the certificates removed must exist, and cause an exception if it does not.
        /// </param>
        /// <param name="updateTrustedPeerCertificates">
        /// <c>True</c> to also update trusted peer certificates.
        /// </param>
        /// <returns>
        /// Number of certificates removed.
        /// </returns>
        [Description("Removes the own certificates or certificate pack the application is currently configured to use.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        int RemoveOwnCertificatesOrCertificatePack([NotNull] string certificateSubIdPattern, [CanBeNull] UANodeId certificateTypeId, bool mustExist,
            bool updateTrustedPeerCertificates);

        /// <summary>
        /// Removes the password used to access the private key for given certificate.
        /// </summary>
        /// <param name="certificateSubId">
        /// Distinguished name of the certificate to remove the password for.
        /// </param>
        [Description("Removes the password used to access the private key for given certificate.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        void RemovePrivateKeyPassword([NotNull] string certificateSubId);

        /// <summary>
        /// Sets the password used to access the private key for given certificate.
        /// </summary>
        /// <param name="certificateSubId">
        /// Distinguished name of the certificate to set the private key password for.
        /// </param>
        /// <param name="privateKeyPassword">
        /// Private key password for the certificate.
        /// </param>
        [Description("Sets the password used to access the private key for given certificate.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        void SetPrivateKeyPassword([NotNull] string certificateSubId, [NotNull] string privateKeyPassword);

        /// <summary>
        /// Removes an application registration from the GDS, if it exists.
        /// All existing registrations for the application URI are removed.
        /// </summary>
        /// <param name="gdsEndpointDescriptor">
        /// Properties of the GDS endpoint.
        /// </param>
        [Description("Removes an application registration from the GDS, if it exists. All existing registrations for the application URI are removed.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        void UnregisterFromGds([NotNull] UAEndpointDescriptor gdsEndpointDescriptor);

        /// <summary>
        /// Updates an application registration in the GDS, keeping its application ID.
        /// A new registration is created if the application is not yet registered in the GDS.
        /// Preexisting registrations with the same application URI are removed.
        /// </summary>
        /// <param name="gdsEndpointDescriptor">
        /// Properties of the GDS endpoint.
        /// </param>
        /// <returns>
        /// Application ID assigned.
        /// </returns>
        [Description("Updates an application registration in the GDS, keeping its application ID. A new registration is created if the application is not yet registered in the GDS. Preexisting registrations with the same application URI are removed.")]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        UANodeId UpdateGdsRegistration([NotNull] UAEndpointDescriptor gdsEndpointDescriptor);

        /// <summary>
        /// Validates the own certificate or certificate pack the application is currently configured to use.
        /// </summary>
        /// <param name="validateCertificateArguments">
        /// Parameters of the validate-certificate operation.
        /// </param>
        [Description("Validates the own certificate or certificate pack the application is currently configured to use.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        void ValidateOwnCertificateOrCertificatePack([NotNull] UAValidateCertificateArguments validateCertificateArguments);

        #endregion

        #region Events

        /// <summary>
        /// Raised when the application certificate environment has changed.
        /// </summary>
        [Description("Raised when the application certificate environment has changed.")]
        [DisplayName("Certificates Changed")]
        event UACertificatesChangedEventHandler CertificatesChanged;

        #endregion
    }
}
