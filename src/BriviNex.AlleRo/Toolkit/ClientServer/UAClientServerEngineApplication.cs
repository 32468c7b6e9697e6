using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Persistence.Stores;
using BriviNex.BaseLib.Reflection.Utilities;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.Administration;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Application;
using BriviNex.EasyOpc.UA.Gds.Internal;
using Opc.Ua;
using System.IO;
using StringCollection = BriviNex.BaseLib.Collections.Specialized.StringCollection;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer;

#region Class UAClientServerEngineApplication

/// <summary>
/// The <see cref="ISdkClientServerApplication"/> used by <see cref="UAClientServerEngineBase"/>.
/// </summary>
internal class UAClientServerEngineApplication : SdkClientServerApplicationBase, ISdkClientServerApplication
{
    #region Private Fields

    /// <summary>
    /// Owner of the stack configuration, telemetry, parameters and actions that every inner
    /// application is built from; set once in the constructor.
    /// </summary>
    [NotNull]
    private readonly UAClientServerEngineBase _clientServerEngine;

    /// <summary>
    /// Configuration the current inner application was built from. Compared by reference, not by
    /// content, to decide whether a rebuild is needed.
    /// </summary>
    [CanBeNull]
    private Opc.Ua.ApplicationConfiguration _lastSdkApplicationConfiguration;

    /// <summary>
    /// Backing field for LastSdkClientServerApplication. Assign through the property so that event
    /// subscriptions and event locks move with it.
    /// </summary>
    [CanBeNull]
    private ISdkClientServerApplication _lastSdkClientServerApplication;

    /// <summary>
    /// Built on first use only, so callers that never hit a configuration error never allocate it.
    /// The same instance is returned on every later failure.
    /// </summary>
    [NotNull]
    private readonly Lazy<UAApplicationState> _lazyDummyApplicationState = new(() => new UAApplicationState(null, null, null));

    #endregion

    #region Constructors

    /// <summary>
    /// Constructor.
    /// </summary>
    public UAClientServerEngineApplication([NotNull] UAClientServerEngineBase clientServerEngine)
    {
        _clientServerEngine = clientServerEngine;
    }

    #endregion

    #region Overrides of SdkClientServerApplicationBase

    /// <summary>
    /// Locks events against occurrences.
    /// </summary>
    /// <remarks>
    /// This is a reentrant method.
    /// </remarks>
    public override void LockEvents()
    {
        // Lock this wrapper first and the inner application second; UnlockEvents releases them in
        // reverse order so the two lock levels stay nested. The inner application may be null
        // before the first successful lookup; the property setter then applies the outstanding
        // lock count when one is attached.
        base.LockEvents();
        LastSdkClientServerApplication?.LockEvents();
    }

    /// <summary>
    /// Unlocks events against occurrences.
    /// </summary>
    /// <remarks>
    /// This is a reentrant method.
    /// </remarks>
    public override void UnlockEvents()
    {
        // Reverse of LockEvents: the inner application is released before this wrapper.
        LastSdkClientServerApplication?.UnlockEvents();
        base.UnlockEvents();
    }

    #endregion

    #region Implementation of ISdkClientServerApplication

    /// <summary>
    /// Returns additional modifiable application state.
    /// </summary>
    public UAApplicationState ApplicationState
    {
        get
        {
            // The property getters cannot return an error. On a configuration failure they fall
            // back to a neutral value (here the shared dummy state) and the error is dropped. Only
            // a null error guarantees a non-null inner application below.
            if (GetInnerSdkClientServerApplication(out var sdkClientServerApplication) is not null)
            {
                return DummyApplicationState;
            }

            return sdkClientServerApplication.ApplicationState;
        }
    }

    /// <summary>
    /// Gets parameters for generation of certificates and certificate key pairs.
    /// </summary>
    public CertificateGenerationParameters CertificateGenerationParameters
    {
        get
        {
            // On failure the library default parameters are returned and the error is dropped.
            if (GetInnerSdkClientServerApplication(out var sdkClientServerApplication) is not null)
            {
                return CertificateGenerationParameters.Default;
            }

            return sdkClientServerApplication.CertificateGenerationParameters;
        }
    }

    /// <summary>
    /// Gets the certificate request parameters.
    /// </summary>
    /// <remarks>
    /// The member is inherently domain specific because it applies to certificate authority GDS (Global Discovery Server).
    /// </remarks>
    public UACertificateRequestParameters CertificateRequestParameters
    {
        get
        {
            // On failure the default request parameters are returned; the error is not reported.
            if (GetInnerSdkClientServerApplication(out var sdkClientServerApplication) is not null)
            {
                return UACertificateRequestParameters.Default;
            }

            return sdkClientServerApplication.CertificateRequestParameters;
        }
    }

