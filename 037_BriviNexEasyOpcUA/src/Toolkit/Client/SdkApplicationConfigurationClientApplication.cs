/*
 * Adapts an OPC UA SDK ApplicationConfiguration and its SecurityConfiguration to the
 * ISdkClientApplication operations. These operations read out manifest, store-group,
 * registered-application and secured-application views, add trust lists, build signing requests,
 * and install or remove the application instance certificate. Every public method reports failure
 * by returning an Exception and success by returning null, with results passed through out
 * parameters, so callers must check the return value before using them. Each SDK call runs through
 * the injected performActionFunction, which gets an operation name and an action and returns the
 * exception to report; the lambdas write their results into locals declared just before the call.
 * The instance certificate identifier is rebuilt from the shared security configuration on each
 * use, and SetInstanceCertificate replaces the configured identifier after storing a new
 * certificate.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Security.Cryptography;
using BriviNex.BaseLib.Security.Cryptography.Extensions;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Internal;
using BriviNex.BaseLib.Security.Cryptography.Utilities;
using BriviNex.BaseLib.Security.Cryptography.X509Certificates;
using BriviNex.BaseLib.Security.Cryptography.X509Certificates.Extensions;
using BriviNex.BaseLib.Security.Cryptography.X509Certificates.Utilities;
using BriviNex.BaseLib.Text.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Shims;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using Opc.Ua;
using Opc.Ua.Gds.Client;
using Opc.Ua.Security.Certificates;
using BriviNex.EasyOpc.UA.Administration;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Gds;
using BriviNex.EasyOpc.UA.Gds.Internal;

namespace BriviNex.EasyOpc.UA.Toolkit.Client
{
    /// <summary>
    /// Holds the SDK configuration and three callbacks given by the creator. The only state it
    /// changes is the ApplicationCertificate of the shared security configuration, which
    /// SetInstanceCertificate replaces.
    /// </summary>
    internal class SdkApplicationConfigurationClientApplication : ISdkClientApplication
    {
        /// <summary>
        /// Called only by GetSecuredApplication, whose ExecutableFile takes the returned string as
        /// is.
        /// </summary>
        [NotNull]
        private readonly Func<string> _getApplicationExecutableFileFunction;

        /// <summary>
        /// Called once at the start of GetInstanceCertificatePrivateKey and SetInstanceCertificate,
        /// before any store lookup, even when the key turns out not to be needed.
        /// </summary>
        [NotNull]
        private readonly Func<string> _getPrivateKeyPasswordFunction;

        /// <summary>
        /// Receives an operation name and the action to run, and returns the exception to report,
        /// or null. Every caller in this class checks the result except the cleanup call in
        /// SetInstanceCertificate. Results of the action travel back through captured locals,
        /// because an Action has no return value.
        /// </summary>
        [NotNull]
        private readonly Func<string, Action, Exception> _performActionFunction;

        /// <summary>
        /// Returned by reference from GetApplicationConfiguration. GetRegisteredApplication and
        /// GetSecuredApplication read its SecurityConfiguration property afresh instead of using
        /// the cached field below.
        /// </summary>
        [NotNull]
        private readonly ApplicationConfiguration _sdkApplicationConfiguration;

        /// <summary>
        /// Captured once in the constructor. If the configuration's SecurityConfiguration property
        /// is later set to another object, this field still refers to the earlier one.
        /// </summary>
        [NotNull]
        private readonly SecurityConfiguration _sdkSecurityConfiguration;

        /// <summary>
        /// Stores the arguments as given, with no null checks. The security configuration is read
        /// from the application configuration at this point.
        /// </summary>
        public SdkApplicationConfigurationClientApplication(
            [NotNull] ApplicationConfiguration sdkApplicationConfiguration,
            [NotNull] Func<string> getApplicationExecutableFileFunction,
            [NotNull] Func<string> getPrivateKeyPasswordFunction,
            [NotNull] Func<string, Action, Exception> performActionFunction)
        {
            this._getApplicationExecutableFileFunction = getApplicationExecutableFileFunction;
            this._getPrivateKeyPasswordFunction = getPrivateKeyPasswordFunction;
            this._performActionFunction = performActionFunction;
            this._sdkApplicationConfiguration = sdkApplicationConfiguration;
            this._sdkSecurityConfiguration = sdkApplicationConfiguration.SecurityConfiguration;
        }

        [CanBeNull]
        private static string ExtractCommonNameFromSubject([NotNull] string subject)
        {
            // Used as the start index of the common-name value, so it must point just past "CN="
            // and not at the 'C'.
            var subjectNameIndex = subject.IndexAfterOf("CN=", StringComparison.Ordinal);
            if (subjectNameIndex == -1)
                return null;

            // Without a later comma, the value runs to the end of the string, which Mid takes from
            // the index.
            var subjectNameLastIndex = subject.IndexOf(',', subjectNameIndex);

            return subjectNameLastIndex != -1
                ? subject.Substring(subjectNameIndex, subjectNameLastIndex - subjectNameIndex)
                : subject.Mid(subjectNameIndex);
        }

        /// <summary>
        /// Each of the four parts of the trust list is used only when its bit is set in
        /// SpecifiedLists. A set bit with a null list is treated as an empty collection.
        /// Application certificates and CRLs go to the TrustedPeerCertificates store, and issuer
        /// ones go to the TrustedIssuerCertificates store. Example: only the TrustedCertificates
        /// bit set, with two certificates, opens only the peer store.
        /// </summary>
        public Exception AddTrustList(UATrustListDataType trustList)
        {
            // Process the contents, if indicated.
            var specifiedLists = trustList.SpecifiedLists;
            // A clear bit yields null from the conditional, and the null-coalescing then
            // substitutes an empty collection, so later Count checks never see null.
            var certificates = ((specifiedLists & UATrustListMasks.TrustedCertificates) != 0
                ? trustList.TrustedCertificates
                : null) ?? new PkiCertificateCollection();

            var crls = ((specifiedLists & UATrustListMasks.TrustedCrls) != 0
                ? trustList.TrustedCrls
                : null) ?? new Collection<X509Crl>();

            var issuerCertificates = ((specifiedLists & UATrustListMasks.IssuerCertificates) != 0
                ? trustList.IssuerCertificates
                : null) ?? new PkiCertificateCollection();

            var issuerCrls = ((specifiedLists & UATrustListMasks.IssuerCrls) != 0
                ? trustList.IssuerCrls
                : null) ?? new Collection<X509Crl>();

            // With nothing to add, the method returns before reading either store identifier, so
            // an empty trust list succeeds even when no stores are configured.
            if ((certificates.Count == 0)
                && (crls.Count == 0)
                && (issuerCertificates.Count == 0)
                && (issuerCrls.Count == 0))
            {
                // Nothing to do
                return null;
            }

            // Obtain the paths to the stores
            var sdkTrustedApplicationStorePath = this._sdkSecurityConfiguration.TrustedIssuerCertificates!.StorePath;
            // Both store paths are read before either is needed, so TrustedIssuerCertificates and
            // TrustedPeerCertificates are both dereferenced whenever any list has content.
            var sdkTrustedInstanceStorePath = this._sdkSecurityConfiguration.TrustedPeerCertificates!.StorePath;

            // Process end-user entities (apps) certificates & CRLs...
            if (certificates.Count != 0 || crls.Count != 0)
            {
                // The path is checked only when there is content for this store.
                if (string.IsNullOrEmpty(sdkTrustedInstanceStorePath))
                    return new CustomException(
                        "The trusted peer certificate store path must not be empty.");

                // The first failure ends the method. Additions already made to this store are not
                // undone, and the issuer store is then left untouched.
                var exception = AddCertificatesAndCrls(sdkTrustedInstanceStorePath, certificates, crls);
                if (exception != null)
                    return exception;
            }

            // ...and the issuers certificates & CRLs.
            if (issuerCertificates.Count != 0 || issuerCrls.Count != 0)
            {
                // Reached only after the peer store step has succeeded or had nothing to do.
                if (string.IsNullOrEmpty(sdkTrustedApplicationStorePath))
                    return new CustomException(
                        "The trusted issuer certificate store path must not be empty.");

                // Issuer certificates and CRLs are written only after the peer store has been
                // handled successfully.
                var exception = AddCertificatesAndCrls(sdkTrustedApplicationStorePath, issuerCertificates, issuerCrls);
                if (exception != null)
                    return exception;
            }

            // Reaching here means every non-empty part was written to its store.
            return null;
        }

        /// <summary>
        /// Decodes sdkEncodeable in place from the stream, using a fresh default
        /// ServiceMessageContext on each call, so no namespace or factory state is shared between
        /// calls.
        /// </summary>
        public Exception BinaryDecodeSdkObject(Stream stream, IEncodeable sdkEncodeable)
        {
            // A new, default context per call; encodeables that depend on a configured context
            // will see only the defaults.
            var sdkServiceMessageContext = new ServiceMessageContext();
            var sdkBinaryDecoder = new BinaryDecoder(stream, sdkServiceMessageContext);
            try
            {
                {
                    // Decode fills the caller's object; on failure the object may already be
                    // partly filled.
                    var exception = this._performActionFunction("IEncodeable.Decode", () =>
                        sdkEncodeable.Decode(sdkBinaryDecoder));

                    if (exception != null)
                        return exception;
                }
            }

            finally
            {
                // Detach runs in the finally block, so it happens whether decoding succeeded,
                // returned an exception, or the wrapper itself threw.
                sdkBinaryDecoder.Detach();
            }

            return null;
        }

        /// <summary>
        /// Builds a certificate signing request either from a private key file plus the stored
        /// instance certificate, or from the instance certificate and key taken from the store. The
        /// extension test is case-insensitive, so "key.pem" and "KEY.PEM" both select PEM. A PFX
        /// file is rejected, and any other extension, including none, is an error.
        /// </summary>
        public Exception CreateCsr(string privateKeyFileName, string privateKeyPassword,
            IEnumerable<string> domainNames, out byte[] certificateSigningRequest)
        {
            // Set first so that every early return leaves the out value null.
            certificateSigningRequest = null;

            // Obtain the certificate for which the CSR will be created
            IPkiCertificate csrCertificate;
            // A null or empty file name selects the store-based branch below.
            if (!string.IsNullOrEmpty(privateKeyFileName)) // Specified
            {
                // The path is validated before any file access, so an invalid path never reaches
                // the file read.
                if (!PathUtilities.IsValidPath(privateKeyFileName))
                    return new ServiceResultException(
                            $"The path \"{privateKeyFileName}\" to private key file is not valid.")
                        .SetErrorId("BriviNex.{6FB9B54D}");

                // Read the specified private key file content
                byte[] privateKey;
                {
                    // The whole file is read into memory; a read failure is returned unchanged.
                    var exception = FileUtilities.TryReadAllBytes(privateKeyFileName, out privateKey);
                    if (exception != null)
                        return exception;
                }

                // Path.GetExtension keeps the leading dot and returns an empty string when there
                // is no extension, which falls to the default case.
                switch (Path.GetExtension(privateKeyFileName).ToUpperInvariant())
                {
                    case ".PEM":
                    {
                        {
                            // A PEM file supplies only the key, so the public certificate that the
                            // request describes comes from the instance store.
                            var exception = GetInstanceCertificate(out var instanceCertificate);
                            if (exception != null)
                                return exception;

                            // A successful lookup that finds nothing is turned into an error here,
                            // because the PEM key needs a certificate to attach to.
                            if (instanceCertificate == null)
                                return new ServiceResultException("Instance certificate was not found.")
                                    .SetErrorId("BriviNex.{31C571D8}");

                            X509Certificate2 tempCsrCertificate = null;
                            // Combines the stored instance certificate with the PEM key, decrypted
                            // with the caller's password, into one certificate that carries a
                            // private key.
                            exception = this._performActionFunction("CertificateFactory.CreateCertificateWithPEMPrivateKey", () =>
                                tempCsrCertificate = CertificateFactory.CreateCertificateWithPEMPrivateKey(
                                    (X509Certificate2) instanceCertificate, privateKey, privateKeyPassword));
                            if (exception != null)
                                return exception;

                            csrCertificate = new PkiCertificate(tempCsrCertificate!);
                        }

                        break;
                    }

                    // Returned immediately; a PFX key file is never read past this point, even
                    // though its bytes were already loaded above.
                    case ".PFX":
                    {
                        return new NotSupportedException(
                            "Creating a signing request using private key in PFX format is not " +
                            "supported in OPC Foundation UA-.NETStandard stack.")
                            .SetErrorId("BriviNex.{3101F912}");
                    }

                    // Any other extension, including an empty one, is rejected.
                    default:
                    {
                        return new ServiceResultException(
                            "The private key file extension does not specify a known private key format.")
                            .SetErrorId("BriviNex.{6DA11E65}");
                    }
                }
            }
            else // Not specified
            {
                // Try to get the private key from the instance certificate store
                {
                    // Takes both the certificate and its private key from the configured instance
                    // store, using the password callback.
                    var exception = GetInstanceCertificatePrivateKey(out csrCertificate);
                    if (exception != null)
                        return exception;
                }

                // Perhaps not found
                if (csrCertificate == null)
                    return new ServiceResultException(
                        "Instance certificate private key is not available.")
                        .SetErrorId("BriviNex.{B2F8062B}");
            }

            // Create the CSR file
            var domainNameList = domainNames.ToList();
            {
                byte[] tempCertificateSigningRequest = null;
                // The signing request is built from the chosen certificate's key and subject, plus
                // the domain names.
                var exception = this._performActionFunction("CertificateFactory.CreateSigningRequest", () =>
                    tempCertificateSigningRequest = CertificateFactory.CreateSigningRequest(
                        (X509Certificate2) csrCertificate, domainNameList));

                if (exception != null)
                    return exception;

                // The out value is assigned only after the SDK call succeeds, so it stays null on
                // every failure path.
                certificateSigningRequest = tempCertificateSigningRequest;
            }

            return null;
        }

        /// <summary>
        /// Hands back the same configuration object given to the constructor, not a copy; changes
        /// made by the caller affect this instance.
        /// </summary>
        public Exception GetApplicationConfiguration(out ApplicationConfiguration sdkApplicationConfiguration)
        {
            sdkApplicationConfiguration = this._sdkApplicationConfiguration;
            return null;
        }

        /// <summary>
        /// Builds a manifest from the configuration. Null names and URIs become empty strings, and
        /// each missing store identifier yields an empty path. Discovery URIs and server
        /// capabilities are always new, empty collections.
        /// </summary>
        public Exception GetApplicationManifest(out UAApplicationManifest applicationManifest)
        {
            applicationManifest = new UAApplicationManifest
            {
                ApplicationName = this._sdkApplicationConfiguration.ApplicationName ?? string.Empty,
                ApplicationType =
                    UAApplicationTypesUtilities.FromSdkApplicationType(this._sdkApplicationConfiguration
                        .ApplicationType),
                ApplicationUriString = this._sdkApplicationConfiguration.ApplicationUri ?? string.Empty,
                DiscoveryUriStrings = new StringCollection(),
                HttpsIssuerStorePath = (this._sdkSecurityConfiguration.HttpsIssuerCertificates?.StorePath ?? ""),
                HttpsTrustedStorePath = (this._sdkSecurityConfiguration.TrustedHttpsCertificates?.StorePath ?? ""),
                InstanceCertificateSubject = this._sdkSecurityConfiguration.ApplicationCertificate?.SubjectName ?? "",
                InstanceIssuerStorePath = (this._sdkSecurityConfiguration.TrustedIssuerCertificates?.StorePath ?? ""),
                InstanceOwnStorePath = this._sdkSecurityConfiguration.ApplicationCertificate?.StorePath ?? "",
                InstanceTrustedStorePath = (this._sdkSecurityConfiguration.TrustedPeerCertificates?.StorePath ?? ""),
                ProductUriString = this._sdkApplicationConfiguration.ProductUri ?? string.Empty,
                RejectedStorePath = this._sdkSecurityConfiguration.RejectedCertificateStore?.StorePath ?? "",
                ServerCapabilities = new StringCollection(),
                UserIssuerStorePath = (this._sdkSecurityConfiguration.UserIssuerCertificates?.StorePath ?? ""),
                UserTrustedStorePath = (this._sdkSecurityConfiguration.TrustedUserCertificates?.StorePath ?? ""),
            };

            // Always succeeds; nothing in the manifest is checked.
            return null;
        }

        /// <summary>
        /// Builds the group of eight stores from the security configuration. A missing rejected or
        /// application-certificate identifier yields a FailingPkiStore rather than an error.
        /// Trusted peer and issuer identifiers are dereferenced directly. Missing user and HTTPS
        /// identifiers pass an empty path to NetSdkPkiStore.Create.
        /// </summary>
        public Exception GetApplicationStoreGroup(out IPkiApplicationStoreGroup pkiApplicationStoreGroup)
        {
            // When the identifier is absent, the FailingPkiStore receives a factory that creates
            // the exception, so the group can still be built and the error is produced by that
            // store instead of by this method.
            var rejectedStore = ((this._sdkSecurityConfiguration.RejectedCertificateStore != null)
                ? (IPkiStore) NetSdkPkiStore.Create(this._sdkSecurityConfiguration.RejectedCertificateStore.StorePath ?? "")
                : new FailingPkiStore(() =>
                    new CustomException(
                        "The rejected certificate store identifier is not specified in the security configuration.")
                        .SetErrorId("BriviNex.{7C6ED2EA}")))!;

            // Same fallback as the rejected store, applied to the application's own certificate
            // store.
            var instanceOwnStore = ((this._sdkSecurityConfiguration.ApplicationCertificate != null)
                ? (IPkiStore) NetSdkPkiStore.Create(this._sdkSecurityConfiguration.ApplicationCertificate.StorePath ?? "")
                : new FailingPkiStore(() =>
                    new CustomException(
                        "The application instance certificate identifier is not specified in the " +
                        "security configuration.").SetErrorId("BriviNex.{DB5AE60A}")))!;

            // Unlike the user and HTTPS stores, this identifier is dereferenced with "!" and has
            // no fallback.
            var instanceTrustedStore =
                NetSdkPkiStore.Create(this._sdkSecurityConfiguration.TrustedPeerCertificates!.StorePath ?? "")!;

            var instanceIssuerStore =
                NetSdkPkiStore.Create(this._sdkSecurityConfiguration.TrustedIssuerCertificates!.StorePath ?? "")!;

            var userTrustedStore =
                NetSdkPkiStore.Create(this._sdkSecurityConfiguration.TrustedUserCertificates?.StorePath ?? "")!;

            var userIssuerStore =
                NetSdkPkiStore.Create(this._sdkSecurityConfiguration.UserIssuerCertificates?.StorePath ?? "")!;

            var httpsTrustedStore =
                NetSdkPkiStore.Create(this._sdkSecurityConfiguration.TrustedHttpsCertificates?.StorePath ??
                                               "")!;

            var httpsIssuerStore =
                NetSdkPkiStore.Create(this._sdkSecurityConfiguration.HttpsIssuerCertificates?.StorePath ??
                                               "")!;

            // The constructor takes the stores by position, so the argument order must match its
            // parameters: rejected, own, trusted and issuer for the instance, then for users, then
            // for HTTPS.
            pkiApplicationStoreGroup = new NetSdkPkiApplicationStoreGroup(
                rejectedStore, instanceOwnStore,
                instanceTrustedStore, instanceIssuerStore,
                userTrustedStore, userIssuerStore,
                httpsTrustedStore, httpsIssuerStore);

            return null;
        }

        /// <summary>
        /// Looks up the instance certificate through the rebuilt identifier. A certificate that is
        /// not found gives a null out value and a null exception, so callers must test for null
        /// separately from failure.
        /// </summary>
        public Exception GetInstanceCertificate(out IPkiCertificate pkiCertificate)
        {
            pkiCertificate = null;

            {
                // Fails when the configured store path or subject name is empty, before any store
                // access.
                var exception = GetSdkInstanceCertificateIdentifier(this._sdkSecurityConfiguration,
                    out var sdkCertificateIdentifier);
                if (exception != null)
                    return exception;

                X509Certificate2 tempCertificate = null;
                // Find(true) is the SDK lookup that asks for a certificate with a private key.
                // Result blocks on the task, so a faulted lookup surfaces inside the action, where
                // the wrapper turns it into the returned exception.
                exception = this._performActionFunction("CertificateIdentifier.Find", () =>
                    tempCertificate = sdkCertificateIdentifier!.Find(true).Result);

                if (exception != null)
                    return exception;

                // Wraps the found certificate, or passes on null when nothing was found.
                pkiCertificate = tempCertificate == null ? null : new PkiCertificate(tempCertificate!);
            }

            return null;
        }

        /// <summary>
        /// Outcomes: lookup failure returns that exception; no certificate gives a null result and
        /// null exception; a certificate without a private key is an error; otherwise the key is
        /// loaded with the password and the loaded certificate is wrapped.
        /// </summary>
        public Exception GetInstanceCertificatePrivateKey(out IPkiCertificate privateKeyPkiCertificate)
        {
            privateKeyPkiCertificate = null;

            // Fetched before the identifier check, so the callback runs even when the
            // configuration is incomplete.
            var password = this._getPrivateKeyPasswordFunction();

            {
                var exception = GetSdkInstanceCertificateIdentifier(this._sdkSecurityConfiguration,
                    out var sdkCertificateIdentifier);
                if (exception != null)
                    return exception;

                X509Certificate2 tempCertificate = null;
                exception = this._performActionFunction("CertificateIdentifier.Find", () =>
                    tempCertificate = sdkCertificateIdentifier!.Find(true).Result);

                if (exception != null)
                    return exception;

                // Not an error here; CreateCsr converts this null into its own "not available"
                // error.
                if (tempCertificate == null)
                    return null;

                // Checked before LoadPrivateKey, so a certificate stored without a key is reported
                // without a load attempt.
                if (!tempCertificate.HasPrivateKey)
                    return new ServiceResultException(
                        "The instance certificate has been found, but it has no private key.")
                        .SetErrorId("BriviNex.{9669A704}");

                var privateKeyPassword = password;
                X509Certificate2 tempPrivateKeyCertificate = null;
                // Loads a second copy of the certificate that carries the private key, unlocked
                // with the password; the lookup result above is only used for the presence checks.
                exception = this._performActionFunction("CertificateIdentifier.LoadPrivateKey", () =>
                    tempPrivateKeyCertificate =
                        sdkCertificateIdentifier!.LoadPrivateKey(privateKeyPassword).Result);

                if (exception != null)
                    return exception;

                // A load that completes but yields null is passed on as a null result, not an
                // error.
                privateKeyPkiCertificate = tempPrivateKeyCertificate == null
                    ? null
                    : new PkiCertificate(tempPrivateKeyCertificate!);
            }

            return null;
        }

        /// <summary>
        /// Builds an SDK RegisteredApplication from the configuration's names, URIs and store
        /// paths. Both key file paths are left null.
        /// </summary>
        public Exception GetRegisteredApplication(out RegisteredApplication sdkRegisteredApplication)
        {
            sdkRegisteredApplication = null;

            // Read from the application configuration at call time, not from the field cached in
            // the constructor.
            var securityConfiguration = this._sdkApplicationConfiguration.SecurityConfiguration;

            Exception exception;
            // Success here guarantees that ApplicationCertificate is non-null with a non-empty
            // path and subject, which the initializer below relies on when it dereferences it.
            exception = GetSdkInstanceCertificateIdentifier(securityConfiguration, out var sdkCertificateIdentifier);
            if (exception != null)
                return exception;

            var registeredApplication = new RegisteredApplication
            {
                ApplicationName = this._sdkApplicationConfiguration.ApplicationName,
                ApplicationUri = this._sdkApplicationConfiguration.ApplicationUri,
                CertificatePrivateKeyPath = null,
                CertificatePublicKeyPath = null,
                CertificateSubjectName = sdkCertificateIdentifier!.SubjectName,
                CertificateStorePath = securityConfiguration.ApplicationCertificate.StorePath,
                IssuerListStorePath = securityConfiguration.TrustedIssuerCertificates!.StorePath,
                ProductUri = this._sdkApplicationConfiguration.ProductUri,
                TrustListStorePath = securityConfiguration.TrustedPeerCertificates!.StorePath,
            };

            sdkRegisteredApplication = registeredApplication;

            return null;
        }

        /// <summary>
        /// Exports the configuration as an SDK SecuredApplication. Only store identifiers are
        /// exported, with the TrustedCertificates and IssuerCertificates lists left null. The
        /// application certificate entry is filled only when the instance certificate is actually
        /// found.
        /// </summary>
        public Exception GetSecuredApplication(out Opc.Ua.Security.SecuredApplication sdkSecuredApplication)
        {
            // Copies path, type and validation options, converting the options to the int the
            // exported type stores.
            Opc.Ua.Security.CertificateStoreIdentifier MakeSdkSecurityCertificateIdentifier(
                CertificateStoreIdentifier sdkCertificateStoreIdentifier)
            {
                return new Opc.Ua.Security.CertificateStoreIdentifier
                {
                    StorePath = sdkCertificateStoreIdentifier.StorePath,
                    StoreType = sdkCertificateStoreIdentifier.StoreType,
                    ValidationOptions = (int) sdkCertificateStoreIdentifier.ValidationOptions,
                };
            }

            sdkSecuredApplication = null;

            // Sent as a constant string; the configuration's own mode is not consulted.
            string configurationMode = "about:invalid";
            var productName = this._sdkApplicationConfiguration.ApplicationName;
            // The executable path comes from the injected callback, since the configuration does
            // not carry it.
            var applicationExecutableFile = this._getApplicationExecutableFileFunction();

            var securityConfiguration = this._sdkApplicationConfiguration.SecurityConfiguration;

            Exception exception;
            // A lookup failure ends the export, but a certificate that is not found does not; the
            // export then has no application certificate.
            exception = GetInstanceCertificate(out var instanceCertificate);
            if (exception != null)
                return exception;

            Opc.Ua.Security.CertificateIdentifier instanceCertificateIdentifier = null;
            if (instanceCertificate != null)
            {
                // Subject and thumbprint come from the found certificate, while store path and
                // type come from the configured identifier.
                instanceCertificateIdentifier = new Opc.Ua.Security.CertificateIdentifier()
                {
                    StorePath = securityConfiguration.ApplicationCertificate.StorePath,
                    StoreType = securityConfiguration.ApplicationCertificate.StoreType,
                    SubjectName = instanceCertificate.Subject,
                    Thumbprint = instanceCertificate.Thumbprint
                };
            }

            // Trusted peer and issuer identifiers are dereferenced directly; only the rejected
            // store is optional.
            var trustedCertificateStoreIdentifier =
                MakeSdkSecurityCertificateIdentifier(securityConfiguration.TrustedPeerCertificates!);
            var issuerCertificateStoreIdentifier =
                MakeSdkSecurityCertificateIdentifier(securityConfiguration.TrustedIssuerCertificates!);
            var rejectedCertificateStoreIdentifier = securityConfiguration.RejectedCertificateStore == null
                ? null
                : MakeSdkSecurityCertificateIdentifier(securityConfiguration.RejectedCertificateStore);

            // LastExportTime uses local time. Base addresses and security profiles are new, empty
            // lists.
            var securedApplication = new Opc.Ua.Security.SecuredApplication
            {
                ApplicationName = this._sdkApplicationConfiguration.ApplicationName,
                ApplicationUri = this._sdkApplicationConfiguration.ApplicationUri,
                ApplicationType = this._sdkApplicationConfiguration.ApplicationType,
                ProductName = productName,
                ConfigurationMode = configurationMode,
                LastExportTime = DateTime.Now,
                ConfigurationFile = string.Empty,
                ExecutableFile = applicationExecutableFile!,
                ApplicationCertificate = instanceCertificateIdentifier,
                TrustedCertificateStore = trustedCertificateStoreIdentifier,
                TrustedCertificates = null,
                IssuerCertificateStore = issuerCertificateStoreIdentifier,
                IssuerCertificates = null,
                RejectedCertificatesStore = rejectedCertificateStoreIdentifier,
                BaseAddresses = new Opc.Ua.Security.ListOfBaseAddresses(),
                SecurityProfiles = new Opc.Ua.Security.ListOfSecurityProfiles(),
            };

            sdkSecuredApplication = securedApplication;

            return null;
        }

        /// <summary>
        /// Opens the instance certificate store and deletes every certificate whose Subject exactly
        /// equals the configured subject name. The comparison is ordinal, so "CN=App, O=Org" and
        /// "CN=App,O=Org" are different subjects.
        /// </summary>
        public Exception RemoveInstanceCertificate()
        {
            {
                var exception = GetSdkInstanceCertificateIdentifier(this._sdkSecurityConfiguration,
                    out var sdkCertificateIdentifier);
                if (exception != null)
                    return exception;

                ICertificateStore sdkStore = null;
                try
                {
                    // OpenStore gives an SDK store handle that this method owns and disposes in
                    // finally.
                    exception = this._performActionFunction("CertificateIdentifier.OpenStore", () =>
                        sdkStore = sdkCertificateIdentifier!.OpenStore());

                    if (exception != null)
                        return exception;

                    // A null store is reported separately from an exception raised while opening
                    // it.
                    if (sdkStore == null)
                        return
                            new CustomException(
                                    $"Certificate store for removing certificate identifier " +
                                    $"\"{sdkCertificateIdentifier}\" was not found.")
                                .SetErrorId("BriviNex.{F4F767F9}");

                    // Every certificate with this subject is removed, whatever its thumbprint.
                    exception = RemoveCertificates(sdkStore, sdkCertificateIdentifier!.SubjectName ?? "");
                    if (exception != null)
                        return exception;
                }

                finally
                {
                    // Runs on every exit after the store was opened, including the early returns
                    // inside the try block.
                    sdkStore?.Dispose();
                }
            }

            return null;
        }

        /// <summary>
        /// Installs a new instance certificate. First the common names of the supplied and
        /// configured certificates must match. The new certificate gets its private key either from
        /// the existing stored certificate, when formattedPrivateKey is null, or from the supplied
        /// key bytes. The steps then run in order: add it to the store, replace the configured
        /// identifier, validate the client configuration, remove older certificates with the same
        /// subject, and add the new one to the trusted store. A failure after the add leaves the
        /// earlier steps in place.
        /// </summary>
        public Exception SetInstanceCertificate(IPkiCertificate certificate, string privateKeyFormat,
            byte[] formattedPrivateKey)
        {
            // Read up front; it is only used on the merge branch, when the existing certificate's
            // key is loaded.
            var password = this._getPrivateKeyPasswordFunction();

            {
                var exception = GetSdkInstanceCertificateIdentifier(this._sdkSecurityConfiguration,
                    out var sdkCertificateIdentifier);
                if (exception != null)
                    return exception;

                // Declared outside the try block so that finally can dispose it on every exit.
                ICertificateStore sdkStore = null;
                try
                {
                    exception = this._performActionFunction("CertificateIdentifier.OpenStore", () =>
                        sdkStore = sdkCertificateIdentifier!.OpenStore());

                    if (exception != null)
                        return exception;

                    if (sdkStore == null)
                        return
                            new CustomException(
                                    $"Certificate store for setting certificate identifier " +
                                    $"\"{sdkCertificateIdentifier}\" was not found.")
                                .SetErrorId("BriviNex.{0844C39C}");

                    // Check that the common name of both certificates is identical
                    var supplCertificateName = ExtractCommonNameFromSubject(certificate.Subject);
                    // The configured subject name falls back to an empty string, so an absent name
                    // yields a null common name rather than an exception.
                    var destCertificateName =
                        ExtractCommonNameFromSubject(sdkCertificateIdentifier!.SubjectName ?? "");

                    // Only the common names must agree, compared ordinally and case-sensitively.
                    // Example: "CN=App, O=A" against "CN=App, O=B" passes, because both give
                    // "App".
                    if (supplCertificateName != destCertificateName)
                    {
                        return
                            new CustomException(
                                    $"The application instance certificate common name \"{supplCertificateName}\" is " +
                                    $"incorrect. It should be \"{destCertificateName}\".")
                                .SetErrorId("BriviNex.{23A40DAB}");
                    }

                    X509Certificate2 newCertificate = null;
                    // With no key bytes, the signed certificate is merged with the private key
                    // already held by the stored certificate.
                    if (formattedPrivateKey == null)
                    {
                        {
                            X509Certificate2 oldCertificate = null;
                            // The old certificate must be present and must have a private key;
                            // both checks below fail with the same message and different details.
                            exception = this._performActionFunction("CertificateIdentifier.Find", () =>
                                oldCertificate = sdkCertificateIdentifier!.Find(true).Result);

                            if (exception != null)
                                return exception;

                            if (oldCertificate == null)
                                return new ServiceResultException("Failed to merge signed certificate with the private key.")
                                    .SetErrorId("BriviNex.{7124B6CA}")
                                    .AddDetail("Old certificate not found.");

                            if (!oldCertificate.HasPrivateKey)
                                return new ServiceResultException("Failed to merge signed certificate with the private key.")
                                    .SetErrorId("BriviNex.{42D06E15}")
                                    .AddDetail("The old certificate has no private key.");

                            // Load the private key
                            {
                                var privateKeyPassword = password;
                                // LoadPrivateKey replaces oldCertificate with a copy that carries
                                // the key, unlocked with the password from the callback.
                                exception = this._performActionFunction("CertificateIdentifier.LoadPrivateKey", () =>
                                    oldCertificate = sdkCertificateIdentifier!.LoadPrivateKey(privateKeyPassword).Result);

                                if (exception != null)
                                    return exception;

                                if (oldCertificate == null)
                                {
                                    return
                                        new ServiceResultException("Failed to merge signed certificate with the private key.")
                                            .SetErrorId("BriviNex.{29FFD13F}")
                                            .AddDetail("Could not load the private key for the certificate.");
                                }
                            }

                            // Attaches the old certificate's private key to the supplied public
                            // certificate.
                            exception = this._performActionFunction("CertificateFactoryUtilities.CreateCertificateWithPrivateKey",
                                () => newCertificate = CertificateFactoryUtilities.CreateCertificateWithPrivateKey(
                                    (X509Certificate2) certificate, oldCertificate));

                            if (exception != null)
                                return exception;
                        }
                    }
                    else
                    {
                        // Builds the certificate from the supplied key bytes in the given format;
                        // see CreateCertificateWithPrivateKey.
                        exception = CreateCertificateWithPrivateKey(certificate, privateKeyFormat, formattedPrivateKey,
                            out newCertificate);

                        if (exception != null)
                            return exception;

                        // Only certificates built from supplied key bytes are passed through
                        // CertificateFactory.Load, with true as its second argument.
                        exception = this._performActionFunction("CertificateFactory.Load", () =>
                            newCertificate = CertificateFactory.Load(newCertificate, true));

                        if (exception != null)
                            return exception;
                    }

                    // The new certificate is added before the configuration is changed, so a later
                    // failure leaves it in the store.
                    exception = this._performActionFunction("ICertificateStore.Add", () =>
                        sdkStore!.Add(newCertificate));

                    if (exception != null)
                        return exception;

                    // Replaces the configured identifier. Store path, type and validation options
                    // carry over from the old identifier, the subject is the supplied
                    // certificate's Subject, and the thumbprint and raw data come from the new
                    // certificate.
                    this._sdkSecurityConfiguration.ApplicationCertificate = new CertificateIdentifier
                    {
                        Certificate = newCertificate,
                        RawData = newCertificate.RawData,
                        StorePath = sdkCertificateIdentifier.StorePath,
                        StoreType = sdkCertificateIdentifier.StoreType,
                        SubjectName = certificate.Subject,
                        Thumbprint = newCertificate.Thumbprint,
                        ValidationOptions = sdkCertificateIdentifier.ValidationOptions,
                    };

                    // Validate is called for the client application type and waited on
                    // synchronously. On failure, a detail is added to the returned exception, but
                    // the store and configuration changes above remain.
                    exception = this._performActionFunction("ApplicationConfiguration.Validate", () =>
                        this._sdkApplicationConfiguration.Validate(ApplicationType.Client).Wait());
                    if (exception != null)
                    {
                        exception.AddDetail("The error occurred while validating " +
                                            "the (client) application configuration when setting the new instance certificate.");
                        return exception;
                    }

                    // Keeps only the new thumbprint among certificates with the new subject. Its
                    // returned exception is not examined, so the trusted-store step still runs.
                    RemoveCertificatesExcept(sdkStore, newCertificate.Subject ?? "", newCertificate.Thumbprint);

                    // Add the certificate to the trusted store
                    {
                        // A temporary configuration carrying only the shared security
                        // configuration, passed to the shim that adds the certificate to the
                        // trusted store.
                        var applicationConfiguration = new ApplicationConfiguration()
                            {SecurityConfiguration = this._sdkSecurityConfiguration};

                        exception = this._performActionFunction("ApplicationInstance.AddToTrustedStore", () =>
                            ApplicationInstanceShim.AddToTrustedStore(applicationConfiguration, newCertificate));

                        if (exception != null)
                            return exception;
                    }
                }

                finally
                {
                    // The store handle is disposed on every path, after the trusted-store step has
                    // finished.
                    sdkStore?.Dispose();
                }
            }

            return null;
        }

        /// <summary>
        /// Opens the store at the given path and adds each certificate whose thumbprint is not
        /// already there, then adds every CRL with no presence check. The first failure returns at
        /// once, and additions already made stay in the store.
        /// </summary>
        [CanBeNull]
        private Exception AddCertificatesAndCrls([NotNull] string certificateStorePath,
            [NotNull] [ElementsNotNull] PkiCertificateCollection certificateCollection, [NotNull] IEnumerable<X509Crl> crls)
        {
            // Open the store
            var sdkCertificateStoreIdentifier = new CertificateStoreIdentifier();
            // Fills the identifier from the path text before the store is opened.
            sdkCertificateStoreIdentifier.UpdateFrom(certificateStorePath);
            ICertificateStore sdkStore = null;
            try
            {
                {
                    // Opening happens inside the try block so that a store opened before any later
                    // failure is still disposed.
                    var exception = this._performActionFunction("CertificateStoreIdentifier.OpenStore", () =>
                        sdkStore = sdkCertificateStoreIdentifier.OpenStore());

                    if (exception != null)
                        return exception;
                }

                foreach (var certificate in certificateCollection)
                {
                    X509Certificate2Collection tempCertificateCollection = null;
                    {
                        // The thumbprint lookup is waited on synchronously inside the action.
                        var exception = this._performActionFunction("ICertificateStore.FindByThumbprint", () =>
                            tempCertificateCollection = sdkStore!.FindByThumbprint(certificate.Thumbprint).Result);

                        if (exception != null)
                            return exception;
                    }

                    // Duplicates are detected by thumbprint only; a certificate already in the
                    // store is skipped without error.
                    if (tempCertificateCollection.Count == 0)
                    {
                        // The store receives a new X509Certificate2 built from the wrapped
                        // certificate.
                        var exception = this._performActionFunction("ICertificateStore.Add", () =>
                            sdkStore!.Add(new X509Certificate2((X509Certificate2) certificate)));

                        if (exception != null)
                            return exception;
                    }
                }

                foreach (var crl in crls)
                {
                    // Each CRL is rebuilt from its raw bytes as an SDK X509CRL and added, even if
                    // the store already holds it.
                    var exception = this._performActionFunction("ICertificateStore.AddCRL", () =>
                        sdkStore!.AddCRL(new X509CRL(crl.RawData)));

                    if (exception != null)
                        return exception;
                }
            }
            finally
            {
                // Disposes the store on every exit, including early returns from the loops.
                sdkStore?.Dispose();
            }

            return null;
        }

        /// <summary>
        /// "PEM" (exact, case-sensitive) expects UTF-8 text with a PKCS#1 "RSA PRIVATE KEY"
        /// section, attaches that RSA key to the given certificate, and fails for non-RSA keys. Any
        /// other format string loads the bytes as a complete certificate with an empty password. In
        /// that branch the certificate argument is not read, so the result comes from the bytes
        /// alone.
        /// </summary>
        [CanBeNull]
        private Exception CreateCertificateWithPrivateKey([NotNull] IPkiCertificate certificateNoPrivateKey,
            [NotNull] string privateKeyFormat, [NotNull] byte[] formattedPrivateKey,
            [CanBeNull] out X509Certificate2 certificate)
        {
            certificate = null;

            switch (privateKeyFormat)
            {
                case "PEM":
                {
                    Exception exception;

                    {
                        // The key bytes must decode as UTF-8 text before the PEM section can be
                        // found.
                        exception = Encoding.UTF8.TryGetString(formattedPrivateKey, out var privateKeyStr);
                        if (exception != null)
                            return new CustomException(
                                    $"An error occurred converting the PEM formatted private key ({formattedPrivateKey.Length} bytes) to a string.",
                                    exception: exception)
                                .SetErrorId("BriviNex.{8C04DDA9}");

                        // Only a section with this exact label is accepted, so a PKCS#8 "PRIVATE
                        // KEY" block fails here.
                        exception = CryptographyUtilities.TryGetBytesFromPem(privateKeyStr,
                            "RSA PRIVATE KEY", out var privateKeyWithoutPem);

                        if (exception != null)
                            return new CustomException(
                                    $"Cannot get section \"{"RSA PRIVATE KEY"}\" from the PEM string " +
                                    $"(length: {privateKeyStr.Length}).", exception: exception)
                                .SetErrorId("BriviNex.{70E29C8C}");

                        // The RSA object lives only until the copy with the private key has been
                        // made.
                        using (var rsaPrivateKey = System.Security.Cryptography.RSA.Create())
                        {
                            exception = rsaPrivateKey.TryImportRSAPrivateKey(privateKeyWithoutPem,
                                out int bytesDecoded);

                            if (exception != null)
                                return new CustomException(
                                        "Error importing public/private keypair from a PKCS#1 RSAPrivateKey " +
                                        "structure after decryption (PKCS#1 RSAPrivateKey structure in the ASN.1-BER encoding was expected).",
                                        exception: exception)
                                    .SetErrorId("BriviNex.{963E78E3}");


                            // The copy carries the RSA key and the public data of the supplied
                            // certificate, and becomes the out value.
                            exception = ((X509Certificate2) certificateNoPrivateKey).TryCopyWithPrivateKey(
                                rsaPrivateKey, out certificate);

                            if (exception != null)
                                return new CustomException(
                                        "Error generating a new RSA certificate by combining a private key with the public key of an RSA certificate.",
                                        exception: exception)
                                    .SetErrorId("BriviNex.{707FD51F}");
                        }
                    }
                    break;
                }

                default:
                    // Empty bytes are rejected before the load is attempted, with their own error.
                    if (formattedPrivateKey.Length == 0)
                    {
                        return new CustomException("X.509 certificate raw data must not be empty.")
                            .SetErrorId("BriviNex.{FF04B1B1}");
                    }

                    {
                        // Loaded with an empty password and the Exportable flag, so
                        // password-protected PFX data fails here.
                        var exception = X509Certificate2Utilities.TryNew(formattedPrivateKey, string.Empty,
                            X509KeyStorageFlags.Exportable, out certificate);
                        if (exception != null)
                        {
                            var customException = new CustomException("Error creating an X.509 certificate " +
                                                                      "from a raw data array.", exception: exception)
                                .SetErrorId("BriviNex.{8E0813D0}");
                            // Format hints are added only for cryptographic errors; any other
                            // exception is returned with just the general message.
                            if (exception is System.Security.Cryptography.CryptographicException)
                            {
                                if (privateKeyFormat == "PFX")
                                {
                                    customException.AddDetail("A certificate in PKCS12 (PFX) format was expected.");
                                    // Matches the platform's exact message text, so the extra hint
                                    // appears only when the message is worded exactly this way.
                                    if (exception.Message == "The provided PFX data contains no certificates.")
                                    {
                                        customException.AddDetail(
                                            "It is possible that the file contains only the private key, " +
                                            "without the certificate. Opening such PFX files is not supported in .NET.");
                                    }
                                }
                                else
                                {
                                    customException.AddDetail($"This can be due to unrecognized format of the private key " +
                                                              $"(\"{privateKeyFormat}\"). A certificate in PKCS12 (PFX) format is expected.");
                                }
                            }

                            return customException;
                        }
                    }
                    break;
            }

            return null;
        }

        /// <summary>
        /// Checks that the configured instance certificate identifier has a store path and then a
        /// subject name, in that order. It returns a new identifier with the same certificate, raw
        /// data, thumbprint and validation options. The store type is derived from the path rather
        /// than copied.
        /// </summary>
        [CanBeNull]
        private Exception GetSdkInstanceCertificateIdentifier([NotNull] SecurityConfiguration sdkSecurityConfiguration,
            [CanBeNull] out CertificateIdentifier sdkInstanceCertificateIdentifier)
        {
            sdkInstanceCertificateIdentifier = null;
            // When the identifier is null, both values below are null, so the store-path error is
            // the one reported.
            var sdkCertificateIdentifier = sdkSecurityConfiguration.ApplicationCertificate; // Can be null
            var certificateStorePath = sdkCertificateIdentifier?.StorePath;
            var subjectName = sdkCertificateIdentifier?.SubjectName;
            if (string.IsNullOrEmpty(certificateStorePath))
                return
                    new CustomException("The application instance certificate store path must not be empty.")
                        .SetErrorId("BriviNex.{3A719555}");
            if (string.IsNullOrEmpty(subjectName))
                return new CustomException("The application certificate subject name must not be empty.")
                    .SetErrorId("BriviNex.{C27F2AA2}");


            // A new object, so callers that work with it do not change the configured identifier
            // object itself; Certificate and RawData still refer to the same instances.
            sdkInstanceCertificateIdentifier = new CertificateIdentifier
            {
                Certificate = sdkCertificateIdentifier.Certificate,
                RawData = sdkCertificateIdentifier.RawData,
                StorePath = certificateStorePath,
                StoreType = CertificateStoreIdentifier.DetermineStoreType(certificateStorePath),
                SubjectName = subjectName,
                Thumbprint = sdkCertificateIdentifier.Thumbprint,
                ValidationOptions = sdkCertificateIdentifier.ValidationOptions,
            };
            return null;
        }

        /// <summary>
        /// Passes null as the thumbprint to keep, so every certificate with this subject is
        /// deleted.
        /// </summary>
        [CanBeNull]
        private Exception RemoveCertificates([NotNull] ICertificateStore sdkCertificateStore, [NotNull] string subject)
        {
            return RemoveCertificatesExcept(sdkCertificateStore, subject, null);
        }

        /// <summary>
        /// Enumerates the whole store and deletes, by thumbprint, each certificate whose Subject
        /// equals the given subject exactly, except the one with exceptThumbprint. The first failed
        /// delete stops the loop, and earlier deletes remain.
        /// </summary>
        [CanBeNull]
        private Exception RemoveCertificatesExcept([NotNull] ICertificateStore sdkCertificateStore,
            [NotNull] string subject, [CanBeNull] string exceptThumbprint)
        {
            // Get the list of certificates in the store
            X509Certificate2Collection certificateCollection = null;
            {
                // The enumeration is waited on synchronously, so its whole content is listed
                // before any delete starts.
                var exception = this._performActionFunction("ICertificateStore.Enumerate", () =>
                    certificateCollection = sdkCertificateStore.Enumerate().Result);

                if (exception != null)
                    return exception;
            }

            // Delete all matching certificates, except the one with the given thumbprint
            foreach (var certificateInStore in certificateCollection)
            {
                // Example: subject "CN=App" with certificates A and B having that subject and
                // exceptThumbprint set to B's thumbprint deletes only A; with null, both are
                // deleted.
                if ((certificateInStore.Subject == subject) && (certificateInStore.Thumbprint != exceptThumbprint))
                {
                    // Each delete is waited on before the next certificate is examined.
                    var exception = this._performActionFunction("ICertificateStore.Delete", () =>
                        sdkCertificateStore.Delete(certificateInStore.Thumbprint).Wait());
                    if (exception != null)
                        return exception;
                }
            }

            return null;
        }
    }
}
