/*
 * Exposes an OPC UA SDK ApplicationConfiguration through the ISdkClientApplication interface. It
 * reads application metadata and certificate store paths, finds and replaces the application
 * instance certificate, and adds certificates and CRLs to the trusted peer and issuer stores.
 * Failures come back as a returned Exception, and null means success. Each SDK call that may fail
 * is passed, with an operation name, to the injected perform-action delegate, which returns the
 * resulting exception. The configuration, its security part and three delegates are fixed at
 * construction. The instance-certificate methods each build a fresh identifier through
 * GetSdkInstanceCertificateIdentifier, and any store they open is disposed in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using JetBrains.Annotations;
using Opc.Ua;
using Opc.Ua.Gds.Client;
using BriviNex.BaseLib.Collections.ObjectModel;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Internal;
using BriviNex.BaseLib.Security.Cryptography.X509Certificates;
using BriviNex.EasyOpc.UA.Administration;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Gds;
using BriviNex.EasyOpc.UA.Gds.Internal;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Shims;
using BriviNex.EasyOpc.UA.Sdk.Utilities;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer
{
    /// <summary>
    /// Holds no mutable state of its own beyond the readonly fields, so every call re-reads the
    /// stores and the configuration objects given at construction.
    /// </summary>
    internal class SdkApplicationConfigurationClientApplication : ISdkClientApplication
    {
        #region Constructor

        /// <summary>
        /// The security configuration is taken from the application configuration once, here.
        /// Methods that use _sdkSecurityConfiguration keep seeing that object even if
        /// SecurityConfiguration is replaced later, while GetRegisteredApplication and
        /// GetSecuredApplication read it again from _sdkApplicationConfiguration on each call.
        /// </summary>
        public SdkApplicationConfigurationClientApplication(
            [NotNull] ApplicationConfiguration sdkApplicationConfiguration,
            [NotNull] Func<string> getApplicationExecutableFileFunction,
            [NotNull] Func<string> getPrivateKeyPasswordFunction,
            [NotNull] Func<string, Action, Exception> performActionFunction)
        {
            _getApplicationExecutableFileFunction = getApplicationExecutableFileFunction;
            _getPrivateKeyPasswordFunction = getPrivateKeyPasswordFunction;
            _performActionFunction = performActionFunction;

            _sdkApplicationConfiguration = sdkApplicationConfiguration;
            _sdkSecurityConfiguration = sdkApplicationConfiguration.SecurityConfiguration;
        }

        #endregion

        #region Interface ISdkClientApplication

        /// <summary>
        /// Each of the four lists is used only when its bit is set in SpecifiedLists, and an empty
        /// collection stands in otherwise. For example, with only the TrustedCertificates bit set
        /// and two certificates in the list, the peer store gets those two and the issuer store is
        /// never opened.
        /// </summary>
        [CanBeNull]
        public Exception AddTrustList([NotNull] UATrustListDataType trustList)
        {
            // Conditions
            UATrustListMasks trustListSpecifiedLists = trustList.SpecifiedLists;
            var trustedCertificateCollection = ((trustListSpecifiedLists & UATrustListMasks.TrustedCertificates)
                != 0)
                ? trustList.TrustedCertificates
                : new PkiCertificateCollection();
            var trustedCrlCollection = ((trustListSpecifiedLists & UATrustListMasks.TrustedCrls) != 0)
                ? trustList.TrustedCrls
                : new Collection2<X509Crl>();
            var issuerCertificateCollection = ((trustListSpecifiedLists & UATrustListMasks.IssuerCertificates) != 0)
                ? trustList.IssuerCertificates
                : new PkiCertificateCollection();
            var issuerCrlCollection = ((trustListSpecifiedLists & UATrustListMasks.IssuerCrls) != 0)
                ? trustList.IssuerCrls
                : new Collection2<X509Crl>();

            // A side counts as remote when both its certificates and its CRLs are empty, whether
            // the mask left it out or the list was simply empty.
            bool trustedPeersAreRemote =
                trustedCertificateCollection.Count == 0 && trustedCrlCollection.Count == 0;
            bool issuersAreRemote =
                issuerCertificateCollection.Count == 0 && issuerCrlCollection.Count == 0;

            // With nothing to add on either side, no store path is checked and no store is opened.
            if (trustedPeersAreRemote && issuersAreRemote)
            {
                // No direct add if both are remote
                return null;
            }

            // Both paths are read up front, but a path is only required to be non-empty when its
            // side actually has something to add.
            string trustedIssuerCertificateStorePath = _sdkSecurityConfiguration.TrustedIssuerCertificates.StorePath;
            string trustedPeerCertificateStorePath = _sdkSecurityConfiguration.TrustedPeerCertificates.StorePath;

            // The peer side is handled before the issuer side. A failure here returns at once, so
            // the issuer store is left untouched, while any additions already made to the peer
            // store stay in place.
            if ((trustedCertificateCollection.Count != 0) || (trustedCrlCollection.Count != 0))
            {
                if (string.IsNullOrEmpty(trustedPeerCertificateStorePath))
                {
                    return new CustomException("The trusted peer certificate store path must not be empty.");
                }

                Exception exception = AddCertificatesAndCrls(trustedPeerCertificateStorePath, trustedCertificateCollection, trustedCrlCollection);
                if (exception != null)
                {
                    return exception;
                }
            }

            // Runs only after the peer side succeeded or had nothing to add. It uses the same
            // add-if-missing logic against the issuer store path.
            if ((issuerCertificateCollection.Count != 0) || (issuerCrlCollection.Count != 0))
            {
                if (string.IsNullOrEmpty(trustedIssuerCertificateStorePath))
                {
                    return new CustomException("The trusted issuer certificate store path must not be empty.");
                }

                Exception exception = AddCertificatesAndCrls(trustedIssuerCertificateStorePath, issuerCertificateCollection, issuerCrlCollection);
                if (exception != null)
                {
                    return exception;
                }
            }

            return null;
        }

        /// <summary>
        /// Decodes the encodeable in place from the stream, using a new, default
        /// ServiceMessageContext on each call.
        /// </summary>
        public Exception BinaryDecodeSdkObject(Stream stream, IEncodeable sdkEncodeable)
        {
            // Contexts
            var sdkServiceMessageContext = new ServiceMessageContext();
            var sdkBinaryDecoder = new BinaryDecoder(stream, sdkServiceMessageContext);
            try
            {
                // A decode failure comes back as an exception from the delegate rather than being
                // thrown to the caller.
                Exception exception = _performActionFunction(
                    "IEncodeable.Decode",
                    () => sdkEncodeable.Decode(sdkBinaryDecoder));
                if (exception != null)
                {
                    return exception;
                }
            }
            finally
            {
                // Detach runs in finally, so the decoder lets go of the caller's stream whether or
                // not Decode succeeded.
                sdkBinaryDecoder.Detach();
            }

            return null;
        }

        /// <summary>
        /// Each call sets the output to null and returns a NotSupportedException, whatever the
        /// arguments are.
        /// </summary>
        public Exception CreateCsr(string privateKeyFileName, string privateKeyPassword,
            IEnumerable<string> domainNames, out byte[] certificateSigningRequest)
        {
            certificateSigningRequest = null;
            return new NotSupportedException(
                "Creating a signing request with an existing private key is not supported in OPC Foundation UA-.NET stack.");
        }

        public Exception GetApplicationConfiguration(out ApplicationConfiguration sdkApplicationConfiguration)
        {
            // Hands back the same instance given to the constructor, not a copy, so changes made
            // by the caller affect this object.
            sdkApplicationConfiguration = _sdkApplicationConfiguration;
            return null;
        }

        public Exception GetApplicationManifest(out UAApplicationManifest applicationManifest)
        {
            // Every string property comes from the configuration, with null replaced by an empty
            // string, so the manifest never holds null names or paths. Discovery URIs and server
            // capabilities start as empty collections.
            applicationManifest = new UAApplicationManifest
            {
                ApplicationName = _sdkApplicationConfiguration.ApplicationName ?? string.Empty,
                ApplicationType =
                    UAApplicationTypesUtilities.FromSdkApplicationType(_sdkApplicationConfiguration.ApplicationType),
                ApplicationUriString = _sdkApplicationConfiguration.ApplicationUri ?? string.Empty,
                DiscoveryUriStrings = new BaseLib.Collections.Specialized.StringCollection(),
                InstanceCertificateSubject = _sdkSecurityConfiguration.ApplicationCertificate?.SubjectName ?? "",
                InstanceIssuerStorePath = _sdkSecurityConfiguration.TrustedIssuerCertificates?.StorePath ?? "",
                InstanceOwnStorePath = _sdkSecurityConfiguration.ApplicationCertificate?.StorePath ?? "",
                InstanceTrustedStorePath = _sdkSecurityConfiguration.TrustedPeerCertificates?.StorePath ?? "",
                ProductUriString = _sdkApplicationConfiguration.ProductUri ?? string.Empty,
                RejectedStorePath = _sdkSecurityConfiguration.RejectedCertificateStore?.StorePath ?? "",
                ServerCapabilities = new BaseLib.Collections.Specialized.StringCollection(),
            };
            return null;
        }

        public Exception GetApplicationStoreGroup(out IPkiApplicationStoreGroup pkiApplicationStoreGroup)
        {
            // Rejected certificate store
            var rejectedCertificateStorePath = _sdkSecurityConfiguration.RejectedCertificateStore;
            // When the rejected store identifier is missing, a FailingPkiStore carrying an
            // explanatory exception takes its place, so the group is still built and the error
            // shows up only when that store is used.
            IPkiStore rejectedCertificateStore = (rejectedCertificateStorePath != null)
                ? NetSdkPkiStore.Create(rejectedCertificateStorePath.StorePath ?? "")
                : new FailingPkiStore(
                    new CustomException(
                        "The rejected certificate store identifier is not specified in the security configuration."));

            // Application instance certificate store
            var instanceCertificateIdentifier = _sdkSecurityConfiguration.ApplicationCertificate;
            // The instance certificate store follows the same rule. A missing identifier yields a
            // failing store instead of an error from this method.
            IPkiStore instanceCertificateStore = (instanceCertificateIdentifier != null)
                ? NetSdkPkiStore.Create(instanceCertificateIdentifier.StorePath ?? "")
                : new FailingPkiStore(
                    new CustomException(
                        "The application instance certificate identifier is not specified in the security configuration."));

            // Trusted peers
            IPkiStore trustedPeerCertificateStore =
                NetSdkPkiStore.Create(_sdkSecurityConfiguration.TrustedPeerCertificates.StorePath ?? "");

            // Trusted issuers
            IPkiStore trustedIssuerCertificateStore =
                NetSdkPkiStore.Create(_sdkSecurityConfiguration.TrustedIssuerCertificates.StorePath ?? "");

            // Create the store group
            pkiApplicationStoreGroup = new NetSdkPkiApplicationStoreGroup(
                rejectedCertificateStore,
                instanceCertificateStore,
                trustedPeerCertificateStore,
                trustedIssuerCertificateStore,
                NetSdkPkiStore.Create(""),
                NetSdkPkiStore.Create(""),
                NetSdkPkiStore.Create(""),
                NetSdkPkiStore.Create(""));

            return null;
        }

        /// <summary>
        /// Builds an identifier from the configured store path and subject, then looks the
        /// certificate up in that store through the delegate.
        /// </summary>
        public Exception GetInstanceCertificate(out IPkiCertificate pkiCertificate)
        {
            // Outputs
            pkiCertificate = null;

            // SDK certificate identifier
            Exception exception = GetSdkInstanceCertificateIdentifier(_sdkSecurityConfiguration,
                out var sdkCertificateIdentifier);
            if (exception != null)
            {
                return exception;
            }

            X509Certificate2 tempCertificate = null;
            // The result of Find is wrapped as a PkiCertificate once the delegate reports no
            // exception.
            exception = _performActionFunction(
                "CertificateIdentifier.Find",
                () => tempCertificate = sdkCertificateIdentifier.Find(true));
            if (exception != null)
            {
                return exception;
            }

            pkiCertificate = new PkiCertificate(tempCertificate);

            return null;
        }

        /// <summary>
        /// Finds the instance certificate and then loads it again with its private key, using the
        /// password supplied by the delegate.
        /// </summary>
        public Exception GetInstanceCertificatePrivateKey(out IPkiCertificate privateKeyPkiCertificate)
        {
            // Outputs
            privateKeyPkiCertificate = null;

            // User interface
            string privateKeyPassword = _getPrivateKeyPasswordFunction();

            // SDK certificate identifier
            Exception exception = GetSdkInstanceCertificateIdentifier(_sdkSecurityConfiguration,
                out var sdkCertificateIdentifier);
            if (exception != null)
            {
                return exception;
            }

            X509Certificate2 tempCertificate = null;
            exception = _performActionFunction(
                "CertificateIdentifier.Find",
                () => tempCertificate = sdkCertificateIdentifier.Find(true));
            if (exception != null)
            {
                return exception;
            }

            // A certificate that cannot be found is not treated as an error: the method returns
            // null and the output stays null.
            if (tempCertificate == null)
            {
                return null;
            }

            // A certificate found without a private key fails here, before any password-based
            // loading is attempted.
            if (!tempCertificate.HasPrivateKey)
            {
                return new ServiceResultException("The instance certificate has been found, but it has no private key.");
            }

            // Turns the plain password into a SecureString for LoadPrivateKey.
            var password = BriviNex.BaseLib.Security.Utilities.SecureStringUtilities.FromStringNotNull(privateKeyPassword);

            X509Certificate2 tempPrivateKeyCertificate = null;
            exception = _performActionFunction(
                "CertificateIdentifier.LoadPrivateKey",
                () => tempPrivateKeyCertificate = sdkCertificateIdentifier.LoadPrivateKey(password));
            if (exception != null)
            {
                return exception;
            }

            privateKeyPkiCertificate = new PkiCertificate(tempPrivateKeyCertificate);

            return null;
        }

        /// <summary>
        /// Describes the application for registration, taking names, URIs and store paths straight
        /// from the configuration. The key file paths are left null.
        /// </summary>
        public Exception GetRegisteredApplication(out RegisteredApplication sdkRegisteredApplication)
        {
            // Outputs
            sdkRegisteredApplication = null;

            // Conditions
            SecurityConfiguration securityConfiguration = _sdkApplicationConfiguration.SecurityConfiguration;

            // Get SDK certificate identifier
            Exception exception = GetSdkInstanceCertificateIdentifier(securityConfiguration,
                out var sdkCertificateIdentifier);
            if (exception != null)
            {
                return exception;
            }

            var registeredApplication = new RegisteredApplication
            {
                ApplicationName = _sdkApplicationConfiguration.ApplicationName,
                ApplicationUri = _sdkApplicationConfiguration.ApplicationUri,
                CertificatePrivateKeyPath = null,
                CertificatePublicKeyPath = null,
                CertificateSubjectName = sdkCertificateIdentifier.SubjectName,
                CertificateStorePath = securityConfiguration.ApplicationCertificate.StorePath,
                IssuerListStorePath = securityConfiguration.TrustedIssuerCertificates.StorePath,
                ProductUri = _sdkApplicationConfiguration.ProductUri,
                TrustListStorePath = securityConfiguration.TrustedPeerCertificates.StorePath
            };

            sdkRegisteredApplication = registeredApplication;

            return null;
        }

        /// <summary>
        /// Builds an OPC UA Security SecuredApplication from the current configuration. It looks up
        /// the instance certificate, so a certificate lookup failure makes the whole export fail.
        /// </summary>
        public Exception GetSecuredApplication(out Opc.Ua.Security.SecuredApplication sdkSecuredApplication)
        {
            // Converters
            Opc.Ua.Security.CertificateStoreIdentifier MakeSdkSecurityCertificateIdentifier(
                Opc.Ua.CertificateStoreIdentifier sdkCertificateStoreIdentifier)
            {
                // Copies path and type and casts ValidationOptions to int, as the Security model
                // expects.
                return new Opc.Ua.Security.CertificateStoreIdentifier
                {
                    StorePath = sdkCertificateStoreIdentifier.StorePath,
                    StoreType = sdkCertificateStoreIdentifier.StoreType,
                    ValidationOptions = (int)sdkCertificateStoreIdentifier.ValidationOptions
                };
            }

            // Outputs
            sdkSecuredApplication = null;

            // Out of EasyOPC UA scope
            const string configurationMode = "about:invalid";
            // The product name is simply the application name, as no separate product name is kept
            // in the configuration.
            string productName = _sdkApplicationConfiguration.ApplicationName;

            // Application configuration filename
            string executableFile = _getApplicationExecutableFileFunction();

            var securityConfiguration = _sdkApplicationConfiguration.SecurityConfiguration;

            // Application instance certificate
            Exception exception = GetInstanceCertificate(out var pkiCertificate);
            if (exception != null)
            {
                return exception;
            }
            Opc.Ua.Security.CertificateIdentifier applicationCertificate = null;
            // Only with a found certificate is an identifier produced. Subject and thumbprint come
            // from the certificate itself, while store path and type come from the configuration.
            if (pkiCertificate != null)
            {
                applicationCertificate = new Opc.Ua.Security.CertificateIdentifier
                {
                    StorePath = securityConfiguration.ApplicationCertificate.StorePath,
                    StoreType = securityConfiguration.ApplicationCertificate.StoreType,
                    SubjectName = pkiCertificate.Subject,
                    Thumbprint = pkiCertificate.Thumbprint
                };
            }

            // Other options
            Opc.Ua.Security.CertificateStoreIdentifier trustedCertificateStore =
                MakeSdkSecurityCertificateIdentifier(securityConfiguration.TrustedPeerCertificates);
            Opc.Ua.Security.CertificateStoreIdentifier issuerCertificateStore =
                MakeSdkSecurityCertificateIdentifier(securityConfiguration.TrustedIssuerCertificates);
            Opc.Ua.Security.CertificateStoreIdentifier rejectedCertificatesStore =
                MakeSdkSecurityCertificateIdentifier(securityConfiguration.RejectedCertificateStore);

            // The certificate lists are left null and the address and profile lists start empty.
            // LastExportTime is the local time of this call.
            var securedApplication = new Opc.Ua.Security.SecuredApplication
            {
                // SecuredApplication
                ApplicationName = _sdkApplicationConfiguration.ApplicationName,
                ApplicationUri = _sdkApplicationConfiguration.ApplicationUri,
                ApplicationType = _sdkApplicationConfiguration.ApplicationType,
                ProductName = productName,
                ConfigurationMode = configurationMode,
                LastExportTime = DateTime.Now,
                ConfigurationFile = string.Empty,
                ExecutableFile = executableFile,
                ApplicationCertificate = applicationCertificate,
                TrustedCertificateStore = trustedCertificateStore,
                TrustedCertificates = null,
                IssuerCertificateStore = issuerCertificateStore,
                IssuerCertificates = null,
                RejectedCertificatesStore = rejectedCertificatesStore,
                BaseAddresses = new Opc.Ua.Security.ListOfBaseAddresses(),
                SecurityProfiles = new Opc.Ua.Security.ListOfSecurityProfiles(),
            };

            sdkSecuredApplication = securedApplication;

            return null;
        }

        /// <summary>
        /// Deletes every certificate in the instance certificate store whose Subject is exactly the
        /// configured subject name, using plain string equality.
        /// </summary>
        public Exception RemoveInstanceCertificate()
        {
            Exception exception;

            // SDK certificate identifier
            if ((exception = GetSdkInstanceCertificateIdentifier(_sdkSecurityConfiguration,
                out var sdkCertificateIdentifier)) != null)
            {
                return exception;
            }

            ICertificateStore sdkStore = null;
            // The store is disposed in finally, covering early returns. It can still be null here
            // if OpenStore failed or returned nothing.
            try
            {
                // Open store
                if ((exception = _performActionFunction(
                    "CertificateIdentifier.OpenStore",
                    () => sdkStore = sdkCertificateIdentifier.OpenStore())) != null)
                {
                    return exception;
                }
                // OpenStore may succeed yet yield null, which is reported as a missing store
                // instead of being dereferenced.
                if (sdkStore == null)
                {
                    return new CustomException(
                        $"Certificate store for removing certificate identifier \"{sdkCertificateIdentifier}\" was not found.");
                }

                // Delete
                exception = RemoveCertificates(sdkStore, sdkCertificateIdentifier.SubjectName ?? "");
            }
            finally
            {
                sdkStore?.Dispose();
            }

            return null;
        }

        /// <summary>
        /// Installs a new instance certificate. A null certificate adds, deletes and trusts
        /// nothing. Without privateKey, the signed certificate is merged with the private key of
        /// the certificate already stored. With privateKey, the new certificate is built entirely
        /// from those bytes, and certificate is used only for the subject check.
        /// </summary>
        public Exception SetInstanceCertificate(IPkiCertificate certificate, byte[] privateKey)
        {
            Exception exception;

            // User interface
            string privateKeyPassword = _getPrivateKeyPasswordFunction();

            // SDK certificate identifier
            if ((exception = GetSdkInstanceCertificateIdentifier(_sdkSecurityConfiguration,
                out var sdkCertificateIdentifier)) != null)
            {
                return exception;
            }

            ICertificateStore sdkStore = null;
            try
            {
                // Open store
                if ((exception = _performActionFunction(
                    "CertificateIdentifier.OpenStore",
                    () => sdkStore = sdkCertificateIdentifier.OpenStore())) != null)
                {
                    return exception;
                }
                if (sdkStore == null)
                {
                    return new CustomException(
                        $"Certificate store for setting certificate identifier \"{sdkCertificateIdentifier}\" was not found.");
                }

                // New Certificate
                X509Certificate2 newCertificate = null;
                if (certificate != null)
                {
                    // Plain string comparison of the subjects. A certificate whose subject is
                    // equivalent but written differently is rejected.
                    if (certificate.Subject != sdkCertificateIdentifier.SubjectName)
                    {
                        return new CustomException("The application instance certificate subject name \"" +
                            certificate.Subject + "\" is incorrect. It should be \"" +
                            sdkCertificateIdentifier.SubjectName + "\".");
                    }

                    if (privateKey == null)
                    {
                        // Old Certificate
                        X509Certificate2 oldCertificate = null;
                        // The existing certificate must be found and hold a private key, because
                        // its key is what the signed certificate gets merged with. Each missing
                        // piece yields its own ServiceResultException detail.
                        if ((exception = _performActionFunction(
                            "CertificateIdentifier.Find",
                            () => oldCertificate = sdkCertificateIdentifier.Find(true))) != null)
                        {
                            return exception;
                        }
                        if (oldCertificate == null)
                        {
                            return new ServiceResultException("Failed to merge signed certificate with the private key.")
                                .AddDetail("Old certificate not found.");
                        }
                        if (!oldCertificate.HasPrivateKey)
                        {
                            return new ServiceResultException("Failed to merge signed certificate with the private key.")
                                .AddDetail("The old certificate has no private key.");
                        }

                        // Private key
                        var password = BriviNex.BaseLib.Security.Utilities.SecureStringUtilities.FromStringNotNull(privateKeyPassword);
                        // The found instance is replaced by the key-bearing copy loaded with the
                        // password. A null result is checked separately below.
                        if ((exception = _performActionFunction(
                            "CertificateIdentifier.LoadPrivateKey",
                            () => oldCertificate = sdkCertificateIdentifier.LoadPrivateKey(password))) != null)
                        {
                            return exception;
                        }
                        if (oldCertificate == null)
                        {
                            return new ServiceResultException("Failed to merge signed certificate with the private key.")
                                .AddDetail("Could not load the private key for the certificate.");
                        }

                        // Merge
                        if ((exception = _performActionFunction(
                            "CertificateFactoryUtilities.CreateCertificateWithPrivateKey",
                            () => newCertificate = CertificateFactoryUtilities.CreateCertificateWithPrivateKey(
                                (X509Certificate2)certificate, oldCertificate))
                                ) != null)
                        {
                            return exception;
                        }
                    }
                    else
                    {
                        // Create from key

                        // Convert via our utility.
                        if ((exception = BriviNex.BaseLib.Security.Cryptography.X509Certificates.Utilities.X509Certificate2Utilities.TryNew(
                            privateKey, string.Empty, X509KeyStorageFlags.Exportable, out newCertificate)) != null)
                        {
                            return exception;
                        }

                        // Load, to ensure that the private key is extracted.
                        if ((exception = _performActionFunction(
                            "CertificateFactory.Load",
                            () => newCertificate = CertificateFactory.Load(newCertificate, true)
                            )) != null)
                        {
                            return exception;
                        }
                    }

                    // Add
                    if ((exception = _performActionFunction(
                        "ICertificateStore.Add",
                        () => sdkStore.Add(newCertificate))) != null)
                    {
                        return exception;
                    }
                }

                // Delete old ones
                if (newCertificate != null)
                {
                    exception = RemoveCertificatesExcept(sdkStore, newCertificate.Subject ?? "", newCertificate.Thumbprint);
                }

                // Add into trusted peer store
                if (newCertificate != null)
                {
                    // SDK application configuration
                    var sdkApplicationConfiguration = new ApplicationConfiguration
                    {
                        SecurityConfiguration = _sdkSecurityConfiguration,
                    };

                    if ((exception = _performActionFunction(
                        "ApplicationInstance.AddToTrustedStore",
                        () => ApplicationInstanceShim.AddToTrustedStore(sdkApplicationConfiguration, newCertificate))) != null)
                    {
                        return exception;
                    }
                }
            }
            finally
            {
                sdkStore?.Dispose();
            }

            return null;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Opens the store found at the given path, adds each certificate whose thumbprint is not
        /// already there, then adds every CRL. Processing stops at the first failure, and earlier
        /// additions are kept. With three certificates where the second fails to add, the first
        /// stays in the store, and the third and all CRLs are skipped.
        /// </summary>
        [CanBeNull]
        private Exception AddCertificatesAndCrls(
            [NotNull] string certificateStorePath,
            [BriviNex.BaseLib.Annotations.ElementsNotNull] [NotNull] PkiCertificateCollection certificateCollection,
            [NotNull] IEnumerable<X509Crl> crls)
        {
            // Create certificate store identifier in the local scope
            var sdkCertificateStoreIdentifier = new CertificateStoreIdentifier();
            // The store identifier is filled from the path alone, so the path string decides which
            // store gets opened.
            sdkCertificateStoreIdentifier.UpdateFrom(certificateStorePath);

            ICertificateStore sdkStore = null;
            try
            {
                // Open given store
                Exception exception = _performActionFunction(
                    "CertificateStoreIdentifier.OpenStore",
                    () => sdkStore = sdkCertificateStoreIdentifier.OpenStore());
                if (exception != null)
                {
                    return exception;
                }

                foreach (IPkiCertificate certificate in certificateCollection)
                {
                    {
                        // If not there, add it
                        X509Certificate2 certificateFound = null;
                        exception = _performActionFunction(
                            "ICertificateStore.FindByThumbprint",
                            () => certificateFound = sdkStore.FindByThumbprint(certificate.Thumbprint));
                        if (exception != null)
                        {
                            return exception;
                        }
                        // Adding only unmatched thumbprints means repeated calls with the same
                        // certificates leave the store unchanged.
                        if (certificateFound == null)
                        {
                            exception = _performActionFunction(
                                "ICertificateStore.Add",
                                () => sdkStore.Add(new X509Certificate2((X509Certificate)(X509Certificate2)certificate)));
                            if (exception != null)
                            {
                                return exception;
                            }
                        }
                    }
                }

                // CRLs have no existence check, so each one is passed to AddCRL on every call.
                foreach (X509Crl crl in crls)
                {
                    exception = _performActionFunction(
                        "ICertificateStore.AddCRL",
                        () => sdkStore.AddCRL(new X509CRL(crl.RawData)));
                    if (exception != null)
                    {
                        return exception;
                    }
                }
            }
            finally
            {
                sdkStore?.Dispose();
            }

            return null;
        }

        /// <summary>
        /// Checks that the configured instance certificate has a non-empty store path and subject
        /// name, then builds a new identifier from just those two. The store type is derived from
        /// the path. The output stays null whenever an exception is returned.
        /// </summary>
        [CanBeNull]
        private Exception GetSdkInstanceCertificateIdentifier(
            [NotNull] SecurityConfiguration sdkSecurityConfiguration,
            [CanBeNull] out CertificateIdentifier sdkInstanceCertificateIdentifier)
        {
            sdkInstanceCertificateIdentifier = null;

            var instanceCertificateIdentifier = sdkSecurityConfiguration.ApplicationCertificate;
            string certificateStorePath = instanceCertificateIdentifier.StorePath;
            string subjectName = instanceCertificateIdentifier.SubjectName;

            if (string.IsNullOrEmpty(certificateStorePath))
            {
                return new CustomException("The application instance certificate store path must not be empty.");
            }

            if (string.IsNullOrEmpty(subjectName))
            {
                return new CustomException("The application certificate subject name must not be empty.");
            }

            // Only path, type and subject are copied. The new identifier carries no thumbprint
            // from the configured one.
            sdkInstanceCertificateIdentifier = new CertificateIdentifier
            {
                StorePath = certificateStorePath,
                StoreType = CertificateStoreIdentifier.DetermineStoreType(certificateStorePath),
                SubjectName = subjectName,
            };

            return null;
        }

        /// <summary>
        /// Passing null as the excepted thumbprint matches no stored certificate, so every
        /// certificate with this subject is deleted.
        /// </summary>
        [CanBeNull]
        private Exception RemoveCertificates(
            [NotNull] ICertificateStore sdkCertificateStore,
            [NotNull] string subject)
        {
            return RemoveCertificatesExcept(sdkCertificateStore, subject, null);
        }

        /// <summary>
        /// Deletes certificates whose Subject equals the given string and whose thumbprint differs
        /// from exceptThumbprint. Only an enumeration failure is returned.
        /// </summary>
        [CanBeNull]
        private Exception RemoveCertificatesExcept(
            [NotNull] ICertificateStore sdkCertificateStore,
            [NotNull] string subject, [CanBeNull] string exceptThumbprint)
        {
            // Get all certificates
            X509Certificate2Collection certificateCollection = null;
            Exception exception;
            if ((exception = _performActionFunction(
                "ICertificateStore.Enumerate",
                () => certificateCollection = sdkCertificateStore.Enumerate())) != null)
            {
                return exception;
            }
            var enumerator = certificateCollection.GetEnumerator();
            while (enumerator.MoveNext())
            {
                X509Certificate2 certificateInStore = enumerator.Current;

                // Check subject and thumbprint
                if ((certificateInStore.Subject == subject) && (certificateInStore.Thumbprint != exceptThumbprint))
                {
                    // The delegate's result is discarded, so a failed delete neither stops the
                    // loop nor changes the null return.
                    _performActionFunction(
                        "ICertificateStore.Delete",
                        () => sdkCertificateStore.Delete(certificateInStore.Thumbprint));
                }
            }

            return null;
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Called only while building a SecuredApplication, to fill in ExecutableFile.
        /// </summary>
        [NotNull]
        private readonly Func<string> _getApplicationExecutableFileFunction;

        /// <summary>
        /// Called once per GetInstanceCertificatePrivateKey or SetInstanceCertificate call, and the
        /// string it returns is used as the private key password.
        /// </summary>
        [NotNull]
        private readonly Func<string> _getPrivateKeyPasswordFunction;

        /// <summary>
        /// Takes an operation name and an action, runs it, and returns the resulting exception or
        /// null. Every SDK call that may fail goes through it.
        /// </summary>
        [NotNull]
        private readonly Func<string, Action, Exception> _performActionFunction;

        [NotNull]
        private readonly ApplicationConfiguration _sdkApplicationConfiguration;

        /// <summary>
        /// Cached from _sdkApplicationConfiguration in the constructor. It is shared by the store,
        /// certificate and trust-list methods and by the configuration built for AddToTrustedStore.
        /// </summary>
        [NotNull]
        private readonly SecurityConfiguration _sdkSecurityConfiguration;

        #endregion
    }
}