    /// <summary>
    /// Gets the default certificate type identifier for this client or server.
    /// </summary>
    public UANodeId DefaultCertificateTypeId
    {
        get
        {
            // On failure the null node ID is returned, so callers cannot tell a lookup failure
            // from an unset certificate type.
            if (GetInnerSdkClientServerApplication(out var sdkClientServerApplication) is not null)
            {
                return UANodeId.Null;
            }

            return sdkClientServerApplication.DefaultCertificateTypeId;
        }
    }

    /// <summary>
    /// Gets a collection of host names that the application should be serving.
    /// </summary>
    /// <remarks>
    /// The collection is inherently domain specific.
    /// On a server, or rather, a communication resource, endpoints are "hosted" under these host names.
    /// This affects network name resolution as well as certificate validation in the server.
    /// </remarks>
    public StringCollection HostNames
    {
        get
        {
            // A fresh empty collection on each failure, so a caller that changes it affects
            // nothing shared.
            if (GetInnerSdkClientServerApplication(out var sdkClientServerApplication) is not null)
            {
                return new StringCollection();
            }

            return sdkClientServerApplication.HostNames;
        }
    }

    /// <summary>
    /// Gets the set of certificate type identifiers that make up a certificate pack that is used for secure server activities.
    /// </summary>
    public UANodeIdCollection PackCertificateTypeIds
    {
        get
        {
            // A fresh empty collection on failure, as for HostNames.
            if (GetInnerSdkClientServerApplication(out var sdkClientServerApplication) is not null)
            {
                return new UANodeIdCollection();
            }

            return sdkClientServerApplication.PackCertificateTypeIds;
        }
    }

    /// <summary>
    /// Gets a value indicating whether the SDK code should employ a relaxed search of an own certificate.
    /// </summary>
    /// <remarks>
    /// If true, and an exact match on certificate sub-ID is not found, the SDK code may repeat the search with relaxed criteria,
    /// such as simple subject's name only.
    /// </remarks>
    public bool RelaxedCertificateSearch
    {
        get
        {
            if (GetInnerSdkClientServerApplication(out var sdkClientServerApplication) is not null)
            {
                // On failure the search is reported as strict.
                return false;
            }

            return sdkClientServerApplication.RelaxedCertificateSearch;
        }
    }

    /// <summary>
    /// Adds a trust list into the trust list collection and notifies the bound application about changes.
    /// </summary>
    /// <param name="trustList">The trust list.</param>
    [CanBeNull]
    public Exception AddTrustList(UATrustListDataType trustList)
    {
        // This pattern repeats in every method below. Resolve the inner application first, which
        // may rebuild it if the configuration object has changed. If that fails, return the error
        // and do not forward the call.
        var errorInfo = GetInnerSdkClientServerApplication(out var sdkClientServerApplication);
        if (errorInfo is not null)
        {
            return errorInfo;
        }

        return sdkClientServerApplication.AddTrustList(trustList);
    }

    /// <summary>
    /// Assures that a declared own certificate or certificate pack has a valid trusted certificate or that a non-trusted
    /// certificate can be packed into a CA certificate, updates the trusted peer certificates when needed and recreates
    /// the application configuration/client.
    /// </summary>
    /// <param name="certificateSubId">A certificate sub-ID.</param>
    /// <param name="certificateTypeId">The target certificate type.</param>
    [CanBeNull]
    public Exception AssureOwnTrustedPeersCertificateOrCertificatePack(string certificateSubId, UANodeId certificateTypeId)
    {
        var errorInfo = GetInnerSdkClientServerApplication(out var sdkClientServerApplication);
        if (errorInfo is not null)
        {
            return errorInfo;
        }

        return sdkClientServerApplication.AssureOwnTrustedPeersCertificateOrCertificatePack(certificateSubId, certificateTypeId);
    }

    /// <summary>
    /// Decodes an SDK object using the binary encoding.
    /// </summary>
    /// <param name="stream">The stream to decode from.</param>
    /// <param name="sdkEncodeable">The SDK object to be decoded.</param>
    public Exception BinaryDecodeSdkObject(Stream stream, IEncodeable sdkEncodeable)
    {
        var errorInfo = GetInnerSdkClientServerApplication(out var sdkClientServerApplication);
        if (errorInfo is not null)
        {
            return errorInfo;
        }

        return sdkClientServerApplication.BinaryDecodeSdkObject(stream, sdkEncodeable);
    }

