using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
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
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;

namespace BriviNex.EasyOpc.UA.Application;

/// <summary>
/// Provides basic functionality of an OPC UA application that acts as a client as well as a server.
/// </summary>
/// <remarks>
/// <para>
/// Various members of this interface might throw exception of type <see cref="UAException"/>. This type stands for
/// any error reported by the OPC UA stack or EasyOPC UA.
/// </para>
/// <para>
/// Unless implementations of this interface explicitly specify otherwise, all its members throw an exception of type
/// <see cref="ObjectDisposedException"/> when they are called on a disposed object.
/// </para>
/// </remarks>
[ComVisible(false)]
[ExceptionContractAnnotation(concrete: true)]
public interface IEasyUAClientServerApplication : IDisposable, IEventLocking, IServiceProvider
{
    /// <summary>
    /// Creates the own certificate or certificate pack the application is currently configured to use.
    /// </summary>
    /// <param name="createCertificateArguments">
    /// Parameters regulating the complete process of the creation.
    /// </param>
    /// <seealso cref="EGenerateCertificate"/>
    /// <seealso cref="InputGenerateCertificateParameters"/>
    [Description("Creates the own certificate or certificate pack the application is currently configured to use.")]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    void CreateOwnCertificateOrCertificatePack([NotNull] UACreateCertificateArguments createCertificateArguments);

