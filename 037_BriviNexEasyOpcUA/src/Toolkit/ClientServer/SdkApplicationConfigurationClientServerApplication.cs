/*
 * Adapts an Opc.Ua SDK ApplicationConfiguration to the toolkit's client/server application
 * contract, so that the application's own certificates, trust lists, signing requests and
 * private-key passwords can be managed through it. The public methods report failure by returning
 * an Exception rather than throwing. Every SDK call is wrapped in the injected perform-action
 * delegate, which turns a throw into a returned exception. Methods whose names end in
 * "OrCertificatePack" expand the requested type id into a list, run a private per-type helper for
 * each entry, merge the errors with NoneOrSingleOrAggregate, and report changes through
 * NotifyCertificatesChanged. State shared across calls includes the SDK security configuration
 * (edited in place for the default sub-id ""), the subject-name mappings in ApplicationState and
 * the password store keyed by sub-id. A handler on ApplicationState.Loaded rewrites the default
 * subject names once the state has been loaded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using JetBrains.Annotations;
using Opc.Ua;
using Opc.Ua.Configuration;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.BaseLib.Persistence;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Runtime.InteropServices.Utilities;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Security.Cryptography.Extensions;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions;
using BriviNex.BaseLib.Security.Cryptography.Utilities;
using BriviNex.BaseLib.Security.Cryptography.X509Certificates;
using BriviNex.BaseLib.Security.Cryptography.X509Certificates.Extensions;
using BriviNex.BaseLib.Security.Cryptography.X509Certificates.Utilities;
using BriviNex.BaseLib.Security.Principal;
using BriviNex.BaseLib.Text.Extensions;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Administration;
using BriviNex.EasyOpc.UA.Administration.Implementation;
using BriviNex.EasyOpc.UA.Application;
using BriviNex.EasyOpc.UA.Discovery.Extensions;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Gds;
using BriviNex.EasyOpc.UA.Gds.Internal;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Shims;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using StringCollection = BriviNex.BaseLib.Collections.Specialized.StringCollection;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer;

/// <summary>
/// Besides the client/server contract, the class implements IEventLocking, and it raises
/// CertificatesChanged from its OnCertificatesChanged override. All of its certificate work runs
/// against the SDK configuration passed to the constructor, together with the host state and stores
/// supplied by the caller.
/// </summary>
internal class SdkApplicationConfigurationClientServerApplication : SdkClientServerApplicationBase, ISdkClientServerApplication, IEventLocking
{
    #region Construction

    /// <summary>
    /// Stores the delegates without calling them. Each property that wraps a delegate calls it
    /// again on every access, so it returns whatever the caller's state is at that moment. Both the
    /// security configuration and the manifest are taken from the SDK configuration at construction
    /// time.
    /// </summary>
    public SdkApplicationConfigurationClientServerApplication([NotNull] Opc.Ua.ApplicationConfiguration sdkApplicationConfiguration,
        [NotNull] Func<string> getApplicationExecutableFileFunction,
        [NotNull] Func<string, Action, Exception> performActionFunction, [NotNull] Func<IPkiApplicationStoreGroup> getApplicationStoreGroupFunction,
        [NotNull] UAApplicationState applicationState,
        [NotNull] IGenericStore<string, string> privateKeyPasswordGenericStore,
        [NotNull] Func<CertificateGenerationParameters> getCertificateGenerationParametersFunction,
        [NotNull] Func<UACertificateRequestParameters> getCertificateRequestParametersFunction,
        [NotNull] Func<StringCollection> getHostNamesFunction, [NotNull] Func<StringCollection, StringCollection> getEffectiveHostNamesFunction)
    {
        // ApplicationState holds the sub-id to subject-name mappings. Most lookups below pass it
        // to the certificate utilities, and the Loaded handler reads it.
        ApplicationState = applicationState;
        _getApplicationExecutableFileFunction = getApplicationExecutableFileFunction;
        _getApplicationStoreGroupFunction = getApplicationStoreGroupFunction;
        _getCertificateGenerationParametersFunction = getCertificateGenerationParametersFunction;
        _getCertificateRequestParametersFunction = getCertificateRequestParametersFunction;
        _getEffectiveHostNamesFunction = getEffectiveHostNamesFunction;
        _getHostNamesFunction = getHostNamesFunction;
        // This delegate takes an operation label and an action, and returns the exception the
        // action produced, or null. Every call into the SDK stack in this class is routed through
        // it.
        _performActionFunction = performActionFunction;
        _privateKeyPasswordGenericStore = privateKeyPasswordGenericStore;

        _sdkApplicationConfiguration = sdkApplicationConfiguration;
        // The field holds the SecurityConfiguration object that was current at construction. Edits
        // made later through this field, such as SetApplicationCertificates, change that same
        // object.
        _sdkSecurityConfiguration = sdkApplicationConfiguration.SecurityConfiguration;
        // The manifest is built once from the SDK configuration. GetEffectiveApplicationManifest
        // returns this instance, and SetOwnCertificate reads its ApplicationType when it validates
        // the configuration.
        _toolkitApplicationManifest = new(_sdkApplicationConfiguration);

        // Subscribing here means the default subject names are rewritten whenever the state raises
        // Loaded, which can happen after this constructor has finished.
        ApplicationState.Loaded += ApplicationStateOnLoaded;
    }

    /// <summary>
    /// Rebuilds the configured application-certificate list by passing each non-null identifier
    /// through the transform. Null entries stay null, so the positions in the list are kept. When
    /// GetApplicationCertificates returns null, nothing is changed and nothing is set.
    /// </summary>
    private static void TransformSdkApplicationCertificates([NotNull] Opc.Ua.SecurityConfiguration sdkSecurityConfiguration,
        [NotNull] Func<CertificateIdentifier, CertificateIdentifier> transformCertificateIdentifierFunction)
    {
        // Note: It does not seem to be necessary to set the .SecurityConfiguration properties here, since it is a reference type.
        var certificateIdentifiers = sdkSecurityConfiguration.GetApplicationCertificates();
        if (certificateIdentifiers is not null)
        {
            // A new collection is built rather than editing entries one by one, and
            // SetApplicationCertificates then installs it as a whole.
            CertificateIdentifierCollection transformedCertificateIdentifiers = new(
                certificateIdentifiers.Select(identifier =>
                    identifier is not null
                        ? transformCertificateIdentifierFunction.Invoke(identifier)
                        : null));
            sdkSecurityConfiguration.SetApplicationCertificates(transformedCertificateIdentifiers);
        }
    }

    /// <summary>
    /// Replaces the identifier only when its CertificateType is the same object as the old
    /// identifier's type. Otherwise the input identifier is returned unchanged. The replacement
    /// keeps the old store path, store type and validation options, and takes the certificate, raw
    /// data, subject and thumbprint from the new certificate.
    /// </summary>
    [NotNull]
    private static CertificateIdentifier TransformSdkCertificateIdentifier([NotNull] CertificateIdentifier sdkIdentifier,
        [NotNull] CertificateIdentifier sdkOldCertificateIdentifier,
        [NotNull] X509Certificate2 newCertificate)
    {
        // ReferenceEquals compares NodeId instances by identity. Two distinct NodeId objects with
        // equal values therefore count as different types here, and such an identifier passes
        // through unchanged.
        var oldCertificateType = sdkOldCertificateIdentifier.CertificateType;
        return ReferenceEquals(sdkIdentifier.CertificateType, oldCertificateType)
            ? new()
            {
                Certificate = newCertificate,
                CertificateType = oldCertificateType,
                RawData = newCertificate.RawData,
                StorePath = sdkOldCertificateIdentifier.StorePath,
                StoreType = sdkOldCertificateIdentifier.StoreType,
                SubjectName = newCertificate.Subject,
                Thumbprint = newCertificate.Thumbprint,
                ValidationOptions = sdkOldCertificateIdentifier.ValidationOptions,
            }
            : sdkIdentifier;
    }

    #endregion
    #region Instance data

    [NotNull]
    private readonly Func<string> _getApplicationExecutableFileFunction;
    [NotNull]
    private readonly Func<IPkiApplicationStoreGroup> _getApplicationStoreGroupFunction;
    [NotNull]
    private readonly Func<CertificateGenerationParameters> _getCertificateGenerationParametersFunction;
    [NotNull]
    private readonly Func<UACertificateRequestParameters> _getCertificateRequestParametersFunction;
    /// <summary>
    /// Maps requested host names to the effective ones. GetEffectiveHostNames forwards to this
    /// delegate and always reports success.
    /// </summary>
    [NotNull]
    private readonly Func<StringCollection, StringCollection> _getEffectiveHostNamesFunction;
    [NotNull]
    private readonly Func<StringCollection> _getHostNamesFunction;
    /// <summary>
    /// The first argument is a label naming the SDK operation, for example "ICertificateStore.Add".
    /// The delegate returns null when the action completed.
    /// </summary>
    [NotNull]
    private readonly Func<string, Action, Exception> _performActionFunction;
    /// <summary>
    /// Keyed by certificate sub-id. GetPrivateKeyPassword turns a missing entry into "", and the
    /// set and remove methods report the sub-id as changed after a successful write.
    /// </summary>
    [NotNull]
    private readonly IGenericStore<string, string> _privateKeyPasswordGenericStore;
    [NotNull]
    private readonly Opc.Ua.ApplicationConfiguration _sdkApplicationConfiguration;
    [NotNull]
    private readonly Opc.Ua.SecurityConfiguration _sdkSecurityConfiguration;
    [NotNull]
    private readonly UAToolkitApplicationManifest _toolkitApplicationManifest;

    #endregion
    #region Public properties

    public UAApplicationState ApplicationState { get; }

    /// <summary>
    /// Calls the delegate on each read and does not cache the result, so two reads may return
    /// different objects.
    /// </summary>
    public CertificateGenerationParameters CertificateGenerationParameters => _getCertificateGenerationParametersFunction.Invoke();

    public UACertificateRequestParameters CertificateRequestParameters => _getCertificateRequestParametersFunction.Invoke();

    /// <summary>
    /// Returns the first pack type, or UANodeId.Null when the configuration lists no types. The
    /// pack is rebuilt on each property read, so this expression builds it twice.
    /// </summary>
    public UANodeId DefaultCertificateTypeId => PackCertificateTypeIds.Count >= 1 ? PackCertificateTypeIds[0] : UANodeId.Null;

    public StringCollection HostNames => _getHostNamesFunction.Invoke();

    /// <summary>
    /// Converts each SDK certificate type to a toolkit type id and drops duplicates, keeping
    /// first-occurrence order. For example, the types [A, B, A] give the pack [A, B], and A becomes
    /// the default type id.
    /// </summary>
    public UANodeIdCollection PackCertificateTypeIds =>
        new(_sdkApplicationConfiguration.GetCertificateTypes().Select(UACertificateUtilities.ConvertSdkCertificateTypeToCertificateTypeId).Distinct());

    public bool RelaxedCertificateSearch => _sdkApplicationConfiguration.GetRelaxedCertificateSearch();

    #endregion
    #region Public methods

    /// <summary>
    /// Only the lists whose bit is set in SpecifiedLists are used. The rest are replaced by empty
    /// collections even when the argument carries data for them. For example, with only the
    /// TrustedCertificates bit set, certificates in IssuerCertificates are ignored.
    /// </summary>
    public Exception? AddTrustList(UATrustListDataType trustList)
    {
        var specifiedLists = trustList.SpecifiedLists;
        var trustedCertificates =
            (specifiedLists & (UATrustListMasks.TrustedCertificates)) != 0 ? trustList.TrustedCertificates : (new());
        var trustedCrls =
            (specifiedLists & (UATrustListMasks.TrustedCrls)) != 0 ? trustList.TrustedCrls : (new());
        var issuerCertificates =
            (specifiedLists & (UATrustListMasks.IssuerCertificates)) != 0 ? trustList.IssuerCertificates : (new());
        var issuerCrls =
            (specifiedLists & (UATrustListMasks.IssuerCrls)) != 0 ? trustList.IssuerCrls : (new());

        // When nothing is selected, the method returns before opening any store or sending any
        // change notification.
        if (trustedCertificates.Count == 0 && trustedCrls.Count == 0 && issuerCertificates.Count == 0 && issuerCrls.Count == 0)
        {
            return null;
        }

        int totalCertificatesAddedCount = 0;
        int totalCrlsAddedCount = 0;

        // Trusted certificates (and CRLS)
        List<Exception> exceptionList = [];
        // Trusted certificates and trusted CRLs share the trusted-peer store, and issuer
        // certificates and issuer CRLs share the trusted-issuer store. Each store is opened only
        // when at least one of its two lists is non-empty.
        if (trustedCertificates.Count > 0 || trustedCrls.Count > 0)
        {
            string certificateStorePath = _sdkSecurityConfiguration.TrustedPeerCertificates.StorePath;
            if (string.IsNullOrEmpty(certificateStorePath))
            {
                // An empty store path for trusted peers returns at once, so the issuer lists are
                // not processed in this call.
                return new CustomException("The OPC UA trusted peer certificate store path must not be empty.")
                    .SetErrorId("BriviNex.{F0B7410B}");
            }

            // Errors from one store are collected rather than returned, so the issuer store is
            // still updated when the trusted store had failures.
            Exception? exception = AddCertificatesAndCrls(certificateStorePath, trustedCertificates, trustedCrls,
                out int certificatesAddedCount, out int crlsAddedCount);
            totalCertificatesAddedCount += certificatesAddedCount;
            totalCrlsAddedCount += crlsAddedCount;
            if (exception is not null)
                exceptionList.Add(exception);
        }

        // Issuer certificates (and CRLs)
        if (issuerCertificates.Count > 0 || issuerCrls.Count > 0)
        {
            string certificateStorePath = _sdkSecurityConfiguration.TrustedIssuerCertificates.StorePath;
            if (string.IsNullOrEmpty(certificateStorePath))
            {
                // This check runs after the trusted-peer lists have already been written, so a
                // failure here does not undo those additions.
                return new CustomException("The OPC UA trusted issuer certificate store path must not be empty.")
                    .SetErrorId("BriviNex.{45074D4F}");
            }

            Exception? exception = AddCertificatesAndCrls(certificateStorePath, issuerCertificates, issuerCrls,
                out int certificatesAddedCount, out int crlsAddedCount);
            totalCertificatesAddedCount += certificatesAddedCount;
            totalCrlsAddedCount += crlsAddedCount;
            if (exception is not null)
                exceptionList.Add(exception);
        }

        // The notification names no own sub-ids and no password sub-ids, and flags only a
        // trusted-store change. It is sent only when at least one certificate or CRL was counted
        // as added.
        if (totalCertificatesAddedCount != 0 || totalCrlsAddedCount != 0)
        {
            NotifyCertificatesChanged(new(new(),
                true,
                new()));
        }

        // Return
        return ExceptionUtilities.NoneOrSingleOrAggregate(exceptionList);
    }

    /// <summary>
    /// Makes sure that the own certificate of each requested type is also present in the
    /// trusted-peer store. A null type id covers the whole pack, and UANodeId.Null selects the
    /// default type.
    /// </summary>
    public Exception? AssureOwnTrustedPeersCertificateOrCertificatePack(string certificateSubId, UANodeId? certificateTypeId)
    {
        // Listing relevant certificate ID's
        var certificateTypeIdList = GetCertificateTypeIdList(certificateTypeId);

        // Iterate over all certificate types
        bool affected = false;
        List<Exception> exceptionList = [];
        foreach (var certificateTypeIdElement in certificateTypeIdList)
        {
            // A failure for one type does not stop the loop. The added flags are OR-ed, so a
            // single addition is enough to trigger the notification.
            var exception = AssureOwnTrustedPeersCertificate(certificateSubId, certificateTypeIdElement, out bool certificateAdded);
            affected |= certificateAdded;
            if (exception is not null)
                exceptionList.Add(exception);
        }

        if (affected)
        {
            NotifyCertificatesChanged(new(new(),
                true,
                new()));
        }

        // Return
        return ExceptionUtilities.NoneOrSingleOrAggregate(exceptionList);
    }

    /// <summary>
    /// Decodes the encodeable from the stream with the SDK binary decoder, using a fresh default
    /// message context. Decode errors come back through the perform-action delegate.
    /// </summary>
    public Exception? BinaryDecodeSdkObject(Stream stream, Opc.Ua.IEncodeable sdkEncodeable)
    {
        var sdkContext = ServiceMessageContextUtilities.CreateDefaultBetter();
        var sdkDecoder = new Opc.Ua.BinaryDecoder(stream, sdkContext, false);
        try
        {
            var exception = _performActionFunction.Invoke("IEncodeable.Decode", () =>
            {
                sdkEncodeable.Decode(sdkDecoder);
            });
            if (exception is not null)
                return exception;
        }
        finally
        {
            // Detach is in the finally block so that it runs whether decoding succeeds, fails or
            // throws.
            sdkDecoder.Detach();
        }

        return null;
    }

    /// <summary>
    /// Produces a PKCS#10 signing request for the own certificate. When privateKeyFileName is
    /// given, the key comes from that file. Otherwise the own certificate's stored private key is
    /// used. certificateSigningRequest stays null unless the whole method succeeds.
    /// </summary>
    public Exception? CreateCsr(string certificateSubId, UANodeId certificateTypeId,
        string privateKeyFileName, string filePrivateKeyPassword, string oldPrivateKeyPassword, IEnumerable<string> domainNames, out byte[]? certificateSigningRequest)
    {
        certificateSigningRequest = null;

        IPkiCertificate? csrPkiCertificate;
        Exception? exception;

        // A null or empty file name selects the stored-key branch below. Any other string must
        // first pass the path check.
        if (!string.IsNullOrEmpty(privateKeyFileName))
        {
            // Get private key and determine its file format from extension
            if (!PathUtilities.IsValidPath(privateKeyFileName))
            {
                return new ServiceResultException($"The path \"{privateKeyFileName}\" to private key file for OPC UA certificate signing request is not valid.")
                    .SetErrorId("BriviNex.{6FB9B54D}");
            }

            // The key file is read before its extension is checked, so an unreadable file reports
            // a read error even when its extension would be rejected.
            exception = FileUtilities.TryReadAllBytes(privateKeyFileName, out byte[] privateKey);
            if (exception is not null)
                return exception;

            IPkiCertificate? ownPkiCertificate;
            // The extension is compared in upper case, so "key.pem" and "KEY.Pem" both reach the
            // PEM case. A ".pfx" file is refused explicitly, and any other extension falls to the
            // default case.
            switch (Path.GetExtension(privateKeyFileName).ToUpperInvariant())
            {
                case ".PEM":
                    // Find own certificate
                    exception = FindOwnCertificate(certificateSubId, certificateTypeId, false, "", out ownPkiCertificate);
                    if (exception is not null)
                        return exception;
                    break;

                case ".PFX":
                    return new NotSupportedException("Creating a signing request using private key in PFX format is not supported in OPC Foundation UA-.NETStandard stack.")
                        .SetErrorId("BriviNex.{3101F912}");

                default:
                    return new ServiceResultException("The private key file extension does not specify a known private key format for OPC UA certificate signing request.")
                        .SetErrorId("BriviNex.{6DA11E65}");
            }
            if (ownPkiCertificate is null)
            {
                return new ServiceResultException($"OPC UA own certificate with base subject name \"{BaseSubjectName}\" and sub-id \"{certificateSubId}\" for creating certificate signing request from PEM was not found.")
                    .SetErrorId("BriviNex.{31C571D8}");
            }

            // Create new certificate from private key and own certificate.
            X509Certificate2? csrX509Certificate2 = null;
            // The lambda sets a captured local, because the perform-action delegate returns only
            // an exception. The file password is applied to the PEM key.
            exception = _performActionFunction.Invoke("CertificateFactory.CreateCertificateWithPEMPrivateKey", () =>
            {
                csrX509Certificate2 = CertificateFactory.CreateCertificateWithPEMPrivateKey((X509Certificate2) ownPkiCertificate, privateKey, filePrivateKeyPassword);
            });
            if (exception is not null)
                return exception;

            csrPkiCertificate = new PkiCertificate(csrX509Certificate2);
        }
        else
        {
            // It is sufficient to find the own certificate (and ignore its password), as it contains the private key
            exception = FindOwnCertificatePrivateKey(certificateSubId, certificateTypeId, oldPrivateKeyPassword, out csrPkiCertificate);
            if (exception is not null)
                return exception;
            if (csrPkiCertificate is null)
            {
                return new ServiceResultException($"Private key of the OPC UA own certificate with base subject name \"{BaseSubjectName}\" and sub-id \"{certificateSubId}\" is not available for certificate signing request.")
                    .SetErrorId("BriviNex.{B2F8062B}");
            }
        }

        // Prepare domain name list
        var domainNameList = domainNames.ToList();

        // Create signing request using own code (minimal changes from SDK code)
        byte[]? tempCertificateSigningRequest = null;
        exception = _performActionFunction.Invoke("CertificateFactoryUtilities.CreateSigningRequestBetter", () =>
        {
            tempCertificateSigningRequest = CertificateFactoryUtilities.CreateSigningRequestBetter((X509Certificate2) csrPkiCertificate, domainNameList);
        });
        if (exception is not null)
            return exception;

        // The out value is set only after the signing-request call has completed, which keeps it
        // null on every error path.
        certificateSigningRequest = tempCertificateSigningRequest;
        return null;
    }

    /// <summary>
    /// Replaces or creates the own certificate or pack for a sub-id. The steps run in order:
    /// presence check, password choice, removal of existing certificates, validation or creation,
    /// and password save. One notification reports the combined result.
    /// </summary>
    public Exception? CreateOwnCertificateOrCertificatePack(string certificateSubId, UANodeId? certificateTypeId,
        CertificateGenerationParameters certificateGenerationParameters, string newPrivateKeyPassword,
        bool setNewPassword, bool mustNotExist, bool updateTrustedPeerCertificates,
        StringCollection hostNames)
    {
        // Is an application own certificate present?
        ObjectUtilities.Ignore(HasOwnCertificateOrCertificatePack(certificateSubId, certificateTypeId, out bool present));
        if (mustNotExist && present)
        {
            return certificateTypeId is not null
                ? new CustomException($"Cannot create OPC UA application own certificate with base subject name \"{BaseSubjectName}\", sub-id \"{certificateSubId}\" and certificate type Id {certificateTypeId}, it is already present.")
                    .SetErrorId("BriviNex.{4AC8ABDD}")
                : new CustomException($"Cannot create OPC UA application own certificate pack with base subject name \"{BaseSubjectName}\" and sub-id \"{certificateSubId}\", it is already present.")
                    .SetErrorId("BriviNex.{869FC4E7}");
        }

        // Determines which password should be used for private key
        Exception? exception;
        // When no new password is to be set, the stored password, or "" when none is stored,
        // replaces the newPrivateKeyPassword argument and is used for the created key.
        if (!setNewPassword)
        {
            // Look for old password in an internal store
            exception = GetPrivateKeyPassword(certificateSubId, out newPrivateKeyPassword);
            if (exception is not null)
                return exception;
        }

        // Potentially remove existing certificates
        int ownCertificatesRemovedCount = 0;
        int trustedPeerCertificatesRemovedCount = 0;
        if (present)
        {
            // mustExist is true here, and the call uses the non-notifying overload, so the removal
            // is folded into the single notification at the end.
            exception = RemoveOwnCertificatesOrCertificatePack(certificateSubId, certificateTypeId, true,
                updateTrustedPeerCertificates, out ownCertificatesRemovedCount, out trustedPeerCertificatesRemovedCount);
        }

        // Validate or create the application instance certificate(s)
        exception = ValidateOrCreateOwnCertificateOrCertificatePack( certificateSubId, certificateTypeId,
            certificateGenerationParameters, newPrivateKeyPassword, updateTrustedPeerCertificates, hostNames);
        // A successful validate-or-create counts as a change to both the own certificates and the
        // trusted peers, whatever work the SDK actually did.
        var ownFlag = exception is null;

        // Sets the new password
        if (exception is null & setNewPassword)
        {
            exception = SetPrivateKeyPassword(certificateSubId, newPrivateKeyPassword);
        }

        // Notify about changes
        bool isChanged = ownFlag || ownCertificatesRemovedCount != 0;
        bool isTrustedPeerCertificateChanged = ownFlag || trustedPeerCertificatesRemovedCount != 0;
        if (isChanged || isTrustedPeerCertificateChanged)
        {
            NotifyCertificatesChanged(new(
                !isChanged ? new() : new([certificateSubId]),
                isTrustedPeerCertificateChanged,
                new()));
        }

        return exception;
    }

    /// <summary>
    /// Converts the toolkit type id to the SDK type and delegates to the private overload. A
    /// certificate that is not found gives a null pkiCertificate and a null return, not an error.
    /// </summary>
    public Exception? FindOwnCertificate(string certificateSubId, UANodeId? certificateTypeId,
        bool needPrivateKey, string privateKeyPassword, out IPkiCertificate? pkiCertificate)
    {
        pkiCertificate = null;

        Exception? exception;
        exception = UACertificateUtilities.ConvertCertificateTypeIdToSdkCertificateType(certificateTypeId, out var sdkCertificateType);
        if (exception is not null)
            return exception;

        // The private overload converts the SDK type back to a type id before searching, so the id
        // makes a round trip through the SDK representation.
        exception = FindOwnCertificate(certificateSubId, sdkCertificateType,
            needPrivateKey, privateKeyPassword, out var x509Certificate2);
        if (exception is not null)
            return exception;

        pkiCertificate = x509Certificate2 is not null ? new PkiCertificate(x509Certificate2) : null;
        return null;
    }

    /// <summary>
    /// Finds the own certificate by its configured identifier, unlocked with the given password,
    /// and then loads its private key. Not finding the certificate returns null with a null result.
    /// A certificate without a private key is reported as an error.
    /// </summary>
    public Exception? FindOwnCertificatePrivateKey(string certificateSubId, UANodeId? certificateTypeId,
        string privateKeyPassword, out IPkiCertificate? privateKeyPkiCertificate)
    {
        privateKeyPkiCertificate = null;

        Exception? exception;
        exception = UACertificateUtilities.GetOwnSdkCertificateIdentifier(_performActionFunction, _sdkApplicationConfiguration,
            certificateSubId, certificateTypeId, ApplicationState, out var sdkCertificateIdentifier);
        if (exception is not null)
            return exception;

        // The provider answers with the given password for this identifier. The same password is
        // passed again to LoadPrivateKey below.
        var passwordProvider = UACertificateUtilities.GetSingleCertificatePasswordProvider(sdkCertificateIdentifier,
            privateKeyPassword);

        exception = UACertificateUtilities.SdkCertificateIdentifierFind(_performActionFunction,
            sdkCertificateIdentifier, true, passwordProvider, out var x509Certificate2);
        if (exception is not null)
            return exception;
        if (x509Certificate2 is null)
            return null;
        if (!x509Certificate2.HasPrivateKey)
        {
            return new ServiceResultException("The OPC UA application own certificate has been found, but it has no private key.")
                .SetErrorId("BriviNex.{9669A704}");
        }

        X509Certificate2? tempPrivateKeyCertificate = null;

        // Load the private key for the certificate.
        string password = privateKeyPassword;
        exception = _performActionFunction.Invoke("CertificateIdentifier.LoadPrivateKey", () =>
        {
            // The task's Result is read synchronously, so the calling thread blocks until the key
            // has loaded. A task fault surfaces through the perform-action delegate.
            tempPrivateKeyCertificate = sdkCertificateIdentifier.LoadPrivateKey(password, null).Result;
        });
        if (exception is not null)
            return exception;
        privateKeyPkiCertificate = tempPrivateKeyCertificate is not null ? new PkiCertificate(tempPrivateKeyCertificate) : null;
        return null;
    }

    /// <summary>
    /// Returns the live configuration object held by this instance, so changes the caller makes to
    /// it act on this application.
    /// </summary>
    public Exception GetApplicationConfiguration(out Opc.Ua.ApplicationConfiguration sdkApplicationConfiguration)
    {
        sdkApplicationConfiguration = _sdkApplicationConfiguration;
        return null;
    }

    public Exception? GetApplicationStoreGroup(out IPkiApplicationStoreGroup pkiApplicationStoreGroup)
    {
        pkiApplicationStoreGroup = _getApplicationStoreGroupFunction.Invoke();
        return null;
    }

    /// <summary>
    /// Maps the argument to the type ids to operate on. null means the whole pack. A non-null id
    /// whose IsNull is set means the default type, which may itself be UANodeId.Null when the pack
    /// is empty. Any other id is used on its own.
    /// </summary>
    [NotNull, ItemNotNull]
    private IReadOnlyList<UANodeId> GetCertificateTypeIdList(UANodeId? certificateTypeId)
    {
        if (certificateTypeId is not null)
        {
            // A one-element list, so single-type requests run through the same loops as pack
            // requests.
            IReadOnlyList<UANodeId> certificateTypeIdList = [certificateTypeId.IsNull ? DefaultCertificateTypeId : certificateTypeId];
            return certificateTypeIdList;
        }
        else
        {
            IReadOnlyList<UANodeId> certificateTypeIdList = PackCertificateTypeIds;
            return certificateTypeIdList;
        }
    }

    public Exception GetEffectiveApplicationManifest(out IUAReadOnlyApplicationManifest effectiveApplicationManifest)
    {
        effectiveApplicationManifest = _toolkitApplicationManifest;
        return null;
    }

    public Exception GetEffectiveHostNames(StringCollection hostNames, out StringCollection effectiveHostNames)
    {
        effectiveHostNames = _getEffectiveHostNamesFunction.Invoke(hostNames);
        return null;
    }

    public Exception? GetCertificateSubjectName(string certificateSubId, out string? certificateSubjectName) =>
        UACertificateUtilities.GetExactCertificateSubjectName(_sdkApplicationConfiguration,
            certificateSubId, ApplicationState, out certificateSubjectName);

    /// <summary>
    /// A missing entry and an entry stored as "" both produce "". Callers cannot tell the two
    /// apart, and both lead to an unprotected key.
    /// </summary>
    public Exception? GetPrivateKeyPassword(string certificateSubId, out string privateKeyPassword)
    {
        var exception = _privateKeyPasswordGenericStore.TryGet(certificateSubId, out var present, out privateKeyPassword);
        if (exception is not null)
            return exception;
        if (!present)
            privateKeyPassword = "";
        return null;
    }

    /// <summary>
    /// Builds a GDS RegisteredApplication from the configuration. It requires that the application
    /// certificates share a single store path. The key-path properties are left null, so only store
    /// paths describe where the certificate lives.
    /// </summary>
    public Exception? GetRegisteredApplication(string certificateSubId, UANodeId? certificateTypeId,
        out Opc.Ua.Gds.Client.RegisteredApplication? sdkRegisteredApplication)
    {
        sdkRegisteredApplication = null;

        Exception? exception;
        exception = UACertificateUtilities.GetSingleSdkApplicationCertificateStorePath(_sdkApplicationConfiguration, out string? certificatesStorePath);
        if (exception is not null)
            return exception;

        CertificateIdentifier sdkOwnCertificateIdentifier;
        // Unlike most lookups in this class, this one passes null instead of ApplicationState to
        // the identifier lookup.
        exception = UACertificateUtilities.GetOwnSdkCertificateIdentifier(_performActionFunction, _sdkApplicationConfiguration,
            certificateSubId, certificateTypeId, null, out sdkOwnCertificateIdentifier);
        if (exception is not null)
            return exception;

        // Construct RegisteredApplication from the SecurityConfiguration qualified with the own certificate identifier
        var sdkSecurityConfiguration = _sdkApplicationConfiguration.SecurityConfiguration;
        sdkRegisteredApplication = new()
        {
            ApplicationName = _sdkApplicationConfiguration.ApplicationName,
            ApplicationUri = _sdkApplicationConfiguration.ApplicationUri,
            CertificatePrivateKeyPath = null,
            CertificatePublicKeyPath = null,
            CertificateSubjectName = sdkOwnCertificateIdentifier.SubjectName,
            CertificateStorePath = certificatesStorePath,
            IssuerListStorePath = sdkSecurityConfiguration.TrustedIssuerCertificates.StorePath,
            ProductUri = _sdkApplicationConfiguration.ProductUri,
            TrustListStorePath = sdkSecurityConfiguration.TrustedPeerCertificates.StorePath,
        };

        return null;
    }

    /// <summary>
    /// Builds an SDK SecuredApplication description from the configuration and the current own
    /// certificate. Full certificate lists, base addresses and security profiles are left empty.
    /// </summary>
    public Exception? GetSecuredApplication(string certificateSubId, UANodeId? certificateTypeId, out Opc.Ua.Security.SecuredApplication? sdkSecuredApplication)
    {
        // Copies only path, type and validation options. The SDK enum for validation options is
        // stored as its integer value.
        static Opc.Ua.Security.CertificateStoreIdentifier MakeSdkSecurityCertificateIdentifier(
            Opc.Ua.CertificateStoreIdentifier sdkCertificateStoreIdentifier)
        {
            return new()
            {
                StorePath = sdkCertificateStoreIdentifier.StorePath,
                StoreType = sdkCertificateStoreIdentifier.StoreType,
                ValidationOptions = (int)sdkCertificateStoreIdentifier.ValidationOptions,
            };
        }

        sdkSecuredApplication = null;

        string configurationMode = "about:invalid";
        string productName = _sdkApplicationConfiguration.ApplicationName;
        var executableFile = _getApplicationExecutableFileFunction.Invoke();

        var sdkSecurityConfiguration = _sdkApplicationConfiguration.SecurityConfiguration;

        Exception? exception;
        CertificateIdentifier sdkCertificateIdentifier;
        exception = UACertificateUtilities.GetOwnSdkCertificateIdentifier(_performActionFunction, _sdkApplicationConfiguration,
            certificateSubId, certificateTypeId, ApplicationState, out sdkCertificateIdentifier);
        if (exception is not null)
            return exception;

        IPkiCertificate? ownPkiCertificate;
        // The own certificate is looked up without a private key. If it is missing,
        // ApplicationCertificate stays null and the method still succeeds.
        exception = FindOwnCertificate(certificateSubId, certificateTypeId, false, "", out ownPkiCertificate);
        if (exception is not null)
            return exception;

        Opc.Ua.Security.CertificateIdentifier applicationCertificate = null;
        if (ownPkiCertificate is not null)
        {
            applicationCertificate = new()
            {
                StorePath = sdkCertificateIdentifier.StorePath,
                StoreType = sdkCertificateIdentifier.StoreType,
                SubjectName = ownPkiCertificate.SafeGetSubject(),
                Thumbprint = ownPkiCertificate.SafeGetThumbprint(),
            };
        }

        Opc.Ua.Security.CertificateStoreIdentifier trustedPeerCertificates = MakeSdkSecurityCertificateIdentifier(sdkSecurityConfiguration.TrustedPeerCertificates);
        Opc.Ua.Security.CertificateStoreIdentifier issuerCertificateStore = MakeSdkSecurityCertificateIdentifier(sdkSecurityConfiguration.TrustedIssuerCertificates);
        Opc.Ua.Security.CertificateStoreIdentifier rejectedCertificateStore = MakeSdkSecurityCertificateIdentifier(sdkSecurityConfiguration.RejectedCertificateStore);

        Opc.Ua.Security.SecuredApplication sdkSecuredApplication2 = new()
        {
            ApplicationName = _sdkApplicationConfiguration.ApplicationName,
            ApplicationUri = _sdkApplicationConfiguration.ApplicationUri,
            ApplicationType = _sdkApplicationConfiguration.ApplicationType,
            ProductName = productName,
            ConfigurationMode = configurationMode,
            LastExportTime = DateTime.Now,
            ConfigurationFile = string.Empty,
            ExecutableFile = executableFile,
            ApplicationCertificate = applicationCertificate,
            TrustedCertificateStore = trustedPeerCertificates,
            TrustedCertificates = null, // Normally, full certificates are not returned
            IssuerCertificateStore = issuerCertificateStore,
            IssuerCertificates = null, // Normally, full certificates are not returned
            RejectedCertificatesStore = rejectedCertificateStore,
            BaseAddresses = new Opc.Ua.Security.ListOfBaseAddresses(),
            SecurityProfiles = new Opc.Ua.Security.ListOfSecurityProfiles(),
        };
        sdkSecuredApplication = sdkSecuredApplication2;
        return null;
    }

    /// <summary>
    /// Reports true only when every requested type has an own certificate. The first missing type
    /// returns false at once, and a lookup error returns with the flag false. When the type list is
    /// empty the loop does not run and the result is true.
    /// </summary>
    public Exception? HasOwnCertificateOrCertificatePack(string certificateSubId, UANodeId? certificateTypeId, out bool hasOwnCertificate)
    {
        var certificateTypeIdList = GetCertificateTypeIdList(certificateTypeId);
        hasOwnCertificate = false;
        foreach (var certificateTypeIdElement in certificateTypeIdList)
        {
            var exception = FindOwnCertificate(certificateSubId, certificateTypeIdElement, false, "", out var pkiCertificate);
            if (exception is not null)
                return exception;
            if (pkiCertificate is null)
                return null;
        }
        hasOwnCertificate = true;
        return null;
    }

    public Exception? ListCertificateSubIds(out StringSet certificateSubIdSet)
    {
        // The pattern "*" selects every sub-id that the private overload finds.
        return ListCertificateSubIds("*", out certificateSubIdSet);
    }

    /// <summary>
    /// isProtected is derived from the new password alone: non-empty means protected. It is not
    /// taken from the per-type results. Each type is processed even after another has failed, and
    /// the errors are merged.
    /// </summary>
    public Exception? ProtectOrUnprotectOwnCertificateOrCertificatePack(string certificateSubId, UANodeId? certificateTypeId, string newPrivateKeyPassword, out bool isProtected)
    {
        var certificateTypeIdList = GetCertificateTypeIdList(certificateTypeId);
        isProtected = !string.IsNullOrEmpty(newPrivateKeyPassword);

        List<Exception> exceptionList = [];
        foreach (var certificateTypeIdElement in certificateTypeIdList)
        {
            var exception = ProtectOrUnprotectOwnCertificate(certificateSubId, certificateTypeIdElement, newPrivateKeyPassword, out bool protectionChanged);
            if (exception is not null)
                exceptionList.Add(exception);
        }

        return ExceptionUtilities.NoneOrSingleOrAggregate(exceptionList);
    }

    /// <summary>
    /// Runs the removal and sends one notification when anything was removed. The own-sub-id set
    /// holds the pattern string itself, for example "*", not the sub-ids that were matched.
    /// </summary>
    public Exception? RemoveOwnCertificatesOrCertificatePack(string certificateSubIdPattern, UANodeId? certificateTypeId,
        bool mustExist, bool updateTrustedPeerCertificates,
        out int certificatesRemovedCount)
    {
        var exception = RemoveOwnCertificatesOrCertificatePack(certificateSubIdPattern, certificateTypeId,
            mustExist, updateTrustedPeerCertificates, out certificatesRemovedCount, out var trustedPeerCertificatesRemovedCount);
        if (certificatesRemovedCount != 0 || trustedPeerCertificatesRemovedCount != 0)
        {
            NotifyCertificatesChanged(new(
                certificatesRemovedCount != 0 ? new StringSet() { certificateSubIdPattern } : new(),
                trustedPeerCertificatesRemovedCount != 0,
                new()));
        }
        return exception;
    }

    /// <summary>
    /// The notification is sent only when the store removal succeeded, and only the password sub-id
    /// set names the sub-id.
    /// </summary>
    public Exception? RemovePrivateKeyPassword(string certificateSubId)
    {
        var exception = _privateKeyPasswordGenericStore.Remove(certificateSubId);
        if (exception is null)
        {
            NotifyCertificatesChanged(new(new(),
                false,
                new() { certificateSubId }));
        }

        return exception;
    }

    /// <summary>
    /// On success the sub-id is reported as a password change. Neither the own-certificate set nor
    /// the trusted-peer flag is touched.
    /// </summary>
    public Exception? SetPrivateKeyPassword(string certificateSubId, string privateKeyPassword)
    {
        var exception = _privateKeyPasswordGenericStore.TrySet(certificateSubId, privateKeyPassword);
        if (exception is null)
        {
            NotifyCertificatesChanged(new(new(),
                false,
                new() { certificateSubId }));
        }

        return exception;
    }

    /// <summary>
    /// Runs the private SetOwnCertificate and notifies with its affected flags even when it
    /// returned an error. Changes made before a failure point are therefore still reported.
    /// </summary>
    public Exception? SetOwnCertificate(string certificateSubId, UANodeId? certificateTypeId,
        IPkiCertificate certificate, string privateKeyFormat, byte[]? formattedPrivateKey,
        string oldPrivateKeyPassword, string newPrivateKeyPassword,
        bool updateTrustedPeerCertificates, bool allowSubjectNameRemapping)
    {
        var exception = SetOwnCertificate(certificateSubId, certificateTypeId,
            certificate, privateKeyFormat, formattedPrivateKey, oldPrivateKeyPassword, newPrivateKeyPassword,
            updateTrustedPeerCertificates, allowSubjectNameRemapping,
            out var ownCertificatesAffected, out var trustedPeerCertificatesAffected);
        if (ownCertificatesAffected | trustedPeerCertificatesAffected)
        {
            NotifyCertificatesChanged(new(
                !ownCertificatesAffected ? new() : new([certificateSubId]),
                trustedPeerCertificatesAffected,
                new()));
        }

        return exception;
    }

    public Exception? ValidateOwnCertificateOrCertificatePack(string certificateSubId, UANodeId? certificateTypeId,
        CertificateGenerationParameters certificateGenerationParameters)
    {
        // Look for old password in an internal store
        Exception? exception = GetPrivateKeyPassword(certificateSubId, out string privateKeyPassword);
        if (exception is not null)
            return exception;

        // Is an application own certificate present?
        ObjectUtilities.Ignore(HasOwnCertificateOrCertificatePack(certificateSubId, certificateTypeId, out bool present));
        if (!present)
        {
            return certificateTypeId is not null
                ? new CustomException($"OPC UA application own certificate with base subject name \"{BaseSubjectName}\", sub-id \"{certificateSubId}\" and certificate type Id {certificateTypeId} was not present for validation.")
                    .SetErrorId("BriviNex.{BEBEA94A}")
                : new CustomException($"OPC UA application own certificate pack with base subject name \"{BaseSubjectName}\" and sub-id \"{certificateSubId}\" was not present for validation.")
                    .SetErrorId("BriviNex.{F2052D54}");
        }

        // Validate the application instance certificate(s)
        exception = ValidateOrCreateOwnCertificateOrCertificatePack( certificateSubId, certificateTypeId,
            certificateGenerationParameters, privateKeyPassword, false, new());

        return exception;
    }

    /// <summary>
    /// NonSerialized on the backing field keeps subscribers out of any serialized form of this
    /// object.
    /// </summary>
    [field: NonSerialized]
    public event UACertificatesChangedEventHandler? CertificatesChanged;

    protected override void OnCertificatesChanged(UACertificatesChangedEventArgs e)
    {
        CertificatesChanged?.Invoke(this, e);
    }

    #endregion
    #region Private methods

    /// <summary>
    /// Read from the configuration on each access. It appears only in error messages.
    /// </summary>
    [NotNull]
    private string BaseSubjectName => _sdkApplicationConfiguration.GetCertificateBaseSubjectName();

    /// <summary>
    /// Opens the store named by the path string and adds each certificate whose thumbprint is not
    /// already present. It then adds every CRL without checking for duplicates. Per-item failures
    /// are collected, and the store is disposed in the finally block whether or not it opened.
    /// </summary>
    [CanBeNull]
    private Exception? AddCertificatesAndCrls([NotNull] string certificateStorePath,
        [NotNull, ItemNotNull] PkiCertificateCollection certificateCollection, [NotNull] IEnumerable<X509Crl> crls,
        out int certificatesAddedCount, out int crlsAddedCount)
    {
        certificatesAddedCount = 0;
        crlsAddedCount = 0;

        // Open the store
        var sdkCertificateStoreIdentifier = new Opc.Ua.CertificateStoreIdentifier();
        // UpdateFrom fills the identifier from the path string, so one string selects both the
        // store type and its location.
        sdkCertificateStoreIdentifier.UpdateFrom(certificateStorePath);
        Opc.Ua.ICertificateStore? sdkStore = null;
        try
        {
            var exception = _performActionFunction.Invoke("CertificateStoreIdentifier.OpenStore", () =>
            {
                sdkStore = sdkCertificateStoreIdentifier.OpenStore();
            });
            if (exception is not null)
                return exception;

            // Adding the certificates and CRLs
            List<Exception> exceptionList = [];

            // Certificates
            foreach (var certificate in certificateCollection)
            {
                X509Certificate2Collection? tempCertificateCollection = null;
                exception = _performActionFunction.Invoke("ICertificateStore.FindByThumbprint", () =>
                {
#pragma warning disable CS8602
#pragma warning disable CS8603
                    // Looks up by thumbprint, and an empty result means the certificate is
                    // missing. An existing certificate is not replaced, so its stored private key
                    // is kept.
                    tempCertificateCollection = sdkStore.FindByThumbprint(certificate.SafeGetThumbprint()).Result;
#pragma warning restore CS8602
#pragma warning restore CS8603
                });

                if (exception is not null)
                {
                    exceptionList.Add(exception);
                }
                else if (tempCertificateCollection.Count == 0)
                {
                    exception = _performActionFunction.Invoke("ICertificateStore.Add", () =>
                    {
                        // The store receives a new X509Certificate2 built from the given one,
                        // rather than the caller's instance.
                        sdkStore.Add(new X509Certificate2((X509Certificate2)certificate));
                    });
                    if (exception is not null)
                        exceptionList.Add(exception);
                    ++certificatesAddedCount;
                }
            }

            // CRLs
            foreach (var crl in crls)
            {
                exception = _performActionFunction.Invoke("ICertificateStore.AddCRL", () =>
                {
                    // Each CRL is rebuilt from its raw DER bytes into the SDK's own CRL type
                    // before it is added.
                    sdkStore.AddCRL(new Opc.Ua.Security.Certificates.X509CRL(crl.RawData));
                });
                if (exception is not null)
                    exceptionList.Add(exception);
                ++crlsAddedCount;
            }

            // Return
            return ExceptionUtilities.NoneOrSingleOrAggregate(exceptionList);
        }
        finally
        {
            sdkStore?.Dispose();
        }
    }

    /// <summary>
    /// Adds the certificate to the configured trusted-peer store unless its thumbprint is already
    /// there. A lookup error does not stop the add, because only a successful lookup that found the
    /// certificate returns early.
    /// </summary>
    [CanBeNull]
    private Exception? AddCertificateToTrustedPeers([NotNull] X509Certificate2 x509Certificate2, out bool certificateAdded)
    {
        certificateAdded = false;

        // First, check if it already exists.
        var exception = HasTrustedPeersCertificate(_sdkSecurityConfiguration.TrustedPeerCertificates, x509Certificate2, out bool result);
        if (exception is null && result)
            return null;

        // Perform the add operation only if it has been determined that the certificate is not there yet.
        // This avoids replacing the private key of the expected certificate by a read-only certificate with public key only.

        // Using the SDK shim. It mitigates the problem that the SDK ApplicationInstance.AddToTrustedStoreAsync
        // replaces the certificate with private key in the LocalMachine/My store with the read-only certificate from the LocalMachine/RejectedCertificates directory.
        var sdkApplicationConfiguration = new Opc.Ua.ApplicationConfiguration() {SecurityConfiguration = _sdkSecurityConfiguration};
        exception = _performActionFunction.Invoke("ApplicationInstance.AddToTrustedStoreAsync", () =>
        {
            // Wait blocks until the asynchronous add finishes. Any fault surfaces through the
            // perform-action delegate, and certificateAdded then stays false.
            ApplicationInstanceShim.AddToTrustedStoreAsync(sdkApplicationConfiguration, x509Certificate2, default).Wait();
        });
        if (exception is not null)
            return exception;

        certificateAdded = true;
        return null;
    }

    /// <summary>
    /// Runs when the application state finishes loading. It derives the subject name for the
    /// default sub-id "" and rewrites each configured identifier whose subject differs, so the SDK
    /// searches the store by that subject.
    /// </summary>
    private void ApplicationStateOnLoaded([NotNull] object sender, [NotNull] EventArgs e)
    {
        // Potentially replace the subject name in certificate identifier in the initial SDK ApplicationConfiguration
        // by subject name derived from the default certificate sub-id in the application state.

        // Get default certificate subject name referenced in application configuration
        if(!ApplicationState.TryGetCertificateSubjectName("", out var newDefaultCertificateSubjectName))
        {
            if (UACertificateUtilities.GetCertificateRequestedSubjectName(_sdkApplicationConfiguration, "", out var requestedSubjectName)
                is not null)
                return;
            newDefaultCertificateSubjectName = requestedSubjectName;
        }

        TransformSdkApplicationCertificates(_sdkSecurityConfiguration, identifier =>
        {
            // Only the listed properties are copied into the new identifier. Certificate,
            // Thumbprint and RawData are left at their defaults, so the certificate is looked up
            // again by the new subject name.
            if (newDefaultCertificateSubjectName != identifier.SubjectName)
            {
                return new()
                {
                    CertificateType = identifier.CertificateType,
                    StorePath = identifier.StorePath,
                    StoreType = identifier.StoreType,
                    SubjectName = newDefaultCertificateSubjectName,
                    ValidationOptions = identifier.ValidationOptions,
                };
            }

            return identifier;
        });
    }

    /// <summary>
    /// Finds the own certificate of one type and adds it to the trusted-peer store. A certificate
    /// that is not found is an error here, unlike in FindOwnCertificate, where it gives a null
    /// result.
    /// </summary>
    [CanBeNull]
    private Exception? AssureOwnTrustedPeersCertificate([NotNull] string certificateSubId, [NotNull] UANodeId certificateTypeId, out bool certificateAdded)
    {
        certificateAdded = false;

        // Find corresponding own certificate
        Exception? exception;
        exception = UACertificateUtilities.ConvertCertificateTypeIdToSdkCertificateType(certificateTypeId, out var sdkCertificateType);
        if (exception is not null)
            return exception;

        // A lookup error is returned, and a certificate that was not found produces an error as
        // well.
        exception = FindOwnCertificate(certificateSubId, sdkCertificateType, false, "", out var x509Certificate2);
        if (exception is not null)
            return exception;
        if (x509Certificate2 is null)
        {
            return new CustomException($"Cannot assure presence of the own certificate in trusted peers certificate store, because the own certificate with sub-id \"{certificateSubId}\" has not been found.")
                .SetErrorId("BriviNex.{A4866C49}");
        }

        // Add to the trusted peers store
        exception = AddCertificateToTrustedPeers(x509Certificate2, out certificateAdded);
        return exception;
    }

    /// <summary>
    /// Combines a public certificate with a key supplied in some format. The exact string "PEM"
    /// selects PKCS#1 RSA key parsing. Any other value, including "pem", treats the bytes as a
    /// PKCS#12 blob opened with the password.
    /// </summary>
    [CanBeNull]
    private Exception? CreateCertificateWithPrivateKey([NotNull] IPkiCertificate certificateNoPrivateKey, [NotNull] string privateKeyFormat,
        [NotNull] byte[] formattedPrivateKey, [NotNull] string privateKeyPassword, [CanBeNull] out X509Certificate2? certificate)
    {
        certificate = null;

        if (privateKeyFormat == "PEM")
        {
            // Convert bytes to the PEM string.
            var exception = Encoding.UTF8.TryGetString(formattedPrivateKey, out var pem);
            if (exception is not null)
            {
                return new CustomException($"Creating OPC UA certificate with private key: An error occurred converting the PEM formatted private key ({formattedPrivateKey.Length} bytes) to a string.", exception)
                    .SetErrorId("BriviNex.{8C04DDA9}");
            }

            // If the key information is encrypted, the encryption password will be provided.
            if (!string.IsNullOrEmpty(privateKeyPassword))
            {
                return new NotImplementedException("Creating OPC UA certificate with password-protected private key in PEM format is not implemented.")
                    .SetErrorId("BriviNex.{63AE3466}");
            }

            // Get private key bytes from the PEM string
            exception = CryptographyUtilities.TryGetBytesFromPem(pem, "RSA PRIVATE KEY", out var privateKey);
            if (exception is not null)
            {
                return new CustomException($"Creating OPC UA certificate with private key: Cannot get section \"{"RSA PRIVATE KEY"}\" from the PEM string (length: {pem.Length}).", exception)
                    .SetErrorId("BriviNex.{70E29C8C}");
            }

            // Create RSA key pair instance
            using (var rsa = RSA.Create())
            {
                int bytesRead;
                exception = rsa.TryImportRSAPrivateKey(privateKey, out bytesRead);
                if (exception is not null)
                {
                    return new CustomException("Creating OPC UA certificate with private key: Error importing public/private keypair from a PKCS#1 RSAPrivateKey structure after decryption (PKCS#1 RSAPrivateKey structure in the ASN.1-BER encoding was expected).", exception)
                        .SetErrorId("BriviNex.{963E78E3}");
                }

                // Attaching the key to the certificate fails if the key does not match the
                // certificate's public key.
                exception = ((X509Certificate2) certificateNoPrivateKey).TryCopyWithPrivateKey(rsa, out certificate);
                if (exception is not null)
                {
                    return new CustomException("Creating OPC UA certificate with private key: Error generating a new RSA certificate by combining a private key with the public key of an RSA certificate.", exception)
                        .SetErrorId("BriviNex.{707FD51F}");
                }
            }
        }
        else
        {
            // An empty buffer is rejected up front, so the loader is never given zero bytes.
            if (formattedPrivateKey.Length == 0)
            {
                return new CustomException("Creating OPC UA certificate with private key: X.509 certificate raw data must not be empty.")
                    .SetErrorId("BriviNex.{FF04B1B1}");
            }

            // Exportable lets the key be exported again later, as the store add and the copy steps
            // may require.
            var exception = X509Certificate2Utilities.TryNew(formattedPrivateKey, privateKeyPassword,
                X509KeyStorageFlags.Exportable, out certificate);
            if (exception is not null)
            {
                var customException = new CustomException("Creating OPC UA certificate with private key: Error creating an X.509 certificate from a raw data array.", exception)
                    .SetErrorId("BriviNex.{8E0813D0}");
                // Extra hints are added only for cryptographic failures. The hint about a PFX
                // without certificates depends on the runtime's exact message text.
                if (exception is CryptographicException)
                {
                    if (privateKeyFormat == "PFX")
                    {
                        customException.AddDetail("A certificate in PKCS12 (PFX) format was expected.");
                        if (exception.Message == "The provided PFX data contains no certificates.")
                        {
                            customException.AddDetail("It is possible that the file contains only the private key, without the certificate. Opening such PFX files is not supported in .NET.");
                        }
                    }
                    else
                    {
                        customException.AddDetail($"This can be due to unrecognized format of the private key (\"{privateKeyFormat}\"). A certificate in PKCS12 (PFX) format is expected.");
                    }
                }
                return customException;
            }
        }

        // Success if we get here
        return null;
    }

    /// <summary>
    /// Converts the SDK type back to a toolkit id and searches through the shared utility, using
    /// ApplicationState for any subject mapping. The result stays null when nothing matched.
    /// </summary>
    [CanBeNull]
    private Exception? FindOwnCertificate([NotNull] string certificateSubId, [CanBeNull] NodeId sdkCertificateType, bool needPrivateKey,
        [NotNull] string privateKeyPassword, out X509Certificate2? x509Certificate2)
    {
        var certificateTypeId = UACertificateUtilities.ConvertSdkCertificateTypeToCertificateTypeId(sdkCertificateType);
        return UACertificateUtilities.FindOwnCertificate(_performActionFunction, _sdkApplicationConfiguration,
            certificateSubId, certificateTypeId, needPrivateKey, privateKeyPassword, ApplicationState, out x509Certificate2);
    }

    /// <summary>
    /// Resolves the identifier that the own certificate would have in the trusted-peer store and
    /// searches it without a private key or password provider.
    /// </summary>
    [CanBeNull]
    private Exception? GetOwnTrustedPeersCertificate([NotNull] string certificateSubId, [NotNull] UANodeId certificateTypeId, out X509Certificate2? x509Certificate2)
    {
        x509Certificate2 = null;

        Exception? exception;
        exception = UACertificateUtilities.GetOwnTrustedPeersSdkCertificateIdentifier(_performActionFunction, _sdkApplicationConfiguration,
            certificateSubId, certificateTypeId, ApplicationState, out var sdkCertificateIdentifier);
        if (exception is not null)
            return exception;

        exception = UACertificateUtilities.SdkCertificateIdentifierFind(_performActionFunction,
            sdkCertificateIdentifier, false, null, out var foundCertificate);
        if (exception is not null)
            return exception;

        x509Certificate2 = foundCertificate;
        return null;
    }

    /// <summary>
    /// Opens the trusted-peer store and sets result to true when any certificate there has the same
    /// thumbprint. The store is disposed in the finally block, including when opening it failed.
    /// </summary>
    [CanBeNull]
    private Exception? HasTrustedPeersCertificate([NotNull] CertificateTrustList sdkTrustedPeerCertificates, [NotNull] X509Certificate2 x509Certificate2, out bool result)
    {
        result = false;

        // Open the store
        Opc.Ua.ICertificateStore? sdkStore = null;
        try
        {
            var exception = _performActionFunction.Invoke("CertificateTrustList.OpenStore", () =>
            {
                sdkStore = sdkTrustedPeerCertificates.OpenStore();
            });
            if (exception is not null)
                return exception;

            // A null store without an exception is reported as a missing store, so the lookup
            // below always has a store to search.
            if (sdkStore is null)
            {
                return new CustomException($"Certificate store for finding OPC UA trusted peer certificate with thumbprint \"{x509Certificate2.Thumbprint}\" was not found.")
                    .SetErrorId("BriviNex.{3B6F95BA}");
            }

            // Find the certificate in the store.
            X509Certificate2Collection? tempCertificateCollection = null;
            exception = _performActionFunction.Invoke("ICertificateStore.FindByThumbprint", () =>
            {
#pragma warning disable CS8602
#pragma warning disable CS8603
                tempCertificateCollection = sdkStore.FindByThumbprint(x509Certificate2.Thumbprint).Result;
#pragma warning restore CS8602
#pragma warning restore CS8603
            });
            if (exception is not null)
                return exception;
            result = tempCertificateCollection.Count != 0;
            return null;
        }
        finally
        {
            sdkStore?.Dispose();
        }
    }

    /// <summary>
    /// Runs validate-or-create for each type id in turn. A failing type does not prevent the later
    /// ones, and all errors are merged at the end.
    /// </summary>
    [CanBeNull]
    private Exception? InnerValidateOrCreateOwnCertificateList([NotNull] string certificateSubId,
        [NotNull, ItemNotNull] IReadOnlyList<UANodeId> certificateTypeIdList,
        [NotNull] CertificateGenerationParameters certificateGenerationParameters, [NotNull] string privateKeyPassword,
        bool updateTrustedPeerCertificates, [CanBeNull] [ItemNotNull] StringCollection hostNames)
    {
        List<Exception> exceptionList = [];
        foreach (var certificateTypeId in certificateTypeIdList)
        {
            Exception? exception = InnerValidateOrCreateOwnCertificate(certificateSubId, certificateTypeId,
                certificateGenerationParameters, privateKeyPassword, updateTrustedPeerCertificates, hostNames);
            if (exception is not null)
                exceptionList.Add(exception);
        }

        return ExceptionUtilities.NoneOrSingleOrAggregate(exceptionList);
    }

    /// <param name="hostNames">
    /// <para>
    /// Desirable host name element to be listed in the OPC UA application instance certificate.
    /// </para>
    /// <para>
    /// If multiple host names are given, they will all appear in the certificate, but the first one
    /// may get special handling as the <i>common name</i>.
    /// </para>
    /// </param>
    [CanBeNull]
    private Exception? InnerValidateOrCreateOwnCertificate([NotNull] string certificateSubId, [NotNull] UANodeId certificateTypeId,
        [NotNull] CertificateGenerationParameters certificateGenerationParameters, [NotNull] string privateKeyPassword,
        bool updateTrustedPeerCertificates, [CanBeNull] [ItemNotNull] StringCollection hostNames)
    {
        // Rejects unsupported type ids and an invalid application URI before any store is opened.
        // A null URI is tested as "", so it fails the check.
        if (!UACertificateUtilities.IsCertificateTypeIdSupported(certificateTypeId))
        {
            return new CustomException($"Cannot validate or create own certificate with unsupported certificate type Id {certificateTypeId}.")
                .SetErrorId("BriviNex.{F43CC3C3}");
        }

        if (!UriUtilities.IsValid(_sdkApplicationConfiguration.ApplicationUri ?? ""))
        {
            return new CustomException($"The own certificate for OPC UA application cannot be created or validated, because the configured application URI is not valid: \"{_sdkApplicationConfiguration.ApplicationUri}\".")
                .SetErrorId("BriviNex.{99D1C164}");
        }

        // Set up state
        Exception? exception;
        CertificateIdentifier sdkCertificateIdentifier;
        exception = UACertificateUtilities.GetOwnSdkCertificateIdentifier(_performActionFunction, _sdkApplicationConfiguration,
            certificateSubId, certificateTypeId, ApplicationState, out sdkCertificateIdentifier);
        if (exception is not null)
            return exception;

        // The local configuration lists only this one identifier, so the SDK check covers just
        // this sub-id and type, not every configured certificate.
        var sdkCertificateIdentifiers = new CertificateIdentifierCollection();
        sdkCertificateIdentifiers.Add(sdkCertificateIdentifier);

        Opc.Ua.ICertificatePasswordProvider sdkPasswordProvider =
            UACertificateUtilities.GetSingleCertificatePasswordProvider(sdkCertificateIdentifier, privateKeyPassword);

        var sdkMinimumCertificateKeySize = UACertificateUtilities.GetSdkMinimumCertificateKeySize(certificateGenerationParameters);
        var sdkDiscoveryUriStrings = _sdkApplicationConfiguration.GetDiscoveryUriStrings();

        // Prepare a copy of the application configuration so that the permanent one does not get changed
        var localApplicationConfiguration = (ApplicationConfiguration)ObjectExtension.MemberwiseClone(_sdkApplicationConfiguration);
        var localSecurityConfiguration = (SecurityConfiguration)ObjectExtension.MemberwiseClone(_sdkSecurityConfiguration);
        localApplicationConfiguration.SecurityConfiguration = localSecurityConfiguration;
        // This flag lets the SDK add a created or validated certificate to the trusted-peer store
        // when the caller asked for it.
        localSecurityConfiguration.AddAppCertToTrustedStore = updateTrustedPeerCertificates;
        localSecurityConfiguration.SetApplicationCertificates(sdkCertificateIdentifiers);
        localSecurityConfiguration.CertificatePasswordProvider = sdkPasswordProvider;
        localSecurityConfiguration.MinimumCertificateKeySize = sdkMinimumCertificateKeySize;

        // If hostnames are specified, replace the URL in base addresses with the hostnames.
        if (hostNames is not null)
        {
            var originalServerConfiguration = _sdkApplicationConfiguration.ServerConfiguration;
            // The server section is cloned when it exists and created when it does not. The base
            // addresses computed from the host names therefore never reach the permanent
            // configuration.
            var sdkServerConfiguration = (originalServerConfiguration is not null
                                             ? (ServerConfiguration)ObjectExtension.MemberwiseClone(originalServerConfiguration)
                                             : null)
                                         ?? new ServerConfiguration();
            localApplicationConfiguration.ServerConfiguration = sdkServerConfiguration;
            UAClientServerEngineBase.SetupSdkBaseAndAlternateAddresses(new StringCollection(), sdkDiscoveryUriStrings, hostNames, "",
                false, false, false, false,
                sdkServerConfiguration);
        }

        // Create ApplicationInstance
        var sdkApplicationInstance = new ApplicationInstance(localApplicationConfiguration)
        {
            ApplicationType = _sdkApplicationConfiguration.ApplicationType,
            ApplicationName = _sdkApplicationConfiguration.ApplicationName
        };
        // Without user interaction, the SDK is asked to check silently rather than prompt.
        bool checkSilently = !certificateGenerationParameters.AllowUserInteraction;
        var certificateLifeTimeInMonths = certificateGenerationParameters.GetLifetimeInMonthsFrom(DateTime.UtcNow);
        ushort sdkLifeTimeInMonths;
        // The lifetime is clamped to the range of ushort. For example, 24 months stays 24, while
        // 70000 months becomes 65535.
        if (certificateLifeTimeInMonths <= ushort.MaxValue)
            sdkLifeTimeInMonths = (ushort)certificateLifeTimeInMonths;
        else
            sdkLifeTimeInMonths = ushort.MaxValue;

        // Perform the operation that checks or creates the new certificate
        exception = _performActionFunction.Invoke("ApplicationInstance.CheckApplicationInstanceCertificates", () =>
        {
            // Wait blocks until the check or creation has finished. The call runs inside the
            // timeout-guarded action set up by ValidateOrCreateOwnCertificateOrCertificatePack.
            sdkApplicationInstance.CheckApplicationInstanceCertificates(checkSilently, sdkLifeTimeInMonths).Wait();
        });

        // Post-process exception
        if (exception is not null)
        {
            // Only the validation-failed engine error is analysed further. The type of its inner
            // exception decides which details are added, or whether the exception is replaced.
            if (exception is UAEngineException uaEngineException && uaEngineException.ErrorCode == UAComErrorCode.EasyUaApplicationInstanceCertificateValidationFailed)
            {
                var innerException = uaEngineException.InnerException;
                switch (innerException)
                {
                    case ArgumentException argumentException:
                    {
                        // The detail about the maximum key size is added only when the configured
                        // minimum exceeds the SDK's RSA maximum, which would explain the argument
                        // error.
                        if (sdkMinimumCertificateKeySize > Opc.Ua.Security.Certificates.X509Defaults.RSAKeySizeMax)
                        {
                            argumentException.AddDetail(
                                $"The minimum key size cannot exceed {Opc.Ua.Security.Certificates.X509Defaults.RSAKeySizeMax}.");
                        }

                        break;
                    }

                    case UAServiceException uaServiceException:
                        // Passed by ref, so the call may replace the exception with a more
                        // specific one. The final detail below is then added to the replacement.
                        PostProcessServiceExceptionFromCheckApplicationInstanceCertificate(
                            certificateSubId, certificateTypeId,
                            certificateGenerationParameters, privateKeyPassword, hostNames,
                            uaServiceException, uaEngineException, ref exception);
                        break;

                    case UnauthorizedAccessException unauthorizedAccessException:
                        unauthorizedAccessException.AddDetail(
                            "For saving the created application instance certificate into the store, administrator permissions are usually required.");
                        // On Windows, the name of the current process identity is added to help
                        // with permission problems. It may be printed empty when no identity is
                        // available.
                        if (RuntimeInformationUtilities.OSPlatformIsWindows)
                        {
                            var windowsIdentity = WindowsIdentityUtilities.SafeGetCurrent();
                            var identityName = windowsIdentity is not null ? ClaimsIdentityUtilities.SafeGetName(windowsIdentity) : null;
                            unauthorizedAccessException.AddDetail($"The Windows logon name of the identity the process runs with is \"{identityName}\".");
                        }

                        break;
                }
            }
            // This detail is added to every failure, including replaced exceptions and those whose
            // inner type matched no case.
            exception.AddDetail(
                $"The error occurred while creating or checking the application instance certificate for application type: {sdkApplicationInstance.ApplicationType}. Check event log entries for errors and warnings.");
        }
        return exception;
    }

    /// <summary>
    /// Collects the sub-ids that match the pattern from two sources: certificates in the own store
    /// whose common name parses to the application's base name, and the keys of ApplicationState's
    /// subject-name mappings.
    /// </summary>
    [CanBeNull]
    private Exception? ListCertificateSubIds([NotNull] string certificateSubIdPattern,
        [CanBeNull] [ItemNotNull] out StringSet? certificateSubIdSet)
    {
        certificateSubIdSet = null;

        Exception? exception;
        // The application's certificate subject must be unique and must contain a common name.
        // That common name is compared below with the base name parsed from each stored
        // certificate.
        exception = UACertificateUtilities.GetSingleSdkApplicationCertificateSubjectName(_sdkApplicationConfiguration,
            out var ownSubjectName);
        if (exception is not null)
            return exception;
        var ownCommonName = X500DistinguishedNameUtilities.FindCommonName((ownSubjectName ?? ""));
        if (string.IsNullOrEmpty(ownCommonName))
        {
            return new CustomException($"Cannot list OPC UA certificates as the common name is missing from the subject: \"{ownSubjectName}\".")
                .SetErrorId("BriviNex.{F295BAA7}");
        }

        exception = UACertificateUtilities.GetSingleSdkApplicationCertificateStorePath(_sdkApplicationConfiguration,
            out string? certificatesStorePath);
        if (exception is not null)
            return exception;

        // We will open a store using one of the CertificateIdentifiers.StorePath values.
        // Typically, the certificate stores for different certificate types are the same (at
        // least they were in the time of implementing this code).
        CertificateIdentifierCollection ownSdkCertificateIdentifierCollection = _sdkSecurityConfiguration.GetApplicationCertificates();
        // Only the first configured identifier is used to open the store, so this relies on all
        // types sharing that store. It requires the collection to have at least one entry.
        var sdkOwnCertificateIdentifier = ownSdkCertificateIdentifierCollection[0];
        ICertificateStore? sdkCertificateStore = null;

        // Open the store
        if ((exception = _performActionFunction.Invoke("CertificateIdentifier.OpenStore", () =>
            {
                sdkCertificateStore = sdkOwnCertificateIdentifier.OpenStore();
            })) is not null)
        {
            return exception;
        }

        // Get information about the certificates in the store
        X509Certificate2Collection? certificateCollection = null;
        if ((exception = _performActionFunction.Invoke("ICertificateStore.Enumerate", () =>
            {
                certificateCollection = sdkCertificateStore.Enumerate().Result;
            })) is not null)
        {
            return exception;
        }

        // Enumerate the certificates
        List<string> certificateSubIdList = [];
        foreach (var certificate in certificateCollection)
        {
            // A certificate without a common name is skipped. For the others, both the base name
            // and the pattern are checked before the sub-id is kept.
            string subject = certificate.Subject ?? "";
            var commonName = X500DistinguishedNameUtilities.FindCommonName(subject);
            if (commonName is not null)
            {
                UACertificateUtilities.ParseCommonName(commonName,
                    out var baseSubjectName, out var oneCertificateSubId);
                if (baseSubjectName == ownCommonName && oneCertificateSubId.MatchPattern(certificateSubIdPattern))
                    certificateSubIdList.Add(oneCertificateSubId);
            }
        }

        // Enumerate the entries in the SubjectNameMap
        certificateSubIdList.AddRange(
            from s in ApplicationState.CertificateSubjectNameMappings.Keys
            where s.MatchPattern(certificateSubIdPattern)
            select s);

        certificateSubIdSet = new(certificateSubIdList);
        return null;
    }

    /// <summary>
    /// Refines an exception from the SDK certificate check, using the SDK service result and the
    /// events gathered by the engine. It may add details or replace the exception through the ref
    /// parameter. The trace formats are matched against SDK trace messages, exactly or with "*"
    /// wildcards.
    /// </summary>
    private void PostProcessServiceExceptionFromCheckApplicationInstanceCertificate([NotNull] string certificateSubId,
        [NotNull] UANodeId certificateTypeId, [NotNull] CertificateGenerationParameters certificateGenerationParameters,
        [NotNull] string privateKeyPassword, [CanBeNull] [ItemNotNull] StringCollection hostNames,
        [NotNull] UAServiceException serviceException,
        [NotNull] UAEngineException engineException, [NotNull] ref Exception exception)
    {
        const uint BadCertificateChainIncomplete = 0x810D0000;

        const uint BadConfigurationError = 0x80890000;
        const string TraceFormatPrivateKeyImportFailed = "The private key for the certificate with subject {0} failed to import.";

        const string TraceFormatWrongUri = "The Application URI could not be read from the certificate. Use certificate anyway?";
        const string TraceFormatWrongDomain = "The server is configured to use domain '*' which does not appear in the certificate. Use certificate anyway?";
        const string TraceFormatWrongKeySize = "The key size (*) in the certificate is less than the minimum allowed (*). Use certificate anyway?";
        const uint BadCertificateUntrusted = 0x801A0000;
        const string TraceFormatPrivateKeyMissing = "A private key for the certificate with thumbprint [{0}] does not exist.";

        // The service result is cast to the toolkit's code enum, so only the two cases named below
        // are analysed. Any other code just receives the final detail.
        switch ((UACodeBits)serviceException.ServiceResult)
        {
            case UACodeBits.BadCertificateUntrusted:
                var ownCertificate = SafeFindOwnCertificate(certificateSubId, certificateTypeId);
                if (ownCertificate is not null)
                {
                    // Note: DateTime.ToUniversalTime() may throw an exception when applied at date/time
                    // beyond the supported range, there is a tiny risk of this failing.
                    var effectiveDateUtc = ownCertificate.NotBefore.ToUniversalTime();
                    var expirationDateUtc = ownCertificate.NotAfter.ToUniversalTime();
                    var utcNow = DateTime.UtcNow;
                    exception.AddDetail($"Certificate effective date is {effectiveDateUtc}, certificate expiration date is {expirationDateUtc}, current date and time is {utcNow} (all in UTC).");

                    bool hasValidityDateProblem = false;
                    // For example, a NotAfter one day before now gives the "no longer valid"
                    // detail. Only when both dates are in range is the trusted-store suggestion
                    // added.
                    if (effectiveDateUtc > utcNow)
                    {
                        exception.AddDetail("The certificate is not yet valid (\"NotBefore\" violation)!");
                        hasValidityDateProblem = true;
                    }

                    if (expirationDateUtc < utcNow)
                    {
                        exception.AddDetail("The certificate is no longer valid (\"NotAfter\" violation)!");
                        hasValidityDateProblem = true;
                    }

                    if (!hasValidityDateProblem)
                    {
                        exception.AddDetail(
                            $"Suggestion: Check the trusted peers certificate store for the presence of the application instance certificate (path: \"{_sdkApplicationConfiguration.GetTrustedPeersStorePath()}\"). This error can happen if the self-signed instance certificate is in the application instance store, but not in the trusted peers certificate store.");
                    }
                }

                break;

            case UACodeBits.BadConfigurationError:
                var eventList = engineException.FindGatheringThreadEventList();
                // The first first-chance exception recorded during the check is taken as the
                // underlying cause. When no events were gathered, this is null and no case
                // matches.
                var innerMostSystemException = eventList?.OfType<FirstChanceExceptionEventArgs>().FirstOrDefault()?.Exception;
                switch (innerMostSystemException)
                {
                    case CryptographicException cryptographicException:
                    {
                        // Note: X509Certificate2((byte[] rawData, ...)) is used by the SDK, which means that even PFX
                        // data (i.e. private key with certificate) may be passed there incorrectly as a no-password certificate.
                        if (cryptographicException.IsInvalidPasswordError() &&
                            eventList.OfType<TraceEventArgs>().FirstOrDefault(o =>  o.Format == TraceFormatPrivateKeyImportFailed) != null)
                        {
                            // Three outcomes are possible. No password was given. A retry with an
                            // empty password succeeds, which means the key needs no password. Or
                            // the given password is judged wrong.
                            if (string.IsNullOrEmpty(privateKeyPassword))
                            {
                                exception = new IncorrectPasswordException("The private key of the OPC UA certificate is probably protected by a password, but no password has been given for validation of the certificate.", exception)
                                    .SetErrorId("BriviNex.{7BBDA6E5}");
                            }
                            else if (InnerValidateOrCreateOwnCertificate(certificateSubId, certificateTypeId,
                                certificateGenerationParameters, "", false, hostNames) is null)
                            {
                                exception = new IncorrectPasswordException("A non-empty password has been given for validation of the OPC UA certificate, but the certificate appears to be not protected by a password.", exception)
                                    .SetErrorId("BriviNex.{BCFCE005}");
                            }
                            else
                            {
                                exception = new IncorrectPasswordException("The password given for validation of the OPC UA certificate is probably incorrect.", exception)
                                    .SetErrorId("BriviNex.{C2A03768}");
                            }
                        }

                        break;
                    }

                    case Opc.Ua.ServiceResultException serviceResultException:
                    {
                        if (serviceResultException.StatusCode == BadCertificateChainIncomplete)
                        {
                            // The certificate format is not usable by the OPC Foundation stack.
                            exception = UAEngineException.Create(UAComErrorCode.EasyUaApplicationInstanceCertificateFormatInvalid, exception.InnerException);
                        }

                        else if (serviceResultException.StatusCode == BadCertificateUntrusted &&
                                 SafeFindOwnCertificate(certificateSubId, certificateTypeId) is not null &&
                                 SafeFindOwnTrustedPeersCertificate(certificateSubId, certificateTypeId) is null)
                        {
                            exception = UAEngineException.Create(UAComErrorCode.EasyUaApplicationInstanceCertificatePresentButNotTrusted,
                                exception.InnerException, _sdkApplicationConfiguration.GetTrustedPeersStorePath());
                        }

                        // Check if the certificate Application Uri matches the expectation
                        else if (serviceResultException.StatusCode == BadConfigurationError &&
                                 eventList.OfType<TraceEventArgs>().FirstOrDefault(o =>
                                     o.Format == TraceFormatWrongUri) is { } wrongUriTraceEventArgs)
#pragma warning disable CS8619
#pragma warning disable CA1861
                        {
                            // The message is the trace text up to ". ", followed by a full stop.
                            // For example, the wrong-URI format gives "The Application URI could
                            // not be read from the certificate." and the question that follows is
                            // dropped.
                            var messageFormat = wrongUriTraceEventArgs.Format.LeftBefore(". ", StringComparison.InvariantCulture) + ".";
                            exception = UAEngineException.Create(UAComErrorCode.EasyUaApplicationInstanceCertificateApplicationUriMismatch,
                                exception.InnerException, messageFormat);
                        }

                        else if (serviceResultException.StatusCode == BadConfigurationError &&
                                 eventList.OfType<TraceEventArgs>().FirstOrDefault(o =>
                                     o.Format is not null && o.Format.MatchPattern(TraceFormatWrongDomain)) is { } wrongDomainTraceEventArgs)
                        {
                            var messageFormat = wrongDomainTraceEventArgs.Format.LeftBefore(". ", StringComparison.InvariantCulture) + ".";
                            exception = UAEngineException.Create(UAComErrorCode.EasyUaApplicationInstanceCertificateDomainMismatch,
                                exception.InnerException, messageFormat);
                        }
                        else if (serviceResultException.StatusCode == BadConfigurationError &&
                                 eventList.OfType<TraceEventArgs>().FirstOrDefault(o =>
                                     o.Format is not null && o.Format.MatchPattern(TraceFormatWrongKeySize)) is { } wrongKeySizeTraceEventArgs)
                        {
                            var messageFormat = wrongKeySizeTraceEventArgs.Format.LeftBefore(". ", StringComparison.InvariantCulture) + ".";
                            exception = UAEngineException.Create(UAComErrorCode.EasyUaApplicationInstanceCertificateKeySizeMismatch,
                                exception.InnerException, messageFormat);
                        }

                        // The private key for the certificate may be missing.
                        else if (serviceResultException.StatusCode == BadConfigurationError &&
                                 eventList.OfType<TraceEventArgs>().FirstOrDefault(o =>
                                     o.Format == TraceFormatPrivateKeyMissing) is { } tracePrivateKeyMissingTraceEventArgs)
                        {
                            // The trace's format string is applied to its arguments to rebuild the
                            // message. Null arguments are replaced by an empty array.
                            var messageText = string.Format(tracePrivateKeyMissingTraceEventArgs.Format,
                                tracePrivateKeyMissingTraceEventArgs.Arguments ?? Array.Empty<object>());
                            exception = UAEngineException.Create(UAComErrorCode.EasyUaApplicationInstanceCertificatePrivateKeyMissing,
                                exception.InnerException, messageText);
                        }
#pragma warning restore CS8619
#pragma warning restore CA1861
                        break;
                    }
                }

                break;
        }

        // Added to the exception in place at this point, whether it is the original or a
        // replacement.
        exception.AddDetail(
            $"Certificate sub-id: \"{certificateSubId}\", certificate type Id: {certificateTypeId}.");
    }

    /// <summary>
    /// Re-stores the own certificate of one type so that its private key is protected by the new
    /// password, or left unprotected when the new password is "". The current password is taken
    /// from the password store.
    /// </summary>
    [CanBeNull]
    private Exception? ProtectOrUnprotectOwnCertificate([NotNull] string certificateSubId, [NotNull] UANodeId certificateTypeId,
        [NotNull] string newPrivateKeyPassword, out bool isProtected)
    {
        isProtected = !string.IsNullOrEmpty(newPrivateKeyPassword);

        // Look for old password in an internal store
        Exception? exception = GetPrivateKeyPassword(certificateSubId, out string oldPrivateKeyPassword);
        if (exception is not null)
            return exception;

        string certificateRequestedSubjectName;
        // The requested subject name is computed, and any failure is returned, before the store is
        // opened.
        if ((exception = UACertificateUtilities.GetCertificateRequestedSubjectName(_sdkApplicationConfiguration, certificateSubId, out certificateRequestedSubjectName))
            is not null)
        {
            return exception;
        }

        CertificateIdentifier sdkCertificateIdentifier;
        if ((exception = UACertificateUtilities.GetOwnSdkCertificateIdentifier(_performActionFunction, _sdkApplicationConfiguration,
            certificateSubId, certificateTypeId, ApplicationState, out sdkCertificateIdentifier))
            is not null)
        {
            return exception;
        }

        // Open the store
        ICertificateStore? sdkStore = null;

        try
        {
            if ((exception = _performActionFunction.Invoke("CertificateIdentifier.OpenStore", () =>
                {
                    sdkStore = sdkCertificateIdentifier.OpenStore();
                })) is not null)
            {
                return exception;
            }

            // A null store without an exception is treated as a missing store.
            if (sdkStore is null)
            {
                return new CustomException($"Certificate store for protecting or unprotecting OPC UA certificate with identifier \"{sdkCertificateIdentifier}\" was not found.")
                    .SetErrorId("BriviNex.{D88C8F56}");
            }

            // Get certificate with old password
            ICertificatePasswordProvider oldPasswordProvider = UACertificateUtilities.GetSingleCertificatePasswordProvider(
                sdkCertificateIdentifier, oldPrivateKeyPassword);
            X509Certificate2 oldCertificate;
            // Finding with the old password also checks that the stored password still opens the
            // key, before anything is changed.
            exception = UACertificateUtilities.SdkCertificateIdentifierFind(_performActionFunction,
                sdkCertificateIdentifier, true, oldPasswordProvider, out oldCertificate);
            if (exception is not null)
                return exception;
            if (oldCertificate is null)
            {
                return new ServiceResultException("Failed to protect/unprotect OPC UA signed certificate. Old certificate not found.")
                    .SetErrorId("BriviNex.{0883FDD1}");
            }

            // When the passwords are equal nothing is rewritten and no notification is sent. For
            // example, old "" and new "" return here after the lookup.
            if (newPrivateKeyPassword == oldPrivateKeyPassword)
                return null;

            if (!oldCertificate.HasPrivateKey)
            {
                return new ServiceResultException("Failed to protect/unprotect OPC UA signed certificate. The old certificate has no private key.")
                    .SetErrorId("BriviNex.{2A56BE0D}");
            }

            // Load the private key for the certificate.
            if ((exception = _performActionFunction.Invoke("CertificateIdentifier.LoadPrivateKey", () =>
                {
                    // The key is loaded with the old password, and the loaded certificate replaces
                    // the found one, so the copy that is re-added carries the key.
                    oldCertificate = sdkCertificateIdentifier.LoadPrivateKey(oldPrivateKeyPassword, null).Result;
                })) is not null)
            {
                return exception;
            }
            if (oldCertificate is null)
            {
                return new ServiceResultException("Failed to protect/unprotect OPC UA signed certificate with the private key. Could not load the private key for the certificate.")
                    .SetErrorId("BriviNex.{EB439F87}");
            }


            // Delete the certificate and add it again with the new private key password.
            if ((exception = _performActionFunction.Invoke("ICertificateStore.Add", () =>
                {
                    // The certificate is deleted first and then added again under the same
                    // thumbprint, protected by the new password.
                    sdkStore.Delete(oldCertificate.Thumbprint);
                })) is not null)
            {
                return exception;
            }
            if ((exception = _performActionFunction.Invoke("ICertificateStore.Add", () =>
                {
                    sdkStore.Add(oldCertificate, newPrivateKeyPassword);
                })) is not null)
            {
                return exception;
            }

            // Save the password for the certificate.
            exception = SetPrivateKeyPassword(certificateSubId, newPrivateKeyPassword);
            if (exception is not null)
                return exception;

            // Update the application certificates in the SecurityConfiguration so that
            // the certificate is recognized right away.
            UpdateApplicationCertificatesInSdkSecurityConfiguration(certificateSubId, sdkCertificateIdentifier, oldCertificate);
        }
        finally
        {
            sdkStore?.Dispose();
        }

        return null;
    }

    /// <summary>
    /// Passes no excepted thumbprint, so no certificate is kept because of its thumbprint. Every
    /// certificate with the same common name and type is removed.
    /// </summary>
    [CanBeNull]
    private Exception? RemoveCertificates([NotNull] ICertificateStore sdkCertificateStore, [NotNull] string subject,
        [NotNull] UANodeId certificateTypeId, out int countAffected)
    {
        // Make use of empty ThumbprintToExcept
        return RemoveCertificatesExcept(sdkCertificateStore, subject, certificateTypeId, null, out countAffected);
    }

    /// <summary>
    /// Deletes certificates from an open store that share the subject's common name and certificate
    /// type, except the one with the given thumbprint. Only the common name is compared, so
    /// "CN=App, O=X" also matches a stored "CN=App, O=Y".
    /// </summary>
    [CanBeNull]
    private Exception? RemoveCertificatesExcept([NotNull] ICertificateStore sdkCertificateStore, [NotNull] string subject,
        [NotNull] UANodeId certificateTypeId, [CanBeNull] string exceptThumbprint, out int countAffected)
    {
        countAffected = 0;

        // Find the common name (to be able to detect other certificates for the same system)
        var commonName = X500DistinguishedNameUtilities.FindCommonName(subject);
        // Without a common name there would be nothing to match on, so an error is returned and
        // nothing is deleted.
        if (string.IsNullOrEmpty(commonName))
        {
            return new CustomException($"Cannot remove OPC UA certificates as the common name is missing from the subject: \"{subject}\".")
                .SetErrorId("BriviNex.{69EFB272}");
        }

        // Get SDK certificate type
        Exception? exception;
        NodeId sdkCertificateType;
        exception = UACertificateUtilities.ConvertCertificateTypeIdToSdkCertificateType(certificateTypeId, out sdkCertificateType);
        if (exception is not null)
            return exception;

        // Get information about the certificates in the store
        X509Certificate2Collection? certificateCollection = null;
        if ((exception = _performActionFunction.Invoke("ICertificateStore.Enumerate", () =>
            {
                certificateCollection = sdkCertificateStore.Enumerate().Result;
            })) is not null)
        {
            return exception;
        }

        // Enumerate the certificates
        List<Exception>? exceptionList = null;

        foreach (var certificateInStore in certificateCollection)
        {
            var inStoreCommonName = X500DistinguishedNameUtilities.FindCommonName(certificateInStore.Subject ?? "");
            if (inStoreCommonName != commonName)
                continue;
            if (certificateInStore.Thumbprint == exceptThumbprint)
                continue;
            // Types are compared by object identity against the SDK type that was converted above.
            if (!ReferenceEquals(CertificateIdentifier.GetCertificateType(certificateInStore), sdkCertificateType))
                continue;
            // The count is raised before the delete is attempted.
            ++countAffected;
            exception = _performActionFunction.Invoke("ICertificateStore.Delete", () =>
            {
                sdkCertificateStore.Delete(certificateInStore.Thumbprint);
            });
            if (exception is not null)
            {
                // The list is created only on the first failure. Deleting continues with the next
                // certificate.
                exceptionList ??= [];
                exceptionList.Add(exception);
                continue;
            }
        }

        // Coalesce the exceptions
        if (exceptionList is not null)
            return ExceptionUtilities.NoneOrSingleOrAggregate(exceptionList);

        // Success
        return null;
    }

    /// <summary>
    /// Removes the own certificates of one sub-id and type from the own store. It then drops the
    /// sub-id's subject mapping. For the default sub-id it also resets the matching configured
    /// identifiers. If asked, it removes matching certificates from the trusted-peer store too.
    /// </summary>
    [CanBeNull]
    private Exception? RemoveOwnCertificate([NotNull] string certificateSubId, [NotNull] UANodeId certificateTypeId,
        bool updateTrustedPeerCertificates, out int ownCertificatesRemovedCount, out int trustedPeerCertificatesRemovedCount)
    {
        ownCertificatesRemovedCount = 0;
        trustedPeerCertificatesRemovedCount = 0;

        Exception? exception;
        CertificateIdentifier sdkCertificateIdentifier;
        if ((exception = UACertificateUtilities.GetOwnSdkCertificateIdentifier(_performActionFunction, _sdkApplicationConfiguration,
            certificateSubId, certificateTypeId, ApplicationState, out sdkCertificateIdentifier)) is not null)
        {
            return exception;
        }
        // A null subject becomes "". RemoveCertificatesExcept then finds no common name in it and
        // reports an error.
        string subject = sdkCertificateIdentifier.SubjectName ?? "";

        // Open the store
        ICertificateStore? sdkStore = null;

        try
        {
            if ((exception = _performActionFunction.Invoke("CertificateIdentifier.OpenStore", () =>
                {
                    sdkStore = sdkCertificateIdentifier.OpenStore();
                })) is not null)
            {
                return exception;
            }
            if (sdkStore is null)
            {
                return new CustomException($"Certificate store for removing OPC UA application own certificate with identifier \"{sdkCertificateIdentifier}\" was not found.")
                    .SetErrorId("BriviNex.{F4F767F9}");
            }

            // Remove related certificate(s) from the store
            if ((exception = RemoveCertificates(sdkStore, subject, certificateTypeId, out ownCertificatesRemovedCount)) is not null)
            {
                return exception;
            }
        }
        finally
        {
            sdkStore?.Dispose();
        }

        // Remove own certificate related entry from the certificate subject name mapping
        ObjectUtilities.Ignore(ApplicationState.RemoveCertificateSubjectName(PkiApplicationStoreKind.Own, certificateSubId));

        // Remove own certificate(s) from the configuration [assumption: if multiple own certificates are related, they are all deleted from the application instance store]
        CertificateIdentifierCollection allOwnCertificateIdentifiers = _sdkSecurityConfiguration.GetApplicationCertificates();
        // Only the default sub-id "" is represented in the configured identifiers, so only that
        // removal resets the identifiers whose type matches.
        if (string.IsNullOrEmpty(certificateSubId) && allOwnCertificateIdentifiers is not null)
        {
            foreach (CertificateIdentifier oneSdkCertificateIdentifier in allOwnCertificateIdentifiers)
            {
                if (UACertificateUtilities.ConvertSdkCertificateTypeToCertificateTypeId(oneSdkCertificateIdentifier.CertificateType) == certificateTypeId)
                    oneSdkCertificateIdentifier.RevertToClean();
            }
        }

        // If required, remove respective the trusted peer certificate(s).
        if (updateTrustedPeerCertificates)
        {
            var trustedPeerCertificates = _sdkSecurityConfiguration.TrustedPeerCertificates;
            if (trustedPeerCertificates is not null)
            {
                // Removes trusted-peer certificates with the same common name and type, with no
                // thumbprint excepted.
                exception = RemoveTrustedPeerCertificates(trustedPeerCertificates, subject, certificateTypeId, null,
                    out trustedPeerCertificatesRemovedCount);
            }
        }
        return null;
    }

    /// <summary>
    /// Resolves the pattern to concrete sub-ids once, then removes every sub-id for every requested
    /// type and sums the counts. For example, two pack types and three matching sub-ids lead to six
    /// single removals.
    /// </summary>
    [CanBeNull]
    private Exception? RemoveOwnCertificatesOrCertificatePack([NotNull] string certificateSubIdPattern, UANodeId? certificateTypeId,
        bool mustExist, bool updateTrustedPeerCertificates,
        out int certificatesRemovedCount, out int trustedPeerCertificatesRemovedCount)
    {
        certificatesRemovedCount = 0;
        trustedPeerCertificatesRemovedCount = 0;

        var certificateTypeIdList = GetCertificateTypeIdList(certificateTypeId);
        // Find certificate sub-id's of all certificate sub-id's matching the pattern
        Exception? exception;
        StringSet? certificateSubIdSet;
        if ((exception = ListCertificateSubIds(certificateSubIdPattern, out certificateSubIdSet)) is not null)
            return exception;
        // With mustExist, an empty match is an error raised before anything is removed. Without
        // it, an empty match succeeds with zero counts.
        if (mustExist && certificateSubIdSet.Count == 0)
        {
            return new CustomException($"No certificate was affected by removing OPC UA application own certificate identifier for sub-id pattern \"{certificateSubIdPattern}\".")
                .SetErrorId("BriviNex.{5C288E70}");
        }

        // Iterate over all certificate types
        List<Exception> exceptionList = [];
        foreach (var certificateTypeIdElement in certificateTypeIdList)
        {
            exception = RemoveOwnCertificates(certificateTypeIdElement, certificateSubIdSet,
                updateTrustedPeerCertificates, out var certificatesRemovedCount2, out var trustedPeerCertificatesRemovedCount2);
            certificatesRemovedCount += certificatesRemovedCount2;
            trustedPeerCertificatesRemovedCount += trustedPeerCertificatesRemovedCount2;
            if (exception is not null)
                exceptionList.Add(exception);
        }

        // Coalesce the exceptions
        var exceptionOrNull = ExceptionUtilities.NoneOrSingleOrAggregate(exceptionList);
        if (exceptionOrNull is not null)
            return exceptionOrNull;

        // Success
        return null;
    }

    /// <summary>
    /// Removes one type for each sub-id in the set. Failures are collected, so later sub-ids are
    /// still processed.
    /// </summary>
    [CanBeNull]
    private Exception? RemoveOwnCertificates([NotNull] UANodeId certificateTypeId,
        [ItemNotNull, NotNull] StringSet certificateSubIdSet,
        bool updateTrustedPeerCertificates, out int ownCertificatesRemovedCount,
        out int trustedPeersCertificatesRemovedCount)
    {
        ownCertificatesRemovedCount = 0;
        trustedPeersCertificatesRemovedCount = 0;

        // Iterate over all certificate sub-id's
        List<Exception> exceptionList = [];
        foreach (var certificateSubId in certificateSubIdSet)
        {
            var exception = RemoveOwnCertificate(certificateSubId, certificateTypeId, updateTrustedPeerCertificates,
                out var certificatesRemovedCount1, out var trustedPeerCertificatesRemovedCount1);
            ownCertificatesRemovedCount += certificatesRemovedCount1;
            trustedPeersCertificatesRemovedCount += trustedPeerCertificatesRemovedCount1;
            if (exception is not null)
                exceptionList.Add(exception);
        }

        // Coalesce the exceptions
        var exceptionOrNull = ExceptionUtilities.NoneOrSingleOrAggregate(exceptionList);
        if (exceptionOrNull is not null)
            return exceptionOrNull;

        // Success
        return null;
    }

    /// <summary>
    /// Opens the trusted-peer store and deletes certificates whose common name and type match,
    /// except the given thumbprint. A null thumbprint excepts nothing.
    /// </summary>
    [CanBeNull]
    private Exception? RemoveTrustedPeerCertificates([NotNull] CertificateTrustList sdkTrustedPeerCertificates,
        [NotNull] string subject, [NotNull] UANodeId certificateTypeId,
        [CanBeNull] string exceptThumbprint, out int countAffected)
    {
        countAffected = 0;

        // Open the store
        Opc.Ua.ICertificateStore? sdkStore = null;
        try
        {
            var exception = _performActionFunction.Invoke("CertificateTrustList.OpenStore", () =>
            {
                sdkStore = sdkTrustedPeerCertificates.OpenStore();
            });
            if (exception is not null)
                return exception;

            if (sdkStore is null)
            {
                return new CustomException($"Certificate store for removing OPC UA trusted peer certificate with subject \"{subject}\" was not found.")
                    .SetErrorId("BriviNex.{339B57B9}");
            }

            // Remove related certificate(s) from the store
            exception = RemoveCertificatesExcept(sdkStore, subject, certificateTypeId, exceptThumbprint, out countAffected);

            // Currently, we do not remove anything from the SDK security configuration.
            return exception;
        }
        finally
        {
            sdkStore?.Dispose();
        }
    }

    /// <summary>
    /// Installs a CA-signed or externally supplied certificate as the own certificate of one sub-id
    /// and type. The new certificate gets its private key either from the supplied formatted key or
    /// from the currently stored certificate. The method then stores it, updates the password, the
    /// mapping and the configuration, and removes superseded certificates.
    /// </summary>
    [CanBeNull]
    private Exception? SetOwnCertificate([NotNull] string certificateSubId, [NotNull] UANodeId certificateTypeId,
        [NotNull] IPkiCertificate certificate,
        [NotNull] string privateKeyFormat, [CanBeNull] byte[]? formattedPrivateKey,
        [NotNull] string oldPrivateKeyPassword, [NotNull] string newPrivateKeyPassword,
        bool updateTrustedPeerCertificates, bool allowSubjectNameRemapping,
        out bool ownCertificatesAffected, out bool trustedPeersAffected)
    {
        ownCertificatesAffected = false;
        trustedPeersAffected = false;

        // Get the certificate requested subject name
        Exception? exception;
        string certificateRequestedSubjectName;
        if ((exception = UACertificateUtilities.GetCertificateRequestedSubjectName(_sdkApplicationConfiguration, certificateSubId, out certificateRequestedSubjectName))
            is not null)
        {
            return exception;
        }

        CertificateIdentifier sdkCertificateIdentifier;
        if ((exception = UACertificateUtilities.GetOwnSdkCertificateIdentifier(_performActionFunction, _sdkApplicationConfiguration,
            certificateSubId, certificateTypeId, ApplicationState, out sdkCertificateIdentifier))
            is not null)
        {
            return exception;
        }

        // Open the store
        ICertificateStore? sdkStore = null;

        try
        {
            if ((exception = _performActionFunction.Invoke("CertificateIdentifier.OpenStore", () =>
                {
                    sdkStore = sdkCertificateIdentifier.OpenStore();
                })) is not null)
            {
                return exception;
            }

            if (sdkStore is null)
            {
                return new CustomException($"Certificate store for setting OPC UA certificate with identifier \"{sdkCertificateIdentifier}\" was not found.")
                    .SetErrorId("BriviNex.{0844C39C}");
            }

            var certificateSubject = certificate.SafeGetSubject() ?? "";

            // Unless subject name remapping is allowed, the actual subject name must equal the requested subject name.
            if (!allowSubjectNameRemapping && certificateSubject != certificateRequestedSubjectName)
            {
                return new CustomException($"Subject name remapping is not allowed, and the actual subject name (\"{certificateSubject}\") differs from the requested subject name (\"{certificateRequestedSubjectName}\").")
                    .SetErrorId("BriviNex.{6CCF1C4B}");
            }

            // With public key and private key file: Create new certificate from private key and old certificate.
            // Without "formatted private key": Find, unprotect, and load old certificate; create new certificate from
            // this old one and the private key of this old one.
            X509Certificate2? newCertificate = null;
            // No formatted key means the certificate was issued for a signing request made from
            // the existing key. That key is taken from the stored certificate and unlocked with
            // the old password.
            if (formattedPrivateKey is null)
            {
                X509Certificate2 oldCertificate;
                {
                    ICertificatePasswordProvider oldPasswordProvider = UACertificateUtilities.GetSingleCertificatePasswordProvider(
                        sdkCertificateIdentifier, oldPrivateKeyPassword);

                    if ((exception = UACertificateUtilities.SdkCertificateIdentifierFind(_performActionFunction,
                            sdkCertificateIdentifier, true, oldPasswordProvider, out oldCertificate)) is not null)
                    {
                        return exception;
                    }

                    if (oldCertificate is null)
                    {
                        return new ServiceResultException("Failed to merge OPC UA signed certificate with the private key. Old certificate not found.")
                            .SetErrorId("BriviNex.{7124B6CA}");
                    }

                    if (!oldCertificate.HasPrivateKey)
                    {
                        return new ServiceResultException("Failed to merge OPC UA signed certificate with the private key. The old certificate has no private key.")
                            .SetErrorId("BriviNex.{42D06E15}");
                    }

                    // Load the private key for the certificate.
                    var oldPassword = oldPrivateKeyPassword;
                    if ((exception = _performActionFunction.Invoke("CertificateIdentifier.LoadPrivateKey", () =>
                        {
                            oldCertificate = sdkCertificateIdentifier.LoadPrivateKey(oldPassword, null).Result;
                        })) is not null)
                    {
                        return exception;
                    }

                    if (oldCertificate is null)
                    {
                        return new ServiceResultException("Failed to merge OPC UA signed certificate with the private key. Could not load the private key for the certificate.")
                            .SetErrorId("BriviNex.{29FFD13F}");
                    }
                }

                // Make an exportable key copy from the certificate.
                X509Certificate2? exportableKey = null;
                if ((exception = _performActionFunction.Invoke("X509Utils.CreateCopyWithPrivateKey", () =>
                    {
                        // An exportable copy of the old key is needed before it can be attached to
                        // the new certificate.
                        exportableKey = X509Utils.CreateCopyWithPrivateKey(oldCertificate, false);
                    })) is not null)
                {
                    return exception;
                }

                // Create a new certificate from exportable key combined with a CSR (same PublicKey).
                if ((exception = _performActionFunction.Invoke("CertificateFactoryUtilities.CreateCertificateWithPrivateKey", () =>
                    {
                        // The signed certificate has the same public key as the old one, so the
                        // old private key can be attached to it.
                        newCertificate = CertificateFactoryUtilities.CreateCertificateWithPrivateKey(
                            (X509Certificate2) certificate, exportableKey);
                    })) is not null)
                {
                    return exception;
                }
            }
            else
            {
                // The old password is used to open the supplied formatted key, for example a
                // PKCS#12 blob.
                if ((exception = CreateCertificateWithPrivateKey(certificate, privateKeyFormat, formattedPrivateKey, oldPrivateKeyPassword, out newCertificate))
                    is not null)
                {
                    return exception;
                }

                if ((exception = _performActionFunction.Invoke("CertificateFactory.Load", () =>
                    {
                        // The certificate is passed through the SDK's CertificateFactory.Load
                        // before its type is checked.
                        newCertificate = CertificateFactory.Load(newCertificate, true);
                    })) is not null)
                {
                    return exception;
                }
            }

            // Verify newCertificate type.
            NodeId sdkCertificateTypeId;
            if ((exception = UACertificateUtilities.ConvertCertificateTypeIdToSdkCertificateType(certificateTypeId, out sdkCertificateTypeId))
                is not null)
            {
                return exception;
            }

            // The new certificate's algorithm must fit the requested type. For example, a
            // certificate whose signature algorithm does not fit the RSA type is rejected before
            // anything is written to the store.
            if (!CertificateIdentifier.ValidateCertificateType(newCertificate, sdkCertificateTypeId))
            {
                return new CustomException($"The certificate type of the new certificate (with signature algorithm \"{newCertificate.SignatureAlgorithm.Value}\") is not valid for the expected certificate type name '{UACertificateUtilities.GetSdkCertificateTypeString(sdkCertificateTypeId)}'.")
                    .SetErrorId("BriviNex.{BC780611}");
            }

            // Save the new certificate into the store, if not yet exists.
#pragma warning disable CS8602
#pragma warning disable CS8603
            X509Certificate2Collection? collection = null;
            if ((exception = _performActionFunction.Invoke("ICertificateStore.FindByThumbprint", () =>
                {
                    collection = sdkStore.FindByThumbprint(newCertificate.Thumbprint)?.Result;
                })) is not null)
            {
                return exception;
            }
#pragma warning restore CS8602
#pragma warning restore CS8603

            // The certificate is added only when the thumbprint lookup returned an empty
            // collection. A certificate that is already present is kept, and
            // ownCertificatesAffected then stays false for this step.
            if (collection?.Count == 0)
            {
                if ((exception = _performActionFunction.Invoke("ICertificateStore.Add", () =>
                    {
                        sdkStore.Add(newCertificate, newPrivateKeyPassword);
                    })) is not null)
                {
                    return exception;
                }

                ownCertificatesAffected = true;
            }

            // Save the password for the certificate.
            if ((exception = SetPrivateKeyPassword(certificateSubId, newPrivateKeyPassword)) is not null)
            {
                return exception;
            }

            // Update the application certificates in the SecurityConfiguration so that
            // the certificate is recognized right away.
            if (certificateSubject == certificateRequestedSubjectName)
            {
                ObjectUtilities.Ignore(ApplicationState.RemoveCertificateSubjectName(PkiApplicationStoreKind.Own, certificateSubId));
            }
            else
            {
                ApplicationState.SetCertificateSubjectName(PkiApplicationStoreKind.Own, certificateSubId, certificateSubject);
            }
            UpdateApplicationCertificatesInSdkSecurityConfiguration(certificateSubId, sdkCertificateIdentifier, newCertificate);
            ApplicationType sdkApplicationType = _toolkitApplicationManifest.ApplicationType.ToSdkApplicationType();
            if ((exception = _performActionFunction.Invoke("ApplicationConfiguration.Validate", () =>
                {
                    // Wait blocks until the SDK has validated the live configuration, which now
                    // includes the updated identifiers, for the application type given in the
                    // manifest.
                    _sdkApplicationConfiguration.Validate(sdkApplicationType).Wait();
                })) is not null)
            {
                exception.AddDetail($"The error occurred while validating the OPC UA application configuration when setting the new instance certificate.");
                return exception;
            }

            // Remove certificate(s) with the same subject from the store, except for letting
            // the certificate with the matching thumbprint stay there.
            int countAffected;
            // Runs after the new certificate is stored and the configuration has been validated.
            // Older certificates with the same common name and type are deleted, while the new
            // thumbprint is kept.
            exception = RemoveCertificatesExcept(sdkStore, newCertificate.Subject ?? "",
                certificateTypeId, newCertificate.Thumbprint, out countAffected);
            ownCertificatesAffected |= countAffected != 0;

            // Store the certificate in the trusted peer certificate store, if required
            if (updateTrustedPeerCertificates)
            {
                bool certificateAdded;
                exception = AddCertificateToTrustedPeers(newCertificate, out certificateAdded);
                trustedPeersAffected |= certificateAdded;
                if (exception is not null)
                    return exception;

                // Remove the trusted peer certificate for the old common name
                var trustedPeerCertificates = _sdkSecurityConfiguration.TrustedPeerCertificates;
                if (trustedPeerCertificates is not null)
                {
                    // Removes trusted-peer copies with the requested common name, and then with
                    // the actual one when it differs. The new thumbprint is kept in both cases.
                    RemoveTrustedPeerCertificates(trustedPeerCertificates, certificateRequestedSubjectName, certificateTypeId, newCertificate.Thumbprint, out var trustedPeersAffected2);
                    trustedPeersAffected |= trustedPeersAffected2 != 0;
                    if (certificateSubject != certificateRequestedSubjectName)
                    {
                        RemoveTrustedPeerCertificates(trustedPeerCertificates, certificateSubject, certificateTypeId, newCertificate.Thumbprint, out trustedPeersAffected2);
                        trustedPeersAffected |= trustedPeersAffected2 != 0;
                    }
                }
            }
        }
        finally
        {
            sdkStore?.Dispose();
        }

        // Success
        return null;
    }

    /// <summary>
    /// Only the default sub-id "" is held in the SDK's configured application certificates. Other
    /// sub-ids are resolved through the state mappings, so they need no change here.
    /// </summary>
    private void UpdateApplicationCertificatesInSdkSecurityConfiguration([NotNull] string certificateSubId,
        [NotNull] CertificateIdentifier sdkOldCertificateIdentifier, [NotNull] X509Certificate2 newCertificate)
    {
        // Only for the default certificate subject ID.
        if (!string.IsNullOrEmpty(certificateSubId))
            return;

        TransformSdkApplicationCertificates(_sdkSecurityConfiguration, identifier =>
            TransformSdkCertificateIdentifier(identifier, sdkOldCertificateIdentifier, newCertificate));
    }

    /// <summary>
    /// Runs the per-type validate-or-create work under a timeout. A timeout produces a
    /// TimeoutException whose wording depends on whether a single type or the pack was requested.
    /// </summary>
    [CanBeNull]
    private Exception? ValidateOrCreateOwnCertificateOrCertificatePack([NotNull] string certificateSubId, UANodeId? certificateTypeId,
        [NotNull] CertificateGenerationParameters certificateGenerationParameters,
        [NotNull] string privateKeyPassword, bool updateTrustedPeerCertificates, [CanBeNull] [ItemNotNull] StringCollection hostNames)
    {
        var certificateTypeIdList = GetCertificateTypeIdList(certificateTypeId);

        Exception? exception = null;
        // The lambda stores its result in the captured exception, which is returned only when the
        // action finished within the time limit.
        Action action = () =>
        {
            exception = InnerValidateOrCreateOwnCertificateList(certificateSubId, certificateTypeIdList,
                certificateGenerationParameters, privateKeyPassword,
                updateTrustedPeerCertificates, hostNames);
        };

        // Checking the certificate may take very long time if the instance application's certificate store URL points
        // to a wrong resource. We must ensure that the code fails "fast enough".
        const int certificateGenerationAbortTimeoutInMilliseconds = 60000;
        // 60000 milliseconds is one minute. If the action does not finish in time, whatever it may
        // have set is ignored and the timeout error is returned.
        if (!action.PerformWithAbortOnTimeout(certificateGenerationAbortTimeoutInMilliseconds))
        {
            return certificateTypeId is not null
                ? new TimeoutException($"Could not validate or create OPC UA own certificate with base subject name \"{BaseSubjectName}\", sub-id \"{certificateSubId}\" and certificate type Id {certificateTypeId} within the alloted time ({certificateGenerationAbortTimeoutInMilliseconds} milliseconds).")
                    .SetErrorId("BriviNex.{05342C24}")
                : new TimeoutException($"Could not validate or create OPC UA own certificate pack with base subject name \"{BaseSubjectName}\" and sub-id \"{certificateSubId}\" within the alloted time ({certificateGenerationAbortTimeoutInMilliseconds} milliseconds).")
                    .SetErrorId("BriviNex.{4078959F}");
        }

        return exception;
    }

    /// <summary>
    /// Returns the own certificate of one type, or null. A conversion error returns null, and a
    /// lookup error is discarded in favour of whatever certificate value the lookup left.
    /// </summary>
    [CanBeNull, ThrowsNothing]
    private X509Certificate2? SafeFindOwnCertificate([NotNull] string certificateSubId, [NotNull] UANodeId certificateTypeId)
    {
        Exception? exception;
        NodeId sdkCertificateType;
        exception = UACertificateUtilities.ConvertCertificateTypeIdToSdkCertificateType(certificateTypeId, out sdkCertificateType);
        if (exception is not null)
            return null;

        X509Certificate2? x509Certificate2;
        ObjectUtilities.Ignore(FindOwnCertificate(certificateSubId, sdkCertificateType, false, "", out x509Certificate2));
        return x509Certificate2;
    }

    /// <summary>
    /// GetOwnTrustedPeersCertificate sets its output to null first, so any failure here also
    /// returns null.
    /// </summary>
    [CanBeNull, ThrowsNothing]
    private X509Certificate2? SafeFindOwnTrustedPeersCertificate([NotNull] string certificateSubId, [NotNull] UANodeId certificateTypeId)
    {
        X509Certificate2? x509Certificate2;
        ObjectUtilities.Ignore(GetOwnTrustedPeersCertificate(certificateSubId, certificateTypeId, out x509Certificate2));
        return x509Certificate2;
    }

    #endregion
}