    /// <summary>
    /// Creates the own (instance) certificate or certificate pack.
    /// </summary>
    /// <param name="certificateSubId">The certificate sub-ID.</param>
    /// <param name="certificateTypeId">The target certificate type.</param>
    /// <param name="certificateGenerationParameters">The certificate generation parameters.</param>
    /// <param name="newPrivateKeyPassword">The password to use for private key protection.</param>
    /// <param name="setNewPassword">Specifies whether to new password is to be used for the new certificate.</param>
    /// <param name="mustNotExist">Specifies whether the certificate or certificate pack must not exist.</param>
    /// <param name="updateTrustedPeerCertificates">A Boolean that specifies whether to automatically update the trusted peer certificates.</param>
    /// <param name="hostNames">An optional collection of host names.</param>
    [CanBeNull]
    public Exception CreateOwnCertificateOrCertificatePack(string certificateSubId, UANodeId certificateTypeId,
        CertificateGenerationParameters certificateGenerationParameters,
        string newPrivateKeyPassword, bool setNewPassword, bool mustNotExist, bool updateTrustedPeerCertificates,
        StringCollection hostNames)
    {
        var errorInfo = GetInnerSdkClientServerApplication(out var sdkClientServerApplication);
        if (errorInfo is not null)
        {
            return errorInfo;
        }

        // Any rebuild and event rewiring has already happened in
        // GetInnerSdkClientServerApplication. Certificate-change events raised by this call
        // therefore reach the current handlers.
        errorInfo = sdkClientServerApplication.CreateOwnCertificateOrCertificatePack(
            certificateSubId, certificateTypeId,
            certificateGenerationParameters, newPrivateKeyPassword, setNewPassword, mustNotExist, updateTrustedPeerCertificates, hostNames
        );

        return errorInfo;
    }

    /// <summary>
    /// Creates a certificate signing request (CSR).
    /// </summary>
    /// <param name="certificateSubId">The certificate sub-ID.</param>
    /// <param name="certificateTypeId">The target certificate type.</param>
    /// <param name="privateKeyFileName">The name of a file to which a certificate private key is written, or <c>null</c> if the key is not to be persisted to file.</param>
    /// <param name="filePrivateKeyPassword">Additional password for protecting the persistent file.</param>
    /// <param name="oldPrivateKeyPassword">The old password to use for private key access verification.</param>
    /// <param name="domainNames">An optional domain names list.</param>
    /// <param name="certificateSigningRequest">An output parameter that receives the CSR as DER.</param>
    [CanBeNull]
    public Exception CreateCsr(string certificateSubId, UANodeId certificateTypeId,
        string privateKeyFileName, [CanBeNull] string filePrivateKeyPassword, [CanBeNull] string oldPrivateKeyPassword,
        [NotNull] [ItemNotNull] IEnumerable<string> domainNames, out byte[] certificateSigningRequest)
    {
        // Out parameters are cleared before the lookup, so on an early error return they are null,
        // false or zero rather than unassigned. The methods below follow the same rule.
        certificateSigningRequest = null;

        var errorInfo = GetInnerSdkClientServerApplication(out var sdkClientServerApplication);
        if (errorInfo is not null)
        {
            return errorInfo;
        }

        return sdkClientServerApplication.CreateCsr(certificateSubId, certificateTypeId, privateKeyFileName, filePrivateKeyPassword,
            oldPrivateKeyPassword, domainNames, out certificateSigningRequest);
    }

    /// <summary>
    /// Finds an own certificate.
    /// </summary>
    /// <param name="certificateSubId">The certificate sub-ID.</param>
    /// <param name="certificateTypeId">The target certificate type.</param>
    /// <param name="needPrivateKey">An indication of whether a private key is needed, i.e. whether a search for non-private key should be performed if a certificate with private key is not found.</param>
    /// <param name="privateKeyPassword">The password to be used for accessing one (or each) certificate's private key. Pass null in case the password is associated with each certificate or in case there is no password.</param>
    /// <param name="pkiCertificate">An output parameter that receives the <see cref="IPkiCertificate"/>, or <c>null</c> to indicate that no such certificate is available.</param>
    /// <returns>An <see cref="Exception"/>, or <c>null</c> to indicate success.</returns>
    [CanBeNull]
    public Exception FindOwnCertificate(string certificateSubId, UANodeId certificateTypeId,
        bool needPrivateKey, [CanBeNull] string privateKeyPassword, out IPkiCertificate pkiCertificate)
    {
        pkiCertificate = null;

        var errorInfo = GetInnerSdkClientServerApplication(out var sdkClientServerApplication);
        if (errorInfo is not null)
        {
            return errorInfo;
        }

        return sdkClientServerApplication.FindOwnCertificate(certificateSubId, certificateTypeId,
            needPrivateKey, privateKeyPassword, out pkiCertificate);
    }