    /// <summary>
    /// Makes sure that the own certificate or certificate pack is present among the trusted peers of the application.
    /// </summary>
    /// <param name="certificateSubId">
    /// Certificate sub-id.
    /// </param>
    /// <param name="certificateTypeId">
    /// Type of the certificate to use, or <b>null</b>.
    /// </param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    void AssureOwnTrustedPeersCertificateOrCertificatePack([NotNull] string certificateSubId,
        [CanBeNull] UANodeId? certificateTypeId);

    /// <summary>
    /// Begins an asynchronous operation to obtain a new certificate (or a certificate pack, if configured for and
    /// supported by the PKI environment).
    /// </summary>
    /// <param name="arguments">
    /// Arguments.
    /// </param>
    /// <param name="asyncCallback">
    /// An optional reference to a method to be called when the operation is completed.
    /// </param>
    /// <param name="state">
    /// A user-defined object that contains information about the operation.
    /// </param>
    /// <param name="progress">
    /// Provides notifications about the progress about the operation, specifically, reports about the current phase.
    /// This value can be used in the UI to present the user with the information about the current phase of the
    /// operation.
    /// </param>
    /// <returns>
    /// Async result that can be passed to <see cref="EndObtainNewCertificateOrCertificatePack"/> to retrieve the
    /// results.
    /// </returns>
    /// <seealso cref="EBeginObtainNewCertificateOrCertificatePack"/>
    /// <seealso cref="InputObtainNewCertificateOrCertificatePackParameters"/>
    /// <seealso cref="EndObtainNewCertificateOrCertificatePack"/>
    /// <seealso cref="CancelObtainNewCertificateOrCertificatePack"/>
    [MustUseReturnValue]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [SuppressMessage("ReSharper", "UnusedParameter.Global", Justification = "This might be used in the future")]
    IAsyncResult BeginObtainNewCertificateOrCertificatePack([NotNull] UAObtainCertificateArguments arguments,
        [CanBeNull] AsyncCallback? asyncCallback, [CanBeNull] object? state, [CanBeNull] IProgress<string[]?>? progress);

    /// <summary>
    /// Completes an asynchronous operation to obtain a certificate or a certificate pack started by
    /// <see cref="BeginObtainNewCertificateOrCertificatePack"/>.
    /// </summary>
    /// <param name="asyncResult">
    /// An async result returned by <see cref="BeginObtainNewCertificateOrCertificatePack"/>.
    /// </param>
    /// <returns>
    /// Dictionary of per-certificate type results for the certificate types that were to be processed. Each element is
    /// either <b>null</b> if no new certificate was obtained, or a certificate result object is the result is present.
    /// </returns>
    /// <seealso cref="EEndObtainNewCertificateOrCertificatePack"/>
    /// <seealso cref="OutputObtainedCertificateOrCertificatePackResults"/>
    /// <seealso cref="BeginObtainNewCertificateOrCertificatePack"/>
    /// <seealso cref="CancelObtainNewCertificateOrCertificatePack"/>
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
    /// Cancels an asynchronous operation to obtain a certificate or a certificate pack started by
    /// <see cref="BeginObtainNewCertificateOrCertificatePack"/>.
    /// </summary>
    /// <param name="asyncResult">
    /// An async result returned by <see cref="BeginObtainNewCertificateOrCertificatePack"/>.
    /// </param>
    /// <seealso cref="ECancelObtainNewCertificateOrCertificatePack"/>
    /// <seealso cref="InputCancelObtainNewCertificateOrCertificatePackParameters"/>
    /// <seealso cref="BeginObtainNewCertificateOrCertificatePack"/>
    /// <seealso cref="EndObtainNewCertificateOrCertificatePack"/>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(ObjectDisposedException))]
    void CancelObtainNewCertificateOrCertificatePack([NotNull] IAsyncResult asyncResult);

    /// <summary>
    /// Raised when the application certificate environment has changed.
    /// </summary>
    /// <seealso cref="EUACertificatesChanged"/>
    [Description("Raised when the application certificate environment has changed.")]
    [DisplayName("Certificates Changed")]
    // ReSharper disable once EventNeverSubscribedTo.Global
    event UACertificatesChangedEventHandler CertificatesChanged;

    /// <summary>
    /// Exports the current own certificate and its private key to a given file.
    /// </summary>
    /// <param name="exportCertificateArguments">
    /// Arguments.
    /// </param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    void ExportOwnCertificateOrCertificatePackToFile([NotNull] UAExportCertificateArguments exportCertificateArguments);

    /// <summary>
    /// Imports the own certificate and its private key from a given file.
    /// </summary>
    /// <param name="importCertificateArguments">
    /// Arguments.
    /// </param>
    /// <remarks>
    /// If the certificate subject name after import does not match the subject name that the application expects,
    /// it will be possible to use that certificate only after
    /// <see cref="IEasyUAClientServerApplicationConfiguration.OwnCertificateValidatorOptions"/> are modified to allow
    /// mismatched application URI.
    /// </remarks>
    [Description("Imports the own certificate and its private key from a given file.")]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    // ReSharper disable once UnusedMember.Global
    void ImportOwnCertificateOrCertificatePackFromFile([NotNull] UAImportCertificateArguments importCertificateArguments);

    /// <summary>
    /// Finds the own certificate the application is currently configured to use.
    /// </summary>
    /// <param name="certificateSubId">
    /// Certificate sub-Id.
    /// </param>
    /// <param name="certificateTypeId">
    /// Type of the certificate to find.
    /// </param>
    /// <returns>
    /// Certificate if found, <b>null</b> otherwise.
    /// </returns>
    /// <seealso cref="FOwnCertificate"/>
    /// <seealso cref="InputFindOwnCertificateParameters"/>
    /// <seealso cref="FindOwnCertificate"/>
    [Description("Finds the own certificate the application is currently configured to use.")]
    [MustUseReturnValue]
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    // ReSharper disable once UnusedMember.Global
    IPkiCertificate? FindOwnCertificate([NotNull] string certificateSubId, [NotNull] UANodeId certificateTypeId);

    /// <summary>
    /// Removes the own certificates or certificate pack the application is currently configured to use.
    /// </summary>
    /// <param name="certificateSubIdPattern">
    /// Pattern of the certificate sub-ids or certificate pack sub-id to remove.
    /// </param>
    /// <param name="certificateTypeId">
    /// Type of the certificates to remove.
    /// </param>
    /// <param name="mustExist">
    /// If <b>true</b>, the operation must succeed (an exception is thrown if no matching certificates are found).
    /// </param>
    /// <param name="updateTrustedPeerCertificates">
    /// If <b>true</b>, this method will also remove certificates with the same certificate Id from the certificate
    /// lists of trusted peers (and from the trusted certificate store, if used).
    /// </param>
    /// <returns>
    /// Number of certificates or certificate packs found and removed.
    /// </returns>
    /// <seealso cref="ERemoveOwnCertificates"/>
    /// <seealso cref="InputRemoveOwnCertificatesParameters"/>
    [Description("Removes the own certificates or certificate pack the application is currently configured to use.")]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    int RemoveOwnCertificatesOrCertificatePack([NotNull] string certificateSubIdPattern,
        [CanBeNull] UANodeId? certificateTypeId, bool mustExist, bool updateTrustedPeerCertificates);

    /// <summary>
    /// Validates the own certificate or certificate pack the application is currently configured to use.
    /// </summary>
    /// <param name="validateCertificateArguments">
    /// Parameters regulating the complete process of the validation.
    /// </param>
    [Description("Validates the own certificate or certificate pack the application is currently configured to use.")]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    void ValidateOwnCertificateOrCertificatePack([NotNull] UAValidateCertificateArguments validateCertificateArguments);

    /// <summary>
    /// Protects or unprotects the private key of the given certificate, or certificate pack.
    /// </summary>
    /// <param name="certificateSubId">
    /// Certificate sub-id.
    /// </param>
    /// <param name="certificateTypeId">
    /// Type of the certificate to use.
    /// </param>
    /// <param name="newPrivateKeyPassword">
    /// Password used for protection. If blank, the private key is unprotected.
    /// </param>
    /// <returns>
    /// <b>true</b> if password has been changed and requires that the underlying PKI store be updated,
    /// <b>false</b> if nothing changed internally and the underlying PKI store update should not be performed.
    /// </returns>
    /// <seealso cref="EProtectOwnCertificate"/>
    /// <seealso cref="InputProtectOwnCertificateParameters"/>
    [Description("Protects or unprotects the private key of the given certificate, or certificate pack.")]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    bool ProtectOrUnprotectOwnCertificateOrCertificatePack([NotNull] string certificateSubId,
        [CanBeNull] UANodeId? certificateTypeId, [NotNull] string newPrivateKeyPassword);

    /// <summary>
    /// Sets the password used to access the private key for given certificate.
    /// </summary>
    /// <param name="certificateSubId">
    /// Certificate sub-Id.
    /// </param>
    /// <param name="privateKeyPassword">
    /// Password.
    /// </param>
    [Description("Sets the password used to access the private key for given certificate.")]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    void SetPrivateKeyPassword([NotNull] string certificateSubId, [NotNull] string privateKeyPassword);

    /// <summary>
    /// Removes the password used to access the private key for given certificate.
    /// </summary>
    /// <param name="certificateSubId">
    /// Certificate sub-Id.
    /// </param>
    [Description("Removes the password used to access the private key for given certificate.")]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    void RemovePrivateKeyPassword([NotNull] string certificateSubId);

    /// <summary>
    /// Lists certificate type elements for the certificate types available from a given GDS for a given store.
    /// </summary>
    /// <param name="gdsEndpointDescriptor">
    /// Descriptor of the GDS endpoint, or <b>null</b> if the local registry is to be used.
    /// </param>
    /// <param name="applicationStoreKind">
    /// Kind of the application certificate store.
    /// </param>
    /// <returns>
    /// Array of certificate type elements representing the available certificate types.
    /// </returns>
    /// <seealso cref="FCertificateTypeElements"/>
    /// <seealso cref="InputListCertificateTypeElementsParameters"/>
    [Description("Retrieves certificate type elements for the certificate types available for a given application store kind.")]
    [ItemNotNull]
    [MustUseReturnValue]
    [NotNull]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    UACertificateTypeElementCollection ListCertificateTypeElements(
        [CanBeNull] UAEndpointDescriptor? gdsEndpointDescriptor,
        PkiApplicationStoreKind applicationStoreKind);

    /// <summary>
    /// Retrieves the current trust lists for the application from the certificate manager, and refreshes own
    /// certificate stores accordingly.
    /// </summary>
    /// <param name="gdsEndpointDescriptor">
    /// Descriptor of the GDS endpoint, or <b>null</b> if the local registry is to be used.
    /// </param>
    /// <param name="updateGdsRegistration">
    /// Determines whether GDS registration uses the updated certificate.
    /// </param>
    /// <remarks>
    /// <para>
    /// Note that the own certificates in the trusted peer store and issuer store (which must allow certificate
    /// deletion) are removed if they do not correspond to the own certificate (as identified through application URI)
    /// passed from the CM to this method through trust lists. In other words, the certificates that the application
    /// considers "own" are left alone, and all remaining own certificates in those stores are removed.
    /// </para>
    /// <para>
    /// The application's own certificate or certificate pack are also updated to match the retrieved trust lists: The
    /// algorithm of certificate selection undergoes through the following steps:
    /// </para>
    /// <list type="bullet">
    /// <item><description>
    /// If there are no own certificates or certificate packs in the currently configured application directory (with
    /// matching certificate type) , a new certificate or certificate pack is imported from any provided certificates.
    /// </description></item>
    /// <item><description>
    /// If there is no certificate or certificate pack present in the application directory yet, one is found inside
    /// the application's issuer store.
    /// </description></item>
    /// <item><description>
    /// If there is no certificate or certificate pack present in the application directory yet, one is found inside
    /// the application's own certificate bundle.
    /// </description></item>
    /// <item><description>
    /// If there is no certificate or certificate pack present in the application directory yet, one is found inside
    /// the application's own certificate collection.
    /// </description></item>
    /// <item><description>
    /// If there still is no certificate or certificate pack present in the application directory yet, one is found
    /// inside the application's trusted peer store.
    /// </description></item>
    /// </list>
    /// </remarks>
    /// <seealso cref="OutputRefreshTrustListsTrustLists"/>
    /// <seealso cref="OutputRefreshTrustListsImportedCertificateTypeIds"/>
    [Description("Retrieves the current trust lists for the application from the certificate manager, and refreshes " +
                 "own certificate stores accordingly.")]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    [SuppressMessage("ReSharper", "UnusedParameter.Global", Justification = "This might be used in the future")]
    UATrustListMasks RefreshTrustLists([NotNull] UAEndpointDescriptor gdsEndpointDescriptor, bool updateGdsRegistration);

    /// <summary>
    /// Finds all application certificate sub-ids.
    /// </summary>
    /// <param name="certificateSubIdPattern">
    /// Pattern of the certificate sub-ids.
    /// </param>
    /// <returns>
    /// Application certificate sub-ids as a set of strings.
    /// </returns>
    /// <seealso cref="FCertificateSubIds"/>
    /// <seealso cref="InputListCertificateSubIdsParameters"/>
    [Description("Finds all application certificate sub-ids.")]
    [ItemNotNull]
    [MustUseReturnValue]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    // ReSharper disable once UnusedMember.Global
    StringSet ListCertificateSubIds([NotNull] string certificateSubIdPattern);

    /// <summary>
    /// Gets the subject distinguished name the application is configured to use for its certificates.
    /// </summary>
    /// <param name="certificateSubId">
    /// Certificate sub-id.
    /// </param>
    /// <returns>
    /// Certificate subject name.
    /// </returns>
    /// <seealso cref="FCertificateSubjectName"/>
    /// <seealso cref="InputGetCertificateSubjectNameParameters"/>
    [Description("Gets the subject distinguished name the application is configured to use for its certificates.")]
    [MustUseReturnValue]
    [NotNull]
    [Pure]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    // ReSharper disable once UnusedMember.Global
    string GetCertificateSubjectName([NotNull] string certificateSubId);

    /// <summary>
    /// Determines strength of the password that is configured for use with the given certificate.
    /// </summary>
    /// <param name="certificateSubId">
    /// Certificate sub-Id.
    /// </param>
    /// <returns>
    /// Password strength. Positive values up to and including <b>+1.0</b> indicate strengths that are at least as
    /// good as the required password strength ("good"), higher values being better, negative values down to and
    /// including <b>-1.0</b> indicate strengths that are weaker than the minimum required password strength ("bad"),
    /// lower values being worse, and <b>0.0</b> a password that just meets the required password strength.
    /// </returns>
    /// <seealso cref="FPrivateKeyPasswordStrength"/>
    /// <seealso cref="InputGetPrivateKeyPasswordStrengthParameters"/>
    [Description("Determines strength of the password that is configured for use with the given certificate.")]
    [MustUseReturnValue]
    [Pure]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    // ReSharper disable once UnusedMember.Global
    float GetPrivateKeyPasswordStrength([NotNull] string certificateSubId);

    /// <summary>
    /// Gets the effective OPC UA application manifest, i.e. the currently used application registration information
    /// together with data related to PKI administration, such as paths to the certificate stores used.
    /// </summary>
    [Description("Gets the effective OPC UA application manifest, i.e. the currently used application registration " +
                 "information together with data related to PKI administration, such as paths to the certificate " +
                 "stores used.")]
    [MustUseReturnValue]
    [NotNull]
    [Pure]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    IUAReadOnlyApplicationManifest GetEffectiveApplicationManifest();

    /// <summary>
    /// Gets host names for the instance, in effect, based on instance configuration possibly overridden by the
    /// provided host names.
    /// </summary>
    /// <param name="hostNames">
    /// Any host names that should override the instance configuration. <b>null</b> or zero-element collection
    /// indicates no host name overriding.
    /// </param>
    /// <returns>
    /// Effective host names.
    /// </returns>
    /// <seealso cref="FEffectiveHostNames"/>
    /// <seealso cref="InputGetEffectiveHostNamesParameters"/>
    [ItemNotNull]
    [MustUseReturnValue]
    [NotNull]
    [Pure]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    StringCollection GetEffectiveHostNames([CanBeNull] [ItemNotNull] StringCollection? hostNames);

    /// <summary>
    /// Exports the registered application (the application registration information) to a given file.
    /// </summary>
    /// <param name="stream">
    /// Stream to export to.
    /// </param>
    /// <seealso cref="EExportRegisteredApplication"/>
    /// <seealso cref="InputExportRegisteredApplicationParameters"/>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    void ExportRegisteredApplication([NotNull] Stream stream);

    /// <summary>
    /// Exports the secured application (a zip archive containing the application registration, plus the configuration
    /// as well as public own certificate) to a given file.
    /// </summary>
    /// <param name="stream">
    /// Stream to export to.
    /// </param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    void ExportSecuredApplication([NotNull] Stream stream);

    /// <summary>
    /// Exports application configuration (as XML) to given file.
    /// </summary>
    /// <param name="stream">
    /// Stream to export to.
    /// </param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    void ExportApplicationConfiguration([NotNull] Stream stream);

    /// <summary>
    /// Dictionary of application Id's for GDS endpoints the application is registered with, as known to the application.
    /// </summary>
    /// <seealso cref="FApplicationIdDictionary"/>
    [ElementsNotNull]
    [NotNull]
    [Description("A dictionary containing the application ID for each GDS endpoint the application is registered with, " +
                 "as known to the application.")]
    [DisplayName("Application ID Dictionary")]
    IReadOnlyDictionary<string, UANodeId> ApplicationIdDictionary { [Pure] [ThrowsNothing] get; }

    /// <summary>
    /// The PKI store group used by the OPC UA application.
    /// </summary>
    [NotNull]
    [Description("The PKI store group used by the OPC UA application.")]
    [DisplayName("Application Store Group")]
    IPkiApplicationStoreGroup ApplicationStoreGroup { [Pure] [ThrowsNothing] get; }

    /// <summary>
    /// The certificate generation parameters used by the application if no other parameters are specified.
    /// </summary>
    [NotNull]
    [Description("The certificate generation parameters used by the application if no other parameters are specified.")]
    [DisplayName("Certificate Generation Parameters")]
    CertificateGenerationParameters CertificateGenerationParameters { [Pure] [ThrowsNothing] get; }

    /// <summary>
    /// The certificate request parameters used by the application if no other parameters are specified.
    /// </summary>
    [NotNull]
    [Description("The certificate request parameters used by the application if no other parameters are specified.")]
    [DisplayName("Certificate Request Parameters")]
    UACertificateRequestParameters CertificateRequestParameters { [Pure] [ThrowsNothing] get; }

    /// <summary>
    /// The certificate type Id of the default certificate type used by the application.
    /// </summary>
    [NotNull]
    [Description("The certificate type Id of the default certificate type used by the application.")]
    [DisplayName("Default Certificate Type Id")]
    UANodeId DefaultCertificateTypeId { [Pure] [ThrowsNothing] get; }

    /// <summary>
    /// A collection of host names for the application instance.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    [Description("A collection of host names for the application instance.")]
    [DisplayName("Host Names")]
    StringCollection HostNames { [Pure] [ThrowsNothing] get; }

    /// <summary>
    /// The certificate type Ids of the certificates in the application certificate pack.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    [Description("The certificate type Ids of the certificates in the application certificate pack.")]
    [DisplayName("Pack Certificate Type Ids")]
    UANodeIdCollection PackCertificateTypeIds { [Pure] [ThrowsNothing] get; }

    /// <summary>
    /// Determines whether GDS and CM operations are supported.
    /// </summary>
    /// <seealso cref="FSupportsGds"/>
    [Description("Determines whether GDS and CM operations are supported.")]
    [DisplayName("Supports GDS")]
    bool SupportsGds { [Pure] [ThrowsNothing] get; }

    /// <summary>
    /// Registers application with GDS, assigning it a new (or initially generated) application Id.
    /// Previously existing entry or entries, if any, are stripped.
    /// </summary>
    /// <param name="gdsEndpointDescriptor">
    /// Descriptor of the GDS endpoint to use.
    /// </param>
    /// <returns>
    /// Generated application Id.
    /// </returns>
    /// <seealso cref="FRegisterToGds"/>
    /// <seealso cref="InputRegisterToGdsParameters"/>
    /// <seealso cref="RegisterToGds"/>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    [Description("Creates an application registration in the GDS, assigning it a new application ID. Existing " +
                 "registrations with the same application URI are removed first.")]
    UANodeId RegisterToGds([NotNull] UAEndpointDescriptor gdsEndpointDescriptor);

    /// <summary>
    /// Finds all registrations for this application URI in the GDS.
    /// </summary>
    /// <param name="gdsEndpointDescriptor">
    /// Descriptor of the GDS endpoint to use.
    /// </param>
    /// <returns>
    /// A dictionary where the key is the GDS record Id and the value is an application element with the details about
    /// this registration as returned by the GDS. Empty dictionary if no registrations for this application URI are
    /// found in the GDS.
    /// </returns>
    /// <remarks>
    /// This method does not throw an exception if the application is not registered.
    /// </remarks>
    /// <seealso cref="FFindGdsRegistrations"/>
    /// <seealso cref="InputFindGdsRegistrationsParameters"/>
    /// <seealso cref="FindGdsRegistrations"/>
    [ElementsNotNull]
    [MustUseReturnValue]
    [NotNull]
    [Pure]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    [Description("Finds all registrations for this application URI in the GDS.")]
    IReadOnlyDictionary<UANodeId, UAApplicationElement> FindGdsRegistrations([NotNull] UAEndpointDescriptor gdsEndpointDescriptor);

    /// <summary>
    /// Updates an application registration in the GDS, keeping its application Id.
    /// A new registration is created if the application is not yet registered in the GDS.
    /// Preexisting registrations with the same application URI are removed.
    /// </summary>
    /// <param name="gdsEndpointDescriptor">
    /// Descriptor of the GDS endpoint to use.
    /// </param>
    /// <returns>
    /// Generated application Id.
    /// </returns>
    /// <seealso cref="FUpdateGdsRegistration"/>
    /// <seealso cref="InputUpdateGdsRegistrationParameters"/>
    /// <seealso cref="UpdateGdsRegistration"/>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    [Description("Updates an application registration in the GDS, keeping its application ID. A new registration is " +
                 "created if the application is not yet registered in the GDS. Preexisting registrations with the " +
                 "same application URI are removed.")]
    UANodeId UpdateGdsRegistration([NotNull] UAEndpointDescriptor gdsEndpointDescriptor);

    /// <summary>
    /// Removes an application registration from the GDS, if it exists.
    /// All existing registrations for the application URI are removed.
    /// </summary>
    /// <param name="gdsEndpointDescriptor">
    /// Descriptor of the GDS endpoint to use.
    /// </param>
    /// <seealso cref="EUnregisterFromGds"/>
    /// <seealso cref="InputUnregisterFromGdsParameters"/>
    /// <seealso cref="UnregisterFromGds"/>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    [Description("Removes an application registration from the GDS, if it exists. All existing registrations " +
                 "for the application URI are removed.")]
    void UnregisterFromGds([NotNull] UAEndpointDescriptor gdsEndpointDescriptor);

    /// <summary>
    /// Revokes the own certificates or certificate pack issued by the Certificate Manager (CM).
    /// </summary>
    /// <param name="gdsEndpointDescriptor">
    /// Descriptor of the GDS endpoint to use.
    /// </param>
    /// <param name="certificateSubIdPattern">
    /// Pattern of the certificate sub-ids to revoke.
    /// </param>
    /// <param name="certificateTypeId">
    /// Type of the certificates to revoke.
    /// </param>
    /// <returns>
    /// Number of certificates or certificate packs revoked.
    /// </returns>
    /// <seealso cref="ERevokeCertificates"/>
    /// <seealso cref="InputRevokeCertificatesParameters"/>
    [Description("Revokes the own certificates or certificate pack issued by the Certificate Manager (CM).")]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    int RevokeOwnCertificatesOrCertificatePack([NotNull] UAEndpointDescriptor gdsEndpointDescriptor,
        [NotNull] string certificateSubIdPattern, [CanBeNull] UANodeId? certificateTypeId);
}