    /// <summary>
    /// Finds an own certificate's private key.
    /// </summary>
    /// <param name="certificateSubId">The certificate sub-ID.</param>
    /// <param name="certificateTypeId">The target certificate type.</param>
    /// <param name="privateKeyPassword">The password to be used for accessing the certificate's private key.</param>
    /// <param name="privateKeyPkiCertificate">An output parameter that receives the <see cref="IPkiCertificate"/>, or <c>null</c> to indicate that no such certificate is available.</param>
    /// <returns>An <see cref="Exception"/>, or <c>null</c> to indicate success.</returns>
    [CanBeNull]
    public Exception FindOwnCertificatePrivateKey(string certificateSubId, UANodeId certificateTypeId,
        [CanBeNull] string privateKeyPassword, out IPkiCertificate privateKeyPkiCertificate)
    {
        privateKeyPkiCertificate = null;

        var errorInfo = GetInnerSdkClientServerApplication(out var sdkClientServerApplication);
        if (errorInfo is not null)
        {
            return errorInfo;
        }

        return sdkClientServerApplication.FindOwnCertificatePrivateKey(certificateSubId, certificateTypeId,
            privateKeyPassword, out privateKeyPkiCertificate);
    }

    /// <summary>
    /// Gets the SDK application configuration and updates other information.
    /// </summary>
    /// <param name="sdkApplicationConfiguration">The application configuration.</param>
    [CanBeNull]
    public Exception GetApplicationConfiguration(out Opc.Ua.ApplicationConfiguration sdkApplicationConfiguration)
    {
        sdkApplicationConfiguration = null;

        var errorInfo = GetInnerSdkClientServerApplication(out var sdkClientServerApplication);
        if (errorInfo is not null)
        {
            return errorInfo;
        }

        return sdkClientServerApplication.GetApplicationConfiguration(out sdkApplicationConfiguration);
    }

    /// <summary>
    /// Gets the application store group.
    /// </summary>
    /// <param name="pkiApplicationStoreGroup">An output parameter that receives the application store group.</param>
    /// <returns>An <see cref="Exception"/>, or <c>null</c> to indicate success.</returns>
    [CanBeNull]
    public Exception GetApplicationStoreGroup(out IPkiApplicationStoreGroup pkiApplicationStoreGroup)
    {
        pkiApplicationStoreGroup = null;

        var errorInfo = GetInnerSdkClientServerApplication(out var sdkClientServerApplication);
        if (errorInfo is not null)
        {
            return errorInfo;
        }

        return sdkClientServerApplication.GetApplicationStoreGroup(out pkiApplicationStoreGroup);
    }

    /// <summary>
    /// Gets the subject name of a certificate.
    /// </summary>
    /// <param name="certificateSubId">The certificate sub-ID.</param>
    /// <param name="certificateSubjectName">The certificate subject name.</param>
    [CanBeNull]
    public Exception GetCertificateSubjectName(string certificateSubId, out string certificateSubjectName)
    {
        certificateSubjectName = null;

        var errorInfo = GetInnerSdkClientServerApplication(out var sdkClientServerApplication);
        if (errorInfo is not null)
        {
            return errorInfo;
        }

        return sdkClientServerApplication.GetCertificateSubjectName(certificateSubId, out certificateSubjectName);
    }

    /// <summary>
    /// Returns the effective application manifest - an application manifest that is associated with either an own certificate or a registered application.
    /// </summary>
    /// <param name="effectiveApplicationManifest">The effective application manifest.</param>
    [CanBeNull]
    public Exception GetEffectiveApplicationManifest(out IUAReadOnlyApplicationManifest effectiveApplicationManifest)
    {
        effectiveApplicationManifest = null;

        var errorInfo = GetInnerSdkClientServerApplication(out var sdkClientServerApplication);
        if (errorInfo is not null)
        {
            return errorInfo;
        }

        return sdkClientServerApplication.GetEffectiveApplicationManifest(out effectiveApplicationManifest);
    }

    /// <summary>
    /// Returns the effective host names.
    /// </summary>
    /// <param name="hostNames">Given host names.</param>
    /// <param name="effectiveHostNames">The effective host names.</param>
    [CanBeNull]
    public Exception GetEffectiveHostNames(StringCollection hostNames, out StringCollection effectiveHostNames)
    {
        effectiveHostNames = null;

        var errorInfo = GetInnerSdkClientServerApplication(out var sdkClientServerApplication);
        if (errorInfo is not null)
        {
            return errorInfo;
        }

        return sdkClientServerApplication.GetEffectiveHostNames(hostNames, out effectiveHostNames);
    }

    /// <summary>
    /// Gets private key password for a named certificate.
    /// </summary>
    /// <param name="certificateSubId">The certificate sub-ID.</param>
    /// <param name="privateKeyPassword">The password of certificate's private key.</param>
    [CanBeNull]
    public Exception GetPrivateKeyPassword(string certificateSubId, out string privateKeyPassword)
    {
        privateKeyPassword = null;
        var errorInfo = GetInnerSdkClientServerApplication(out var sdkClientServerApplication);
        if (errorInfo is not null)
        {
            return errorInfo;
        }

        return sdkClientServerApplication.GetPrivateKeyPassword(certificateSubId, out privateKeyPassword);
    }

    /// <summary>
    /// Gets the registered application.
    /// </summary>
    /// <param name="certificateSubId">The certificate sub-ID.</param>
    /// <param name="certificateTypeId">The target certificate type.</param>
    /// <param name="sdkRegisteredApplication">The data type to be returned.</param>
    [CanBeNull]
    public Exception GetRegisteredApplication(string certificateSubId, UANodeId certificateTypeId, out Opc.Ua.Gds.Client.RegisteredApplication sdkRegisteredApplication)
    {
        sdkRegisteredApplication = null;

        var errorInfo = GetInnerSdkClientServerApplication(out var sdkClientServerApplication);
        if (errorInfo is not null)
        {
            return errorInfo;
        }

        return sdkClientServerApplication.GetRegisteredApplication(certificateSubId, certificateTypeId, out sdkRegisteredApplication);
    }

    /// <summary>
    /// Gets an SDK data type containing certificate-related information.
    /// </summary>
    /// <param name="certificateSubId">The certificate sub-ID.</param>
    /// <param name="certificateTypeId">The target certificate type.</param>
    /// <param name="sdkSecuredApplication">An output parameter that receives the SDK data type.</param>
    [CanBeNull]
    public Exception GetSecuredApplication(string certificateSubId, UANodeId certificateTypeId, out Opc.Ua.Security.SecuredApplication sdkSecuredApplication)
    {
        sdkSecuredApplication = null;

        var errorInfo = GetInnerSdkClientServerApplication(out var sdkClientServerApplication);
        if (errorInfo is not null)
        {
            return errorInfo;
        }

        return sdkClientServerApplication.GetSecuredApplication(certificateSubId, certificateTypeId, out sdkSecuredApplication);
    }

    /// <summary>
    /// Determines whether the application has an own certificate or certificate pack.
    /// </summary>
    /// <param name="certificateSubId">The certificate sub-ID.</param>
    /// <param name="certificateTypeId">The target certificate type.</param>
    /// <param name="hasInstanceCertificate">An output parameter that receives presence flag of the own certificate or certificate pack.</param>
    [CanBeNull]
    public Exception HasOwnCertificateOrCertificatePack(string certificateSubId, UANodeId certificateTypeId, out bool hasInstanceCertificate)
    {
        hasInstanceCertificate = false;

        var errorInfo = GetInnerSdkClientServerApplication(out var sdkClientServerApplication);
        if (errorInfo is not null)
        {
            return errorInfo;
        }

        return sdkClientServerApplication.HasOwnCertificateOrCertificatePack(certificateSubId, certificateTypeId, out hasInstanceCertificate);
    }

    /// <summary>
    /// Returns all certificate database certificate sub-IDs that match the given pattern.
    /// </summary>
    /// <param name="certificateSubIdPattern">The certificate sub-ID pattern.</param>
    /// <param name="certificateSubIdSet">An output parameter that receives the certificate sub-ID set.</param>
    [CanBeNull]
    public Exception ListCertificateSubIds(string certificateSubIdPattern, out StringSet certificateSubIdSet)
    {
        certificateSubIdSet = null;

        var errorInfo = GetInnerSdkClientServerApplication(out var sdkClientServerApplication);
        if (errorInfo is not null)
        {
            return errorInfo;
        }

        return sdkClientServerApplication.ListCertificateSubIds(certificateSubIdPattern, out certificateSubIdSet);
    }

    /// <summary>
    /// Protects or unprotects own (instance) certificate or certificate pack.
    /// </summary>
    /// <param name="certificateSubId">The certificate sub-ID.</param>
    /// <param name="certificateTypeId">The target certificate type.</param>
    /// <param name="newPrivateKeyPassword">The new password to use.</param>
    /// <param name="isProtected">An output parameter that receives the protection flag.</param>
    /// <returns>An <see cref="Exception"/>, or <c>null</c> to indicate success.</returns>
    [CanBeNull]
    public Exception ProtectOrUnprotectOwnCertificateOrCertificatePack(string certificateSubId, UANodeId certificateTypeId,
        string newPrivateKeyPassword, out bool isProtected)
    {
        isProtected = false;

        var errorInfo = GetInnerSdkClientServerApplication(out var sdkClientServerApplication);
        if (errorInfo is not null)
        {
            return errorInfo;
        }

        errorInfo = sdkClientServerApplication.ProtectOrUnprotectOwnCertificateOrCertificatePack(certificateSubId,
            certificateTypeId, newPrivateKeyPassword, out isProtected);
        return errorInfo;
    }

    /// <summary>
    /// Removes own certificates or certificate packs based on a certificate sub-ID pattern.
    /// </summary>
    /// <param name="certificateSubIdPattern">The certificate sub-ID pattern.</param>
    /// <param name="certificateTypeId">The target certificate type.</param>
    /// <param name="mustExist">Specifies whether the certificate or certificate pack must exist.</param>
    /// <param name="updateTrustedPeerCertificates">A Boolean that specifies whether to automatically update the trusted peer certificates.</param>
    /// <param name="certificatesRemovedCount">An output parameter that receives the number of certificates removed.</param>
    [CanBeNull]
    public Exception RemoveOwnCertificatesOrCertificatePack(string certificateSubIdPattern, UANodeId certificateTypeId,
        bool mustExist, bool updateTrustedPeerCertificates, out int certificatesRemovedCount)
    {
        // Zero removed is the value seen when the inner application could not be obtained.
        certificatesRemovedCount = 0;

        var errorInfo = GetInnerSdkClientServerApplication(out var sdkClientServerApplication);
        if (errorInfo is not null)
        {
            return errorInfo;
        }

        errorInfo = sdkClientServerApplication.RemoveOwnCertificatesOrCertificatePack(certificateSubIdPattern,
            certificateTypeId, mustExist, updateTrustedPeerCertificates, out certificatesRemovedCount);
        return errorInfo;
    }

    /// <summary>
    /// Removes the private key password for a named certificate.
    /// </summary>
    /// <param name="certificateSubId">The certificate sub-ID.</param>
    [CanBeNull]
    public Exception RemovePrivateKeyPassword(string certificateSubId)
    {
        var errorInfo = GetInnerSdkClientServerApplication(out var sdkClientServerApplication);
        if (errorInfo is not null)
        {
            return errorInfo;
        }

        errorInfo = sdkClientServerApplication.RemovePrivateKeyPassword(certificateSubId);
        return errorInfo;
    }

    /// <summary>
    /// Sets the private key password for a named certificate.
    /// </summary>
    /// <param name="certificateSubId">The certificate sub-ID.</param>
    /// <param name="privateKeyPassword">The password to protect certificate's private key.</param>
    [CanBeNull]
    public Exception SetPrivateKeyPassword(string certificateSubId, string privateKeyPassword)
    {
        var errorInfo = GetInnerSdkClientServerApplication(out var sdkClientServerApplication);
        if (errorInfo is not null)
        {
            return errorInfo;
        }

        return sdkClientServerApplication.SetPrivateKeyPassword(certificateSubId, privateKeyPassword);
    }

    /// <summary>
    /// Sets an own certificate, optionally updating trusted peers certificate and remapping names and URIs to the actual own certificate.
    /// </summary>
    /// <param name="certificateSubId">The certificate sub-ID.</param>
    /// <param name="certificateTypeId">The target certificate type.</param>
    /// <param name="certificate">The certificate to set.</param>
    /// <param name="privateKeyFormat">The private key format of the private key.</param>
    /// <param name="formattedPrivateKey">The private key in format specified by the <paramref name="privateKeyFormat"/>.</param>
    /// <param name="oldPrivateKeyPassword">The password for the old private key.</param>
    /// <param name="newPrivateKeyPassword">The password to use for private key protection.</param>
    /// <param name="updateTrustedPeerCertificates">An indication of whether the trust peer certificates should be updated.</param>
    /// <param name="allowSubjectNameRemapping">Allow subject name remapping for certificate compatibility with SDK Foundation.</param>
    [CanBeNull]
    public Exception SetOwnCertificate(string certificateSubId, UANodeId certificateTypeId,
        IPkiCertificate certificate, string privateKeyFormat, byte[] formattedPrivateKey,
        string oldPrivateKeyPassword, string newPrivateKeyPassword, bool updateTrustedPeerCertificates,
        bool allowSubjectNameRemapping)
    {
        var errorInfo = GetInnerSdkClientServerApplication(out var sdkClientServerApplication);
        if (errorInfo is not null)
        {
            return errorInfo;
        }

        return sdkClientServerApplication.SetOwnCertificate(certificateSubId, certificateTypeId, certificate, privateKeyFormat,
            formattedPrivateKey, oldPrivateKeyPassword, newPrivateKeyPassword, updateTrustedPeerCertificates, allowSubjectNameRemapping);
    }

    /// <summary>
    /// Validates the own certificate or certificate pack.
    /// </summary>
    /// <param name="certificateSubId">The certificate sub-ID.</param>
    /// <param name="certificateTypeId">The target certificate type.</param>
    /// <param name="certificateGenerationParameters">The certificate generation parameters.</param>
    [CanBeNull]
    public Exception ValidateOwnCertificateOrCertificatePack(string certificateSubId, UANodeId certificateTypeId,
        CertificateGenerationParameters certificateGenerationParameters)
    {
        var errorInfo = GetInnerSdkClientServerApplication(out var sdkClientServerApplication);
        if (errorInfo is not null)
        {
            return errorInfo;
        }

        return sdkClientServerApplication.ValidateOwnCertificateOrCertificatePack(certificateSubId, certificateTypeId, certificateGenerationParameters);
    }

    #endregion

    #region Event Handling

    /// <summary>
    /// Indicates that the certificates have changed.
    /// </summary>
    [field: NonSerialized]
    public event UACertificatesChangedEventHandler CertificatesChanged;

    /// <summary>
    /// Raises the event.
    /// </summary>
    protected override void OnCertificatesChanged(UACertificatesChangedEventArgs e)
    {
        // Runs through the base class notification path, which is fed by
        // LastSdkClientServerApplicationOnCertificatesChanged. It is not raised directly by the
        // inner calls.
        CertificatesChanged?.Invoke(this, e);
    }

    #endregion

    /// <summary>
    /// Fallback state for the ApplicationState getter when no inner application can be built.
    /// </summary>
    [NotNull]
    private UAApplicationState DummyApplicationState => _lazyDummyApplicationState.Value;

    /// <summary>
    /// The inner <see cref="ISdkClientServerApplication"/> associated with the last configuration.
    /// </summary>
    [CanBeNull]
    private ISdkClientServerApplication LastSdkClientServerApplication
    {
        get => _lastSdkClientServerApplication;
        set
        {
            // Assigning the same instance again must not unlock, unsubscribe and then resubscribe
            // and relock it.
            if (ReferenceEquals(value, _lastSdkClientServerApplication))
            {
                return;
            }

            // The outgoing application gives back every event lock this wrapper placed on it, one
            // UnlockEvents per count held, and stops forwarding its events.
            if (_lastSdkClientServerApplication is not null)
            {
                // EventsLockCount is the current nesting depth of this wrapper's locks. Matching
                // it exactly leaves the old application unlocked without driving its own count
                // below zero.
                for (var lockIndex = 0; lockIndex < EventsLockCount ; lockIndex++)
                {
                    _lastSdkClientServerApplication.UnlockEvents();
                }

                _lastSdkClientServerApplication.CertificatesChanged -=
                    LastSdkClientServerApplicationOnCertificatesChanged;
            }

            _lastSdkClientServerApplication = value;

            if (_lastSdkClientServerApplication is not null)
            {
                // Subscribe before locking. Events raised during the lock-up are then queued by
                // the inner application under its own lock instead of being missed.
                _lastSdkClientServerApplication.CertificatesChanged +=
                    LastSdkClientServerApplicationOnCertificatesChanged;

                // The new application inherits the current lock depth. The UnlockEvents calls that
                // later balance it then apply to the application actually in use.
                for (var lockIndex = 0; lockIndex < EventsLockCount; lockIndex++)
                {
                    _lastSdkClientServerApplication.LockEvents();
                }
            }
        }
    }

    [CanBeNull]
    private Exception GetInnerSdkClientServerApplication([CanBeNull] out ISdkClientServerApplication sdkClientServerApplication)
    {
        // Stays null on every error return. Callers must check the returned error before using it.
        sdkClientServerApplication = null;

        // The engine may hand back a new configuration object whenever its settings change. A
        // different reference is the only signal that a rebuild is needed.
        var errorInfo = _clientServerEngine.GetSdkApplicationConfiguration(out var sdkApplicationConfiguration);
        if (errorInfo is not null)
        {
            return errorInfo;
        }

        // Same configuration object as last time: reuse the existing inner application, together
        // with its event subscriptions and locks.
        if (ReferenceEquals(sdkApplicationConfiguration, _lastSdkApplicationConfiguration))
        {
            sdkClientServerApplication = LastSdkClientServerApplication;
            return null;
        }

        var sdkTelemetryContext = _clientServerEngine.GetSdkTelemetryContext();

        // Evaluated lazily by the inner application. A file URI yields its local path, for example
        // a location given as a file URI becomes the plain file system path. A location that does
        // not parse as a file URI is passed through as given, and an unknown assembly location
        // gives an empty string.
        string GetApplicationPath()
        {
            var assemblyLocation = AssemblyUtilities.ApplicationAssembly?.Location;
            var applicationPath = string.Empty;
            if (!string.IsNullOrEmpty(assemblyLocation))
            {
                var uri = UriUtilities.SafeNew(assemblyLocation);
                applicationPath = uri is not null && uri.SafeIsFile() ? uri.LocalPath : assemblyLocation;
            }

            return applicationPath;
        }

        // Most arguments are delegates, not values. Passwords, generation parameters, the GDS
        // endpoint and host names are read from the engine at the moment of use, so parameter
        // changes take effect without a rebuild. Only a new configuration object forces a new
        // inner application.
        sdkClientServerApplication = new SdkApplicationConfigurationClientServerApplication(
            sdkApplicationConfiguration, sdkTelemetryContext, GetApplicationPath,
            (name, action) => _clientServerEngine.PerformSdkAction(UASdkCallType.Environment, name, action),
            () => UAClientServerEngineBase.CreateApplicationStoreGroup(sdkApplicationConfiguration),
            _clientServerEngine.ApplicationState,
            new DictionaryGenericStore<string, string>(() => _clientServerEngine.ApplicationParameters.InstanceCertificatePrivateKeyPasswordDictionary),
            () => _clientServerEngine.ApplicationParameters.InstanceCertificateGenerationParameters,
            () => new UACertificateRequestParameters(_clientServerEngine.ClientServerEngineParameters.GdsEndpointDescriptor),
            () => _clientServerEngine.ApplicationParameters.HostNames,
            names => _clientServerEngine.GetEffectiveHostNames(names)
            );

        // This handler reports changes back to the engine. It is attached here, once per built
        // application, and not in the property setter.
        sdkClientServerApplication.CertificatesChanged += SdkClientServerApplicationOnCertificatesChanged;

        // Record the configuration before swapping the application. Both must be updated together,
        // or the next call would see a mismatch and build again.
        _lastSdkApplicationConfiguration = sdkApplicationConfiguration;
        // The setter moves the event locks and outward event forwarding from the previous
        // application to this one.
        LastSdkClientServerApplication = sdkClientServerApplication;

        return null;
    }

    private void LastSdkClientServerApplicationOnCertificatesChanged([NotNull] object sender,
        [NotNull] UACertificatesChangedEventArgs e)
    {
        // Sends inner changes to subscribers of this wrapper through the base notification path,
        // which respects this wrapper's event locks.
        NotifyCertificatesChanged(e);
    }

    private void SdkClientServerApplicationOnCertificatesChanged([NotNull] object sender,
        [NotNull] UACertificatesChangedEventArgs e)
    {
        // Gives the engine the changed own-certificate sub-IDs, trust list flag and password
        // sub-IDs so it can react. This is separate from the outward notification.
        _clientServerEngine.ApplicationCertificatesChanged(e.OwnCertificatesChangedSubIdSet, e.TrustListsChanged,
            e.PrivateKeyPasswordChangedSubIdSet);
    }
}

#endregion
