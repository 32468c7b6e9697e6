using Opc.Ua.Gds.Client;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.ObjectModel;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.BaseLib.Persistence.Stores;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Runtime.InteropServices.Utilities;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Security.Cryptography.Extensions;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions;
using BriviNex.BaseLib.Security.Cryptography.Utilities;
using BriviNex.BaseLib.Security.Cryptography.X509Certificates;
using BriviNex.BaseLib.Security.Cryptography.X509Certificates.Utilities;
using BriviNex.BaseLib.Security.Principal;
using BriviNex.BaseLib.Text.Extensions;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.Administration;
using BriviNex.EasyOpc.UA.Administration.Implementation;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Application;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Gds;
using BriviNex.EasyOpc.UA.Gds.Internal;
using BriviNex.EasyOpc.UA.Sdk;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Text;
using System.Threading;
using BriviNex.BaseLib.Security.Cryptography.X509Certificates.Extensions;
using X509Certificate2Utilities = BriviNex.BaseLib.Security.Cryptography.X509Certificates.Utilities.X509Certificate2Utilities;

using UASdkCertificate = Opc.Ua.Security.Certificates.X509Defaults;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer
{
    #region Partial implementation of UA client/server application - based on SDK application configuration

    // ----------------------------------------------------------------------

    /// <summary>
    /// Provides an application instance from the supplied SDK application configuration.
    /// </summary>
    /// <remarks>
    /// <para>Appears internal in the component documentation.</para>
    /// </remarks>
#if COMPONENT_QDOCS
    [CodeReferenceSuppressor(CodeReferenceSuppressorAttribute.Types.Internal)]
#endif
    internal class SdkApplicationConfigurationClientServerApplication : SdkClientServerApplicationBase, ISdkClientServerApplication, IEventLocking
    {
        // ----------------------------------------------------------------------

        /// <summary>
        ///   An event raised after any of the certificates or certificate packs has changed.
        /// </summary>
        [field: NonSerialized]
        public event UACertificatesChangedEventHandler? CertificatesChanged;

        /// <summary>
        ///   Raises the <see cref="CertificatesChanged"/> event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected override void OnCertificatesChanged(UACertificatesChangedEventArgs e)
        {
            CertificatesChanged?.Invoke(this, e);
        }

        // ----------------------------------------------------------------------

        #region Private fields - configuration

        [NotNull]
        private readonly Func<string> _getApplicationExecutableFileFunction;

        [NotNull]
        private readonly Func<IPkiApplicationStoreGroup> _getApplicationStoreGroupFunction;

        [NotNull]
        private readonly Func<CertificateGenerationParameters> _getCertificateGenerationParametersFunction;

        [NotNull]
        private readonly Func<UACertificateRequestParameters> _getCertificateRequestParametersFunction;

        [NotNull]
        private readonly Func<StringCollection?, StringCollection?> _getEffectiveHostNamesFunction;

        [NotNull]
        private readonly Func<StringCollection> _getHostNamesFunction;

        [NotNull]
        private readonly Func<string, Action, Exception?> _performActionFunction;

        [NotNull]
        private readonly IGenericStore<string, string> _privateKeyPasswordGenericStore;

        [NotNull]
        private readonly Opc.Ua.ApplicationConfiguration _sdkApplicationConfiguration;

        [NotNull]
        private readonly Opc.Ua.SecurityConfiguration _sdkSecurityConfiguration;

        [CanBeNull]
        private readonly Opc.Ua.ITelemetryContext? _sdkTelemetryContext;

        [NotNull]
        private readonly UAToolkitApplicationManifest _toolkitApplicationManifest;

        #endregion

        // ----------------------------------------------------------------------

        /// <summary>
        /// Initializes a new instance of <see cref="SdkApplicationConfigurationClientServerApplication"/> class
        /// with the given configuration.
        /// </summary>
        public SdkApplicationConfigurationClientServerApplication(
            [NotNull] Opc.Ua.ApplicationConfiguration sdkApplicationConfiguration,
            [CanBeNull] Opc.Ua.ITelemetryContext? sdkTelemetryContext,
            [NotNull] Func<string> getApplicationExecutableFileFunction,
            [NotNull] Func<string, Action, Exception?> performActionFunction,
            [NotNull] Func<IPkiApplicationStoreGroup> getApplicationStoreGroupFunction,
            [NotNull] UAApplicationState applicationState,
            [NotNull] IGenericStore<string, string> privateKeyPasswordGenericStore,
            [NotNull] Func<CertificateGenerationParameters> getCertificateGenerationParametersFunction,
            [NotNull] Func<UACertificateRequestParameters> getCertificateRequestParametersFunction,
            [NotNull] Func<StringCollection> getHostNamesFunction,
            [NotNull] Func<StringCollection?, StringCollection?> getEffectiveHostNamesFunction
        )
        {
            ApplicationState = applicationState;
            _getApplicationExecutableFileFunction = getApplicationExecutableFileFunction;
            _getApplicationStoreGroupFunction = getApplicationStoreGroupFunction;
            _getCertificateGenerationParametersFunction = getCertificateGenerationParametersFunction;
            _getCertificateRequestParametersFunction = getCertificateRequestParametersFunction;
            _getEffectiveHostNamesFunction = getEffectiveHostNamesFunction;
            _getHostNamesFunction = getHostNamesFunction;
            _performActionFunction = performActionFunction;
            _privateKeyPasswordGenericStore = privateKeyPasswordGenericStore;
            _sdkApplicationConfiguration = sdkApplicationConfiguration;
            _sdkSecurityConfiguration = sdkApplicationConfiguration.SecurityConfiguration;
            _sdkTelemetryContext = sdkTelemetryContext;
            _toolkitApplicationManifest = new UAToolkitApplicationManifest(_sdkApplicationConfiguration);

            ApplicationState.Loaded += ApplicationStateOnLoaded;
        }

        // ----------------------------------------------------------------------

        [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
        private static void TransformSdkApplicationCertificates([NotNull] Opc.Ua.SecurityConfiguration sdkSecurityConfiguration,
            [NotNull]  Func<Opc.Ua.CertificateIdentifier, Opc.Ua.CertificateIdentifier> transformCertificateIdentifierFunction)
        {
            var certificateIdentifierCollection = sdkSecurityConfiguration.GetApplicationCertificates();
            if (certificateIdentifierCollection != null)
            {
                var newCertificateIdentifierCollection = new Opc.Ua.CertificateIdentifierCollection(
                    certificateIdentifierCollection.Select(identifier => identifier == null ? null :
                        transformCertificateIdentifierFunction(identifier)));
                sdkSecurityConfiguration.SetApplicationCertificates(newCertificateIdentifierCollection);
            }
        }

        // ----------------------------------------------------------------------

        [NotNull]
        private static Opc.Ua.CertificateIdentifier TransformSdkCertificateIdentifier([NotNull] Opc.Ua.CertificateIdentifier sdkIdentifier,
            [NotNull] 
            Opc.Ua.CertificateIdentifier sdkOldCertificateIdentifier,
            [NotNull] X509Certificate2 newCertificate)
        {
            var certificateType = sdkOldCertificateIdentifier.CertificateType;
            if (sdkIdentifier.CertificateType != certificateType)
                return sdkIdentifier;

            var newSdkIdentifier = new Opc.Ua.CertificateIdentifier
            {
                Certificate = newCertificate,
                CertificateType = certificateType,
                RawData = newCertificate.RawData,
                StorePath = sdkOldCertificateIdentifier.StorePath,
                StoreType = sdkOldCertificateIdentifier.StoreType,
                SubjectName = newCertificate.Subject,
                Thumbprint = newCertificate.Thumbprint,
                ValidationOptions = sdkOldCertificateIdentifier.ValidationOptions,
            };
            return newSdkIdentifier;
        }

        // ----------------------------------------------------------------------

        #region Public properties (UA SDK and toolkit specific)

        /// <summary>
        /// Gets the application state.
        /// </summary>
        /// <value>
        /// Application state.
        /// </value>
        public UAApplicationState ApplicationState { get; }

        /// <summary>
        ///   Gets the certificate generation parameters.
        /// </summary>
        /// <value>
        ///   Certificate generation parameters.
        /// </value>
        public CertificateGenerationParameters CertificateGenerationParameters => _getCertificateGenerationParametersFunction();

        /// <summary>
        ///   Gets the certificate request parameters.
        /// </summary>
        /// <value>
        ///   Certificate request parameters.
        /// </value>
        public UACertificateRequestParameters CertificateRequestParameters => _getCertificateRequestParametersFunction();

        /// <summary>
        ///   Gets the default certificate type Id to use.
        /// </summary>
        /// <value>
        ///   Default certificate type Id.
        /// </value>
        public UANodeId DefaultCertificateTypeId =>
            PackCertificateTypeIds.Count > 0
                ? PackCertificateTypeIds[0]
                : UANodeId.Null;

        /// <summary>
        ///   Gets the host names.
        /// </summary>
        /// <value>
        ///   Host names.
        /// </value>
        public StringCollection HostNames => _getHostNamesFunction();

        /// <summary>
        /// Gets the certificate pack - i.e. the list of certificate type IDs.
        /// </summary>
        /// <value>
        /// The certificate pack.
        /// </value>
        public UANodeIdCollection PackCertificateTypeIds =>
            new UANodeIdCollection(_sdkApplicationConfiguration.GetCertificateTypes().
                Select(UACertificateUtilities.ConvertSdkCertificateTypeToCertificateTypeId).Distinct());

        /// <summary>
        ///   Determines whether relaxed certificate search is enabled.
        /// </summary>
        /// <value>
        ///  <b>true</b> if relaxed certificate searches are to be carried out; otherwise, <b>false</b>.
        /// </value>
        public bool RelaxedCertificateSearch => 
            _sdkApplicationConfiguration.GetRelaxedCertificateSearch();

        #endregion

        // ----------------------------------------------------------------------

        #region Public methods (UA SDK and toolkit specific)

        /// <summary>
        /// Adds a certificates and CRLs to the stores as defined by a trust list.
        /// </summary>
        /// <param name="trustList">
        ///  A trust list whose certificates and CRLs are to be added to the applicable stores.
        /// </param>
        /// <remarks>
        /// <para>The <i>trustList</i> specifies which collections of certificates and CRLs are to be added.</para>
        /// <para>We never remove anything that has already been there. We only add.</para>
        /// </remarks>
        [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
        public Exception? AddTrustList(UATrustListDataType trustList)
        {
            var masks = trustList.SpecifiedLists;
            var certificates = ((masks & UATrustListMasks.TrustedCertificates) != 0) ? trustList.TrustedCertificates : new PkiCertificateCollection();
            var crls = ((masks & UATrustListMasks.TrustedCrls) != 0) ? trustList.TrustedCrls : new Collection2<X509Crl>();
            var issuerCertificates = ((masks & UATrustListMasks.IssuerCertificates) != 0) ? trustList.IssuerCertificates : new PkiCertificateCollection();
            var issuerCrls = ((masks & UATrustListMasks.IssuerCrls) != 0) ? trustList.IssuerCrls : new Collection2<X509Crl>();
            if (certificates.Count == 0 && crls.Count == 0 && issuerCertificates.Count == 0 && issuerCrls.Count == 0)
                return null;

            var addedCertificateCount = 0;
            var addedCrlsCount = 0;
            var problemList = new List<Exception>();
            if (certificates.Count != 0 || crls.Count != 0)
            {
                var sdkCertificateStorePath = _sdkSecurityConfiguration.TrustedPeerCertificates.StorePath;
                if (string.IsNullOrEmpty(sdkCertificateStorePath))
                    return new CustomException("The OPC UA trusted peer certificate store path must not be empty.").SetErrorId("BriviNex.{F0B7410B}");

                var exception = AddCertificatesAndCrls(
                    sdkCertificateStorePath,
                    certificates,
                    crls,
                    out var localCertificateAddedCount,
                    out var localCrlsAddedCount);
                addedCertificateCount += localCertificateAddedCount;
                addedCrlsCount += localCrlsAddedCount;
                if (exception is not null)
                    problemList.Add(exception);
            }

            if (issuerCertificates.Count != 0 || issuerCrls.Count != 0)
            {
                // Updating issuer certificate store.
                var sdkCertificateStorePath = _sdkSecurityConfiguration.TrustedIssuerCertificates.StorePath;
                if (string.IsNullOrEmpty(sdkCertificateStorePath))
                    return new CustomException("The OPC UA trusted issuer certificate store path must not be empty.")
                        .SetErrorId("BriviNex.{45074D4F}");

                var exception = AddCertificatesAndCrls(
                    sdkCertificateStorePath,
                    issuerCertificates,
                    issuerCrls,
                    out var localCertificateAddedCount,
                    out var localCrlsAddedCount);
                addedCertificateCount += localCertificateAddedCount;
                addedCrlsCount += localCrlsAddedCount;
                if (exception is not null)
                    problemList.Add(exception);
            }

            if (addedCertificateCount + addedCrlsCount != 0)
            {
                var eventArgs = new UACertificatesChangedEventArgs(new StringSet(), true, new StringSet());
                NotifyCertificatesChanged(eventArgs);
            }

            return problemList.NoneOrSingleOrAggregate();
        }

        // ----------------------------------------------------------------------

        /// <summary>
        /// Assures that certificate of the server is trusted by the clients.
        /// </summary>
        /// <param name="certificateSubId">The sub-id of the OPC UA application own certificate.</param>
        /// <param name="certificateTypeId">The type Id of the certificate of the OPC UA certificate pack;
        /// or <c>null</c> to indicate that the default, i.e. legacy certificate, is to be chosen, or that the complete certificate set is to be used.</param>
        /// <returns>Exception, or <c>null</c> when successful.</returns>
        public Exception? AssureOwnTrustedPeersCertificateOrCertificatePack(string certificateSubId, UANodeId? certificateTypeId)
        {
            var anyCertificateAdded = false;
            var exceptionList = new List<Exception>();
            foreach (var localCertificateTypeId in GetCertificateTypeIdList(certificateTypeId))
            {
                var exception = AssureOwnTrustedPeersCertificate(certificateSubId, localCertificateTypeId, out var certificateAdded);
                anyCertificateAdded |= certificateAdded;
                if (exception is not null)
                    exceptionList.Add(exception);
            }

            if (anyCertificateAdded)
            {
                var eventArgs = new UACertificatesChangedEventArgs(new StringSet(), true, new StringSet());
                NotifyCertificatesChanged(eventArgs);
            }

            return exceptionList.NoneOrSingleOrAggregate();
        }

        // ----------------------------------------------------------------------

        /// <summary>
        /// Decodes an SDK object from a stream (must use binary encoding).
        /// </summary>
        /// <param name="stream">
        /// The stream containing the encoded object.
        /// </param>
        /// <param name="sdkEncodeable">
        /// An instance of the object to decode.
        /// </param>
        [SuppressMessage("ReSharper", "AccessToDisposedClosure")]
        public Exception? BinaryDecodeSdkObject(Stream stream, Opc.Ua.IEncodeable sdkEncodeable)
        {
            var messageContext = BriviNex.EasyOpc.UA.Sdk.Utilities.ServiceMessageContextUtilities.CreateDefaultBetter();

            var sdkBinaryDecoder = new Opc.Ua.BinaryDecoder(stream, messageContext, false);
            try
            {
                var exception = _performActionFunction("IEncodeable.Decode", () =>
                    sdkEncodeable.Decode(sdkBinaryDecoder));
                if (exception is not null)
                    return exception;
            }
            finally
            {
                sdkBinaryDecoder.Detach();
            }

            return null;
        }

        // ----------------------------------------------------------------------
        /// <summary>
        /// Create a certificate signing request using the private key of the certificate, or the one file.
        /// </summary>
        /// <param name="certificateSubId">The sub-id of the OPC UA application own certificate.</param>
        /// <param name="certificateTypeId">The type Id of the certificate of the OPC UA certificate pack;
        /// or <c>null</c> to indicate that the default, i.e. legacy certificate, is to be chosen, or that the complete certificate set is to be used.</param>
        /// <param name="privateKeyFileName">File that contains a private key.</param>
        /// <param name="filePrivateKeyPassword">A password to decrypt private key file.
        ///     This password is also used for creating certificate signing request from the private key file.</param>
        /// <param name="oldPrivateKeyPassword">An old password to private key of OPC UA application instance certificate.
        ///     This password is also used for creating certificate signing request.</param>
        /// <param name="domainNames">The hostnames.</param>
        /// <param name="certificateSigningRequest">A signing request in PEM format.</param>
        /// <returns>Exception, or <c>null</c> when successful.</returns>
        /// <remarks>
        /// This method creates the certificate signing request.
        /// In the first case using the private key and then returns OPC UA application instance certificate.
        /// In the second case using the private key file and changed password of file.
        /// The file password will then also be the new password of the OPC UA application instance certificate.
        /// </remarks>
        [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
        public Exception? CreateCsr(string certificateSubId, UANodeId? certificateTypeId, string privateKeyFileName, string filePrivateKeyPassword, string oldPrivateKeyPassword,
            IEnumerable<string> domainNames, out byte[] certificateSigningRequest)
        {
            Exception? exception;
            certificateSigningRequest = null;
            IPkiCertificate csrPkiCertificate;

            if (!string.IsNullOrEmpty(privateKeyFileName))
            {
                if (!PathUtilities.IsValidPath(privateKeyFileName))
                    return new Opc.Ua.ServiceResultException($"The path \"{privateKeyFileName}\" to private key file for OPC UA certificate signing request is not valid.").SetErrorId("BriviNex.{6FB9B54D}");

                exception = FileUtilities.TryReadAllBytes(privateKeyFileName, out var privateKey);
                if (exception is not null)
                    return exception;

                switch (Path.GetExtension(privateKeyFileName).ToUpperInvariant())
                {
                    case ".PEM":
                        exception = FindOwnCertificate(certificateSubId, certificateTypeId, false, "", out var ownPkiCertificate);
                        if (exception is not null)
                            return exception;

                        if (ownPkiCertificate == null)
                            return new Opc.Ua.ServiceResultException($"OPC UA own certificate with base subject name \"{BaseSubjectName}\" and sub-id \"{certificateSubId}\" for creating certificate signing request from PEM was not found.")
                                .SetErrorId("BriviNex.{31C571D8}");

                        X509Certificate2? csrX509Certificate2 = null;
                        exception = _performActionFunction("CertificateFactory.CreateCertificateWithPEMPrivateKey", () =>
                            csrX509Certificate2 = Opc.Ua.CertificateFactory.CreateCertificateWithPEMPrivateKey((X509Certificate2) ownPkiCertificate, privateKey, filePrivateKeyPassword.ToCharArray()));
                        if (exception is not null)
                            return exception;

                        csrPkiCertificate = new PkiCertificate(csrX509Certificate2);
                        break;
                    case ".PFX":
                        return new NotSupportedException("Creating a signing request using private key in PFX format is not supported in OPC Foundation UA-.NETStandard stack.")
                            .SetErrorId("BriviNex.{3101F912}");
                    default:
                        return new Opc.Ua.ServiceResultException("The private key file extension does not specify a known private key format for OPC UA certificate signing request.")
                            .SetErrorId("BriviNex.{6DA11E65}");
                }
            }
            else
            {
                exception = FindOwnCertificatePrivateKey(certificateSubId, certificateTypeId, oldPrivateKeyPassword, out csrPkiCertificate);
                if (exception is not null)
                    return exception;

                if (csrPkiCertificate == null)
                    return new Opc.Ua.ServiceResultException($"Private key of the OPC UA own certificate with base subject name \"{BaseSubjectName}\" and sub-id \"{certificateSubId}\" is not available for certificate signing request.")
                        .SetErrorId("BriviNex.{B2F8062B}");
            }

            var domainNameList = domainNames.ToList();
            byte[]? tempCertificateSigningRequest = null;
            exception = _performActionFunction("CertificateFactoryUtilities.CreateSigningRequestBetter", () =>
                    tempCertificateSigningRequest = BriviNex.EasyOpc.UA.Sdk.Utilities.CertificateFactoryUtilities.CreateSigningRequestBetter((X509Certificate2) csrPkiCertificate, domainNameList));
            if (exception is not null)
                return exception;
            certificateSigningRequest = tempCertificateSigningRequest;
            return null;
        }

        // ----------------------------------------------------------------------

        /// <summary>
        /// Creates the OPC UA own certificate or certificate pack.
        /// </summary>
        /// <param name="certificateSubId">The sub-id of the OPC UA application own certificate.</param>
        /// <param name="certificateTypeId">The type Id of the certificate of the OPC UA certificate pack;
        ///    or <c>null</c> to indicate that the default, i.e. legacy certificate, is to be chosen, or that the complete certificate set is to be used.
        /// </param>
        /// <param name="certificateGenerationParameters">The certificate generation parameters.</param>
        /// <param name="newPrivateKeyPassword">The new private key password.</param>
        /// <param name="setNewPassword">If <c>true</c>, the new password is first set at the application level.
        /// Otherwise the current password, if any, is used.</param>
        /// <param name="mustNotExist">If <c>true</c>, an exception will be returned if the certificate already exists.</param>
        /// <param name="updateTrustedPeerCertificates">Whether the own certificate is also to be updated in the trusted peer certificates.</param>
        /// <param name="hostNames">The host names.</param>
        /// <returns>Exception, or <c>null</c> when successful.</returns>
        public Exception? CreateOwnCertificateOrCertificatePack(string certificateSubId, UANodeId? certificateTypeId,
            CertificateGenerationParameters certificateGenerationParameters,
            string newPrivateKeyPassword, bool setNewPassword, bool mustNotExist,
            bool updateTrustedPeerCertificates, StringCollection hostNames)
        {
            // Check existence
            _ = HasOwnCertificateOrCertificatePack(certificateSubId, certificateTypeId, out var exists);
            if (mustNotExist && exists)
            {
                if (certificateTypeId is not null)
                    return new CustomException($"Cannot create OPC UA application own certificate with base subject name \"{BaseSubjectName}\", sub-id \"{certificateSubId}\" and certificate type Id {certificateTypeId}, it is already present.")
                        .SetErrorId("BriviNex.{4AC8ABDD}");

                return new CustomException($"Cannot create OPC UA application own certificate pack with base subject name \"{BaseSubjectName}\" and sub-id \"{certificateSubId}\", it is already present.")
                    .SetErrorId("BriviNex.{869FC4E7}");
            }

            // Initialize password
            var exception = setNewPassword
                ? null
                : GetPrivateKeyPassword(certificateSubId, out newPrivateKeyPassword);
            if (exception is not null)
                return exception;

            // First remove everything
            int removedCertificateCount = 0;
            int removedTrustedPeerCertificateCount = 0;
            if (exists)
                exception = RemoveOwnCertificatesOrCertificatePack(certificateSubId, certificateTypeId, true, updateTrustedPeerCertificates, out removedCertificateCount, out removedTrustedPeerCertificateCount);

            // Create/validate own certificate pack
            exception = ValidateOrCreateOwnCertificateOrCertificatePack(certificateSubId, certificateTypeId, certificateGenerationParameters, newPrivateKeyPassword, updateTrustedPeerCertificates, hostNames);
            var certificateCreated = exception is null;

            // Set new password
            if (exception is null && setNewPassword)
                exception = SetPrivateKeyPassword(certificateSubId, newPrivateKeyPassword);

            var definitionListChanged = certificateCreated || removedCertificateCount != 0;
            var protectionChanged = certificateCreated || removedTrustedPeerCertificateCount != 0;
            if (definitionListChanged || protectionChanged)
            {
                var definitionListChangedSet = definitionListChanged ? new StringSet { certificateSubId } : new StringSet();
                var eventArgs = new UACertificatesChangedEventArgs(definitionListChangedSet, protectionChanged, new StringSet());
                NotifyCertificatesChanged(eventArgs);
            }

            return exception;
        }

        // ----------------------------------------------------------------------

        /// <summary>
        /// Finds a certificate identifier matching a sub-id and certificate type Id in the OPC UA own certificate store.
        /// </summary>
        /// <param name="certificateSubId">The sub-id of the OPC UA application own certificate.</param>
        /// <param name="certificateTypeId">The type Id of the certificate of the OPC UA certificate pack;
        /// or <c>null</c> to indicate that the default, i.e. legacy certificate, is to be chosen.</param>
        /// <param name="needPrivateKey">Whether the certificate needs a private key attached.</param>
        /// <param name="privateKeyPassword">A <b>string</b> specifying the password.</param>
        /// <param name="pkiCertificate">When this method returns, contains
        /// a <b>PkiCertificate</b> corresponding to the certificate, if it exists;
        /// otherwise, <b>null</b>. This parameter is passed uninitialized.</param>
        /// <returns>Exception, or <b>null</b> when successful.</returns>
        public Exception? FindOwnCertificate(string certificateSubId, UANodeId? certificateTypeId, bool needPrivateKey, string privateKeyPassword, out IPkiCertificate? pkiCertificate)
        {
            pkiCertificate = null;
            Exception? exception;
            exception = UACertificateUtilities.ConvertCertificateTypeIdToSdkCertificateType(certificateTypeId,
                out var sdkCertificateType);
            if (exception is not null)
                return exception;

            exception = FindOwnCertificate(certificateSubId, sdkCertificateType, needPrivateKey, privateKeyPassword, out var x509Certificate);
            if (exception is not null)
                return exception;

            pkiCertificate = x509Certificate == null ? null : new PkiCertificate(x509Certificate);
            return null;
        }

        // ----------------------------------------------------------------------

        /// <summary>
        /// Finds a certificate matching a sub-id and certificate type Id in the OPC UA own certificate store.
        /// </summary>
        /// <param name="certificateSubId">The sub-id of the OPC UA application own certificate.</param>
        /// <param name="certificateTypeId">The type Id of the certificate of the OPC UA certificate pack;
        /// or <c>null</c> to indicate that the default, i.e. legacy certificate, is to be chosen.</param>
        /// <param name="privateKeyPassword">A <b>string</b> specifying the password.</param>
        /// <param name="privateKeyPkiCertificate">When this method returns, contains
        /// a <b>PkiCertificate</b> corresponding to the certificate, if it exists;
        /// otherwise, <b>null</b>. This parameter is passed uninitialized.</param>
        /// <returns>Exception, or <b>null</b> when successful.</returns>
        [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
        public Exception? FindOwnCertificatePrivateKey(
            string certificateSubId,
            UANodeId? certificateTypeId,
            string privateKeyPassword,
            out IPkiCertificate? privateKeyPkiCertificate)
        {
            privateKeyPkiCertificate = null;
            var exception = UACertificateUtilities.GetOwnSdkCertificateIdentifier(_performActionFunction,
                _sdkApplicationConfiguration, certificateSubId, certificateTypeId, ApplicationState,
                out var sdkCertificateIdentifier);
            if (exception is not null)
                return exception;

            var certificatePasswordProvider = UACertificateUtilities.GetSingleCertificatePasswordProvider(sdkCertificateIdentifier, privateKeyPassword);
            exception = UACertificateUtilities.SdkCertificateIdentifierFind(_performActionFunction, sdkCertificateIdentifier, true, certificatePasswordProvider, out var certificate);
            if (exception is not null)
                return exception;
            if (certificate == null)
                return null;
            if (!certificate.HasPrivateKey)
                return new Opc.Ua.ServiceResultException("The OPC UA application own certificate has been found, but it has no private key.")
                    .SetErrorId("BriviNex.{9669A704}");

            var password = privateKeyPassword;
            X509Certificate2? tempPrivateKeyCertificate = null;
            exception = _performActionFunction("CertificateIdentifier.LoadPrivateKeyAsync", () =>
                    tempPrivateKeyCertificate = sdkCertificateIdentifier.LoadPrivateKeyAsync(
                            password.ToCharArray(),
                            null,
                            null,
                            CancellationToken.None)
                        .Result);
            if (exception is not null)
                return exception;

            privateKeyPkiCertificate = tempPrivateKeyCertificate == null ? null : new PkiCertificate(tempPrivateKeyCertificate);
            return null;
        }

        // ----------------------------------------------------------------------

        public Exception? GetApplicationConfiguration(out Opc.Ua.ApplicationConfiguration sdkApplicationConfiguration)
        {
            sdkApplicationConfiguration = _sdkApplicationConfiguration;
            return null;
        }

        // ----------------------------------------------------------------------

        public Exception? GetApplicationStoreGroup(out IPkiApplicationStoreGroup pkiApplicationStoreGroup)
        {
            pkiApplicationStoreGroup = _getApplicationStoreGroupFunction.Invoke();
            return null;
        }

        // ----------------------------------------------------------------------

        [NotNull]
        [ItemNotNull]
        private IReadOnlyList<UANodeId> GetCertificateTypeIdList([CanBeNull] UANodeId? certificateTypeId)
        {
            return certificateTypeId is null
                ? PackCertificateTypeIds
                : new[] { certificateTypeId.IsNull ? DefaultCertificateTypeId : certificateTypeId };
        }

        // ----------------------------------------------------------------------

        /// <summary>
        ///   Gets effective application manifest.
        /// </summary>
        /// <param name="effectiveApplicationManifest">Resulting effective application manifest.</param>
        /// <returns>Exception, or <b>null</b> when successful.</returns>
        public Exception? GetEffectiveApplicationManifest(out IUAReadOnlyApplicationManifest effectiveApplicationManifest)
        {
            effectiveApplicationManifest = _toolkitApplicationManifest;
            return null;
        }

        // ----------------------------------------------------------------------

        /// <summary>
        ///   Gets effective host names as given a candidate set.
        /// </summary>
        /// <param name="hostNames">Host names.</param>
        /// <param name="effectiveHostNames">Result - effective host names.</param>
        /// <returns>Exception, or <b>null</b> when successful.</returns>
        public Exception? GetEffectiveHostNames(StringCollection? hostNames, out StringCollection? effectiveHostNames)
        {
            effectiveHostNames = _getEffectiveHostNamesFunction(hostNames);
            return null;
        }

        // ----------------------------------------------------------------------

        /// <summary>
        /// Gets the certificate subject name.
        /// </summary>
        /// <param name="certificateSubId">The sub-id of the OPC UA application own certificate.</param>
        /// <param name="certificateSubjectName">Returns the certificate subject name.</param>
        public Exception? GetCertificateSubjectName(string certificateSubId, out string certificateSubjectName)
        {
            return UACertificateUtilities.GetExactCertificateSubjectName(_sdkApplicationConfiguration,
                certificateSubId, ApplicationState, out certificateSubjectName);
        }

        // ----------------------------------------------------------------------

        /// <summary>
        /// Gets password required for access to the certificate identifier.
        /// </summary>
        /// <param name="certificateSubId">The sub-id of the OPC UA application own certificate.</param>
        /// <param name="privateKeyPassword">a <b>string</b> containing the password.</param>
        /// <returns>Exception, or <b>null</b> when successful.</returns>
        public Exception? GetPrivateKeyPassword(string certificateSubId, out string privateKeyPassword)
        {
            var exception = _privateKeyPasswordGenericStore.TryGet(certificateSubId, out var existed, out privateKeyPassword!);
            if (exception is not null)
                return exception;

            if (!existed)
                privateKeyPassword = "";

            return null;
        }

        // ----------------------------------------------------------------------

        /// <summary>
        /// Gets base registered application value.
        /// </summary>
        /// <param name="certificateSubId">The sub-id of the OPC UA application own certificate.</param>
        /// <param name="certificateTypeId">The type Id of the certificate of the OPC UA certificate pack;
        /// or <c>null</c> to indicate that the default, i.e. legacy certificate, is to be chosen.</param>
        /// <param name="sdkRegisteredApplication">Result registered application value.</param>
        /// <returns>Exception, or <b>null</b> when successful.</returns>
        public Exception? GetRegisteredApplication(string certificateSubId, UANodeId? certificateTypeId,
            out RegisteredApplication? sdkRegisteredApplication)
        {
            sdkRegisteredApplication = null;
            Exception? exception;
            exception = UACertificateUtilities.GetSingleSdkApplicationCertificateStorePath(_sdkApplicationConfiguration,
                out var certificateStorePath);
            if (exception is not null)
                return exception;
            exception = UACertificateUtilities.GetOwnSdkCertificateIdentifier(_performActionFunction,
                _sdkApplicationConfiguration, certificateSubId, certificateTypeId, null,
                out var sdkOwnCertificateIdentifier);
            if (exception is not null)
                return exception;
            var sdkSecurityConfiguration = _sdkApplicationConfiguration.SecurityConfiguration;

            var sdkRegisteredApplicationLocal = new RegisteredApplication
            {
                ApplicationName = _sdkApplicationConfiguration.ApplicationName,
                ApplicationUri = _sdkApplicationConfiguration.ApplicationUri,
                CertificatePrivateKeyPath = null,
                CertificatePublicKeyPath = null,
                CertificateSubjectName = sdkOwnCertificateIdentifier.SubjectName,
                CertificateStorePath = certificateStorePath,
                IssuerListStorePath = sdkSecurityConfiguration.TrustedIssuerCertificates.StorePath,
                ProductUri = _sdkApplicationConfiguration.ProductUri,
                TrustListStorePath = sdkSecurityConfiguration.TrustedPeerCertificates.StorePath,
            };

            sdkRegisteredApplication = sdkRegisteredApplicationLocal;
            return null;
        }

        // ----------------------------------------------------------------------

        /// <summary>
        /// Gets secured application value.
        /// </summary>
        /// <param name="certificateSubId">The sub-id of the OPC UA application own certificate.</param>
        /// <param name="certificateTypeId">The type Id of the certificate of the OPC UA certificate pack;
        /// or <c>null</c> to indicate that the default, i.e. legacy certificate, is to be chosen.</param>
        /// <param name="sdkSecuredApplication">Result secured application value.</param>
        /// <returns>Exception, or <b>null</b> when successful.</returns>
        /// <remarks>
        /// This method is rather incomplete. It mainly has sense only for generating sample ua.config.xml files.
        /// </remarks>
        [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
        public Exception? GetSecuredApplication(string certificateSubId, UANodeId? certificateTypeId,
            out Opc.Ua.Security.SecuredApplication? sdkSecuredApplication)
        {
            Opc.Ua.Security.CertificateStoreIdentifier MakeSdkSecurityCertificateIdentifier(Opc.Ua.CertificateStoreIdentifier sdkCertificateStoreIdentifier)
            {
                return new Opc.Ua.Security.CertificateStoreIdentifier
                {
                    StorePath = sdkCertificateStoreIdentifier.StorePath,
                    StoreType = sdkCertificateStoreIdentifier.StoreType,
                    ValidationOptions = (int)sdkCertificateStoreIdentifier.ValidationOptions,
                };
            }

            sdkSecuredApplication = null;

            // Most of these values still admittedly fake.

            var configurationMode = "about:invalid";
            var productName = _sdkApplicationConfiguration.ApplicationName;
            var executableFile = _getApplicationExecutableFileFunction();
            var sdkSecurityConfiguration = _sdkApplicationConfiguration.SecurityConfiguration;
            var exception = UACertificateUtilities.GetOwnSdkCertificateIdentifier(_performActionFunction,
                _sdkApplicationConfiguration, certificateSubId, certificateTypeId, ApplicationState,
                out var sdkCertificateIdentifier);
            if (exception is not null)
                return exception;

            exception = FindOwnCertificate(certificateSubId, certificateTypeId, false, "", out var pkiCertificate);
            if (exception is not null)
                return exception;

            Opc.Ua.Security.CertificateIdentifier? sdkIdentifier = null;
            if (pkiCertificate is not null)
                sdkIdentifier = new Opc.Ua.Security.CertificateIdentifier
                {
                    StorePath = sdkCertificateIdentifier.StorePath,
                    StoreType = sdkCertificateIdentifier.StoreType,
                    SubjectName = pkiCertificate.SafeGetSubject(),
                    Thumbprint = pkiCertificate.SafeGetThumbprint(),
                };
            var sdkSecurityTrustedPeerCertificates = MakeSdkSecurityCertificateIdentifier(sdkSecurityConfiguration.TrustedPeerCertificates);
            var sdkSecurityTrustedIssuerCertificates = MakeSdkSecurityCertificateIdentifier(sdkSecurityConfiguration.TrustedIssuerCertificates);
            var sdkSecurityRejectedCertificateStore = sdkSecurityConfiguration.RejectedCertificateStore is null
                ? null
                : MakeSdkSecurityCertificateIdentifier(sdkSecurityConfiguration.RejectedCertificateStore);
            var sdkSecuredApplicationLocal = new Opc.Ua.Security.SecuredApplication
            {
                ApplicationName = _sdkApplicationConfiguration.ApplicationName,
                ApplicationUri = _sdkApplicationConfiguration.ApplicationUri,
                ApplicationType = _sdkApplicationConfiguration.ApplicationType,
                ProductName = productName,
                ConfigurationMode = configurationMode,
                LastExportTime = DateTime.Now,
                ConfigurationFile = string.Empty,
                ExecutableFile = executableFile,
                ApplicationCertificate = sdkIdentifier,
                TrustedCertificateStore = sdkSecurityTrustedPeerCertificates,
                TrustedCertificates = null!,
                IssuerCertificateStore = sdkSecurityTrustedIssuerCertificates,
                IssuerCertificates = null!,
                RejectedCertificatesStore = sdkSecurityRejectedCertificateStore,
                BaseAddresses = new Opc.Ua.Security.ListOfBaseAddresses(),
                SecurityProfiles = new Opc.Ua.Security.ListOfSecurityProfiles(),
            };

            sdkSecuredApplication = sdkSecuredApplicationLocal;
            return null;
        }

        // ----------------------------------------------------------------------

        /// <summary>
        /// Determines whether this instance has the the OPC UA own certificate or all the certificates from the pack.
        /// </summary>
        /// <param name="certificateSubId">The sub-id of the OPC UA application own certificate.</param>
        /// <param name="certificateTypeId">The type Id of the certificate of the OPC UA certificate pack;
        /// or <c>null</c> to indicate that the default, i.e. legacy certificate, is to be chosen,
        /// or that the complete certificate set is to be examined.</param>
        /// <param name="hasOwnCertificate">When this method returns, contains whether OPC UA certificate exists or not.
        ///   This parameter is passed uninitialized.</param>
        /// <returns>Returns exception, or <c>null</c> when successful.</returns>
        public Exception? HasOwnCertificateOrCertificatePack(string certificateSubId, UANodeId? certificateTypeId, out bool hasOwnCertificate)
        {
            var certificateTypeIdList = GetCertificateTypeIdList(certificateTypeId);
            hasOwnCertificate = false;
            foreach (var localCertificateTypeId in certificateTypeIdList)
            {
                var exception = FindOwnCertificate(certificateSubId, localCertificateTypeId, false, "",
                    out var pkiCertificate);
                if (exception is not null)
                    return exception;
                if (pkiCertificate == null)
                    return null;
            }

            hasOwnCertificate = true;
            return null;
        }

        // ----------------------------------------------------------------------

        /// <summary>
        /// Lists certificate Sub-Ids that match a pattern.
        /// </summary>
        /// <param name="certificateSubIdPattern">The sub-id pattern of the OPC UA application own certificate.</param>
        /// <param name="certificateSubIdSet">A set of sub-Ids.</param>
        /// <returns>Exception, or <b>null</b> when successful.</returns>
        /// <remarks>
        /// OPC UA certificate pack is collapsed to a single certificate sub-id.
        /// The sub-id is parsed from the common name of each certificate in the own certificate store; only certificates
        /// whose base common name matches the one of the application are considered.
        /// </remarks>
        [SuppressMessage("ReSharper", "LoopCanBePartlyConvertedToQuery")]
        [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
        public Exception? ListCertificateSubIds(string certificateSubIdPattern, out StringSet certificateSubIdSet)
        {
            certificateSubIdSet = null;
            Exception? exception;

            exception = UACertificateUtilities.GetSingleSdkApplicationCertificateSubjectName(_sdkApplicationConfiguration, out var ownCertificateSubjectName);
            if (exception is not null)
                return exception;

            // Extract common name from the subject
            var commonName = X500DistinguishedNameUtilities.FindCommonName(ownCertificateSubjectName ?? "");
            if (string.IsNullOrEmpty(commonName))
                return new CustomException($"Cannot list OPC UA certificates as the common name is missing from the subject: \"{ownCertificateSubjectName}\".")
                    .SetErrorId("BriviNex.{F295BAA7}");

            exception = UACertificateUtilities.GetSingleSdkApplicationCertificateStorePath(_sdkApplicationConfiguration, out var certificateStorePath);
            if (exception is not null)
                return exception;

            var sdkOwnCertificateIdentifier = _sdkSecurityConfiguration.GetApplicationCertificates()[0];

            Opc.Ua.ICertificateStore? sdkCertificateStore = null;
            exception = _performActionFunction("CertificateIdentifier.OpenStore", () => sdkCertificateStore = sdkOwnCertificateIdentifier.OpenStore());
            if (exception is not null)
                return exception;

            X509Certificate2Collection? certificateCollection = null;
            exception = _performActionFunction("ICertificateStore.EnumerateAsync", () => certificateCollection = sdkCertificateStore!.EnumerateAsync().Result);
            if (exception is not null)
                return exception;

            // Copy the relevant part to a new collection.
            var certificateSubIdCollection = new List<string>();
            foreach (var x509Certificate in certificateCollection!)
            {
                var certificateCommonName = X500DistinguishedNameUtilities.FindCommonName(x509Certificate.Subject ?? "");
                if (certificateCommonName is null) 
                    continue;

                UACertificateUtilities.ParseCommonName(certificateCommonName, out var certCommonName, out var localCertificateSubId);
                if (certCommonName != commonName) 
                    continue;

                if (localCertificateSubId.MatchPattern(certificateSubIdPattern))
                    certificateSubIdCollection.Add(localCertificateSubId);
            }

            certificateSubIdCollection.AddRange(ApplicationState.CertificateSubjectNameMappings.Keys.Where(s => s.MatchPattern(certificateSubIdPattern)));

            certificateSubIdSet = new StringSet(certificateSubIdCollection);
            return null;
        }

        // ----------------------------------------------------------------------

        /// <summary>
        /// Protect(sets password) or unprotect(erases password) the OPC UA own certificate or certificate pack.
        /// </summary>
        /// <param name="certificateSubId">The sub-id of the OPC UA application own certificate.</param>
        /// <param name="certificateTypeId">The type Id of the certificate of the OPC UA certificate pack;
        /// or <c>null</c> to indicate that the default, i.e. legacy certificate, is to be chosen,
        /// or that the complete certificate set is to be used.</param>
        /// <param name="newPrivateKeyPassword">The new private key password.</param>
        /// <param name="isProtected">When this method returns, contains whether the application own certificate or certificate pack is protected.
        ///   This parameter is passed uninitialized.</param>
        /// <returns>Exception, or <c>null</c> when successful.</returns>
        public Exception? ProtectOrUnprotectOwnCertificateOrCertificatePack(string certificateSubId, UANodeId? certificateTypeId, string newPrivateKeyPassword, out bool isProtected)
        {
            // First obtain certificateTypeIdList (same for all configured OPC UA certificates)
            var certificateTypeIdList = GetCertificateTypeIdList(certificateTypeId);

            // Initialize protected-ness
            isProtected = !string.IsNullOrEmpty(newPrivateKeyPassword);

            // Now, protect/unprotect each one
            var exceptionList = new List<Exception>();
            foreach (var localCertificateTypeId in certificateTypeIdList)
            {
                var exception = ProtectOrUnprotectOwnCertificate(certificateSubId,
                    localCertificateTypeId, newPrivateKeyPassword, out var localProtected);
                if (exception is not null)
                    exceptionList.Add(exception);
            }

            return exceptionList.NoneOrSingleOrAggregate();
        }

        // ----------------------------------------------------------------------

        /// <summary>
        /// Removes the OPC UA own certificates or certificate pack matching a sub-id and certificate type Id pattern
        /// in the OPC UA own certificate store.
        /// </summary>
        /// <param name="certificateSubIdPattern">A certificate sub-id, possibly with wildcard characters.</param>
        /// <param name="certificateTypeId">The type Id of the certificate of the OPC UA certificate pack;
        /// or <c>null</c> to indicate that the default, i.e. legacy certificate, is to be chosen,
        /// or that the complete certificate set is to be removed.</param>
        /// <param name="mustExist">If <c>true</c>, an exception will be returned if the certificate does not exist.</param>
        /// <param name="updateTrustedPeerCertificates">Automatically removes the own certificate also from trusted peer certificates.</param>
        /// <param name="certificatesRemovedCount">Returns the number of own OPC UA certificates removed.</param>
        /// <returns>Exception, or <c>null</c> when successful.</returns>
        public Exception? RemoveOwnCertificatesOrCertificatePack(string certificateSubIdPattern, UANodeId? certificateTypeId,
            bool mustExist, bool updateTrustedPeerCertificates, out int certificatesRemovedCount)
        {
            var exception = RemoveOwnCertificatesOrCertificatePack(certificateSubIdPattern, certificateTypeId, mustExist,
                updateTrustedPeerCertificates, out certificatesRemovedCount, out var trustedPeerCertificatesRemovedCount);
            if (certificatesRemovedCount != 0 || trustedPeerCertificatesRemovedCount != 0)
            {
                var definitionListChangedSet = certificatesRemovedCount != 0 ? new StringSet { certificateSubIdPattern } : new StringSet();
                var eventArgs = new UACertificatesChangedEventArgs(definitionListChangedSet, trustedPeerCertificatesRemovedCount != 0, new StringSet());
                NotifyCertificatesChanged(eventArgs);
            }

            return exception;
        }

        // ----------------------------------------------------------------------

        /// <summary>
        /// Remove the password associated with a certificate identifier.
        /// </summary>
        /// <param name="certificateSubId">The sub-id of the OPC UA application own certificate.</param>
        public Exception? RemovePrivateKeyPassword(string certificateSubId)
        {
            var exception = _privateKeyPasswordGenericStore.Remove(certificateSubId);
            if (exception is null)
            {
                var eventArgs = new UACertificatesChangedEventArgs(new StringSet(), false, new StringSet { certificateSubId });
                NotifyCertificatesChanged(eventArgs);
            }
            return exception;
        }

        // ----------------------------------------------------------------------

        /// <summary>
        /// Set the password to be used for decryption when the OPC UA application instance certificate must be loaded from an encrypted file.
        /// </summary>
        /// <param name="certificateSubId">The sub-id of the OPC UA application own certificate.</param>
        /// <param name="privateKeyPassword">The private key password.</param>
        public Exception? SetPrivateKeyPassword(string certificateSubId, string privateKeyPassword)
        {
            var exception = _privateKeyPasswordGenericStore.TrySet(certificateSubId, privateKeyPassword);
            if (exception is null)
            {
                var eventArgs = new UACertificatesChangedEventArgs(new StringSet(), false, new StringSet { certificateSubId });
                NotifyCertificatesChanged(eventArgs);
            }

            return exception;
        }

        // ----------------------------------------------------------------------

        /// <summary>
        /// Sets or merges the certificate.
        /// </summary>
        /// <param name="certificateSubId">The sub-id of the OPC UA application own certificate.</param>
        /// <param name="certificateTypeId">The type Id of the certificate of the OPC UA certificate pack;
        /// or <c>null</c> to indicate that the public key certificate of the legacy certificate is to be updated.</param>
        /// <param name="certificate">The certificate as a <b>PkiCertificate</b> object.</param>
        /// <param name="privateKeyFormat">Private key format.</param>
        /// <param name="formattedPrivateKey">The formatted content of the private key, or <b>null</b> if there is no private key.</param>
        /// <param name="oldPrivateKeyPassword">The private key password of the pre-existing certificate (not the new provided one).</param>
        /// <param name="newPrivateKeyPassword">The new desired private key password.</param>
        /// <param name="updateTrustedPeerCertificates">Whether the own certificate is also to be updated in the trusted peer certificates.</param>
        /// <param name="allowSubjectNameRemapping">
        ///   Allows the subject name of the new certificate to deviate from the requested subject name.</param>
        /// <returns>Exception, or <c>null</c> when successful.</returns>
        [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
        public Exception? SetOwnCertificate(
            string certificateSubId, UANodeId? certificateTypeId, IPkiCertificate certificate, string privateKeyFormat,
            byte[]? formattedPrivateKey, string oldPrivateKeyPassword, string newPrivateKeyPassword, bool updateTrustedPeerCertificates,
            bool allowSubjectNameRemapping)
        {
            var exception = SetOwnCertificate(certificateSubId, certificateTypeId, certificate, privateKeyFormat, 
                formattedPrivateKey, oldPrivateKeyPassword, newPrivateKeyPassword, updateTrustedPeerCertificates, 
                allowSubjectNameRemapping, out var ownCertificatesAffected, out var trustedPeersAffected);
            if (ownCertificatesAffected || trustedPeersAffected)
            {
                var definitionListChangedSet = ownCertificatesAffected ? new StringSet { certificateSubId } : new StringSet();
                var eventArgs = new UACertificatesChangedEventArgs(definitionListChangedSet, trustedPeersAffected, new StringSet());
                NotifyCertificatesChanged(eventArgs);
            }

            return exception;
        }

        // ----------------------------------------------------------------------

        /// <summary>
        /// Validates the OPC UA own certificate or certificate pack.
        /// </summary>
        /// <param name="certificateSubId">The sub-id of the OPC UA application own certificate.</param>
        /// <param name="certificateTypeId">The type Id of the certificate of the OPC UA certificate pack;
        /// or <c>null</c> to indicate that the default, i.e. legacy certificate, is to be chosen,
        /// or that the complete certificate set is to be used.</param>
        /// <param name="certificateGenerationParameters">The certificate generation parameters.</param>
        public Exception? ValidateOwnCertificateOrCertificatePack(string certificateSubId, UANodeId? certificateTypeId,
            CertificateGenerationParameters certificateGenerationParameters)
        {
            Exception? exception = GetPrivateKeyPassword(certificateSubId, out var privateKeyPassword);
            if (exception is not null)
                return exception;

            _ = HasOwnCertificateOrCertificatePack(certificateSubId, certificateTypeId, out var exists);
            if (!exists)
            {
                if (certificateTypeId is not null)
                    return new CustomException($"OPC UA application own certificate with base subject name \"{BaseSubjectName}\", sub-id \"{certificateSubId}\" and certificate type Id {certificateTypeId} was not present for validation.")
                        .SetErrorId("BriviNex.{BEBEA94A}");

                return new CustomException($"OPC UA application own certificate pack with base subject name \"{BaseSubjectName}\" and sub-id \"{certificateSubId}\" was not present for validation.")
                    .SetErrorId("BriviNex.{F2052D54}");
            }

            exception = ValidateOrCreateOwnCertificateOrCertificatePack(certificateSubId, certificateTypeId, certificateGenerationParameters,
                privateKeyPassword, false, new StringCollection());

            return exception;
        }

        #endregion

        // ----------------------------------------------------------------------

        #region Private methods

        /// <summary>
        ///   Gets the base subject name.
        /// </summary>
        [NotNull]
        private string BaseSubjectName => _sdkApplicationConfiguration.GetCertificateBaseSubjectName();

        // ----------------------------------------------------------------------

        /// <summary>
        /// Adds the certificates and CRLs.
        /// </summary>
        /// <param name="certificateStorePath">The certificate store path.</param>
        /// <param name="certificateCollection">The certificate collection.</param>
        /// <param name="crls">The CRLs.</param>
        /// <param name="certificatesAddedCount">When this method returns, contains the number of certificates actually added to the store.
        /// This parameter is passed uninitialized.</param>
        /// <param name="crlsAddedCount">When this method returns, contains the number of CRLs actually added to the store.
        /// This parameter is passed uninitialized.</param>
        /// <returns>Exception, or <b>null</b> when successful.</returns>
        [CanBeNull]
        private Exception? AddCertificatesAndCrls(
            [NotNull] string certificateStorePath,
            [NotNull] [ItemNotNull] PkiCertificateCollection certificateCollection,
            [NotNull] IEnumerable<X509Crl> crls,
            out int certificatesAddedCount,
            out int crlsAddedCount)
        {
            certificatesAddedCount = 0;
            crlsAddedCount = 0;
            var sdkCertificateStoreIdentifier = new Opc.Ua.CertificateStoreIdentifier();
            sdkCertificateStoreIdentifier.UpdateFrom(certificateStorePath,
                Opc.Ua.CertificateValidationOptions.Default);
            Opc.Ua.ICertificateStore? sdkStore = null;
            try
            {
                var exception = _performActionFunction("CertificateStoreIdentifier.OpenStore", () => sdkStore = sdkCertificateStoreIdentifier.OpenStore());
                if (exception is not null)
                    return exception;

                var problemList = new List<Exception>();
                foreach (var certificate in certificateCollection)
                {
                    X509Certificate2Collection? tempCertificateCollection = null;
                    exception = _performActionFunction("ICertificateStore.FindByThumbprintAsync", () =>
                        tempCertificateCollection = sdkStore!.FindByThumbprintAsync(certificate.SafeGetThumbprint()).Result);
                    if (exception is not null)
                        problemList.Add(exception);
                    else
                    {
                        if (tempCertificateCollection!.Count == 0)
                        {
                            exception = _performActionFunction("ICertificateStore.AddAsync", () =>
                                sdkStore!.AddAsync(new X509Certificate2((X509Certificate2) certificate)).Wait());
                            if (exception is not null)
                                problemList.Add(exception);

                            certificatesAddedCount = certificatesAddedCount + 1;
                        }
                    }
                }

                foreach (var crl in crls)
                {
                    exception = _performActionFunction("ICertificateStore.AddCRLAsync", () =>
                        sdkStore!.AddCRLAsync(new Opc.Ua.Security.Certificates.X509CRL(crl.RawData)).Wait());
                    if (exception is not null)
                        problemList.Add(exception);

                    crlsAddedCount = crlsAddedCount + 1;
                }

                return problemList.NoneOrSingleOrAggregate();
            }
            finally
            {
                sdkStore?.Dispose();
            }
        }

        // ----------------------------------------------------------------------

        /// <summary>
        /// Adds an X.509 certificate to the OPC UA trusted peers certificate store.
        /// </summary>
        /// <param name="x509Certificate2">An X.509 certificate.</param>
        /// <param name="certificateAdded">When this method returns, contains whether the certificate has actually been added to the store
        /// (and has not been there before).
        /// This parameter is passed uninitialized.</param>
        /// <returns>Exception, or <b>null</b> when successful.</returns>
        [CanBeNull]
        private Exception? AddCertificateToTrustedPeers(
            [NotNull] X509Certificate2 x509Certificate2, out bool certificateAdded)
        {
            certificateAdded = false;
            Exception? exception;

            // Skip if the certificate is already trusted.
            exception = HasTrustedPeersCertificate(_sdkSecurityConfiguration.TrustedPeerCertificates,
                x509Certificate2, out var hasCertificate);
            if (exception is null && hasCertificate)
                return null;

            // Reuse the configuration
            var sdkApplicationConfigurationClone = (Opc.Ua.ApplicationConfiguration) _sdkApplicationConfiguration.MemberwiseClone();
            sdkApplicationConfigurationClone.SecurityConfiguration = _sdkSecurityConfiguration;
            var sdkApplicationInstance = CreateSdkApplicationInstance(sdkApplicationConfigurationClone);

            exception = _performActionFunction("ApplicationInstance.AddToTrustedStoreAsync", () =>
                sdkApplicationInstance.AddToTrustedStoreAsync(sdkApplicationConfigurationClone,
                    x509Certificate2, CancellationToken.None).Wait());
            if (exception is not null)
                return exception;

            certificateAdded = true;
            return null;
        }

        // ----------------------------------------------------------------------

        private void ApplicationStateOnLoaded(
            [NotNull] object sender,
            [NotNull] EventArgs e)
        {
            if (!ApplicationState.TryGetCertificateSubjectName("", out var newDefaultCertificateSubjectName))
            {
                // Not found: get the one from the UA configuration object.
                var exception = UACertificateUtilities.GetCertificateRequestedSubjectName(_sdkApplicationConfiguration, "", out newDefaultCertificateSubjectName);
                if (exception is not null)
                    return;
            }

            TransformSdkApplicationCertificates(_sdkSecurityConfiguration, identifier =>
            {
                if (newDefaultCertificateSubjectName == identifier.SubjectName)
                    return identifier;

                var newIdentifier = new Opc.Ua.CertificateIdentifier
                {
                    CertificateType = identifier.CertificateType,
                    StorePath = identifier.StorePath,
                    StoreType = identifier.StoreType,
                    SubjectName = newDefaultCertificateSubjectName,
                    ValidationOptions = identifier.ValidationOptions,
                };
                return newIdentifier;
            }
            );
        }

        // ----------------------------------------------------------------------

        /// <summary>
        /// Assures that the certificate of the server is trusted by the clients.
        /// </summary>
        /// <param name="certificateSubId">The sub-id of the OPC UA application own certificate.</param>
        /// <param name="certificateTypeId">The type Id of the certificate of the OPC UA certificate pack;
        /// or <c>null</c> to indicate that the default, i.e. legacy certificate, is to be chosen.</param>
        /// <param name="certificateAdded">When this method returns, contains whether the certificate has actually been added to the store
        /// (and has not been there before).
        /// This parameter is passed uninitialized.</param>
        /// <returns>Exception, or <c>null</c> when successful.</returns>
        [CanBeNull]
        private Exception? AssureOwnTrustedPeersCertificate(string certificateSubId, [NotNull] UANodeId certificateTypeId,
            out bool certificateAdded)
        {

            certificateAdded = false;
            Exception? exception;

            exception = UACertificateUtilities.ConvertCertificateTypeIdToSdkCertificateType(certificateTypeId, out var sdkCertificateType);
            if (exception is not null)
                return exception;
            exception = FindOwnCertificate(certificateSubId, sdkCertificateType, false, "", out var instanceCertificate);
            if (exception is not null)
                return exception;
            if (instanceCertificate == null)
                return new CustomException($"Cannot assure presence of the own certificate in trusted peers certificate store, because the own certificate with sub-id \"{certificateSubId}\" has not been found.")
                    .SetErrorId("BriviNex.{A4866C49}");

            // Add the instance certificate to the trusted peer certificate store.
            exception = AddCertificateToTrustedPeers(instanceCertificate, out certificateAdded);
            return exception;
        }

        // ----------------------------------------------------------------------

        /// <summary>
        /// Creates the certificate with private key from the certificate without private key and the formatted private key.
        /// </summary>
        /// <param name="certificateNoPrivateKey">Certificate without private key as a <b>PkiCertificate</b> object.</param>
        /// <param name="privateKeyFormat">Private key format.</param>
        /// <param name="formattedPrivateKey">The formatted content of the private key.</param>
        /// <param name="privateKeyPassword">The private key password.</param>
        /// <param name="certificate">The certificate with private key.</param>
        /// <returns>Exception, or <b>null</b> when successful.</returns>
        [CanBeNull]
        private Exception? CreateCertificateWithPrivateKey([NotNull] IPkiCertificate certificateNoPrivateKey, [NotNull] string privateKeyFormat,
            [NotNull] byte[] formattedPrivateKey, [NotNull] string privateKeyPassword, 
            out X509Certificate2? certificate)
        {
            certificate = null;

            if (privateKeyFormat == "PEM")
            {
                Exception? exception = Encoding.UTF8.TryGetString(formattedPrivateKey, out var formattedPrivateKeyString);
                if (exception is not null)
                    return new CustomException($"Creating OPC UA certificate with private key: An error occurred converting the PEM formatted private key ({formattedPrivateKey.Length} bytes) to a string.", exception)
                        .SetErrorId("BriviNex.{8C04DDA9}");

                if (!string.IsNullOrEmpty(privateKeyPassword))
                    return new NotImplementedException("Creating OPC UA certificate with password-protected private key in PEM format is not implemented.")
                        .SetErrorId("BriviNex.{63AE3466}");

                var section = "RSA PRIVATE KEY";
                exception = CryptographyUtilities.TryGetBytesFromPem(formattedPrivateKeyString!, section, out var formattedPrivateKeyBytes);
                if (exception is not null)
                    return new CustomException($"Creating OPC UA certificate with private key: Cannot get section \"{section}\" from the PEM string (length: {formattedPrivateKeyString!.Length}).", exception)
                        .SetErrorId("BriviNex.{70E29C8C}");

                using (var rsa = RSA.Create())
                {
                    exception = rsa.TryImportRSAPrivateKey(formattedPrivateKeyBytes!, out var bytesRead);
                    if (exception is not null)
                        return new CustomException(
                                "Creating OPC UA certificate with private key: Error importing public/private keypair from a PKCS#1 RSAPrivateKey structure after decryption (PKCS#1 RSAPrivateKey structure in the ASN.1-BER encoding was expected).",
                                exception)
                            .SetErrorId("BriviNex.{963E78E3}");

                    exception = ((X509Certificate2)certificateNoPrivateKey).TryCopyWithPrivateKey(rsa, out certificate);
                    if (exception is not null)
                        return new CustomException("Creating OPC UA certificate with private key: Error generating a new RSA certificate by combining a private key with the public key of an RSA certificate.",
                                exception)
                            .SetErrorId("BriviNex.{707FD51F}");
                }
            }
            else
            {
                // The data in the message field MUST be a binary encoding of the PFX blob.
                if (formattedPrivateKey.Length == 0)
                    return new CustomException("Creating OPC UA certificate with private key: X.509 certificate raw data must not be empty.")
                        .SetErrorId("BriviNex.{FF04B1B1}");

                Exception? exception = X509Certificate2Utilities.TryNew(formattedPrivateKey, privateKeyPassword, X509KeyStorageFlags.Exportable, out certificate);
                if (exception is not null)
                {
                    var newException = new CustomException("Creating OPC UA certificate with private key: Error creating an X.509 certificate from a raw data array.", exception)
                        .SetErrorId("BriviNex.{8E0813D0}");
                    if (exception is CryptographicException)
                    {
                        if (privateKeyFormat == "PFX")
                        {
                            newException.AddDetail("A certificate in PKCS12 (PFX) format was expected.");
                            if (exception.Message == "The provided PFX data contains no certificates.")
                                newException.AddDetail("It is possible that the file contains only the private key, without the certificate. Opening such PFX files is not supported in .NET.");
                        }
                        else
                        {
                            newException.AddDetail($"This can be due to unrecognized format of the private key (\"{privateKeyFormat}\"). A certificate in PKCS12 (PFX) format is expected.");
                        }
                    }
                    return newException;
                }
            }

            return null;
        }

        // ----------------------------------------------------------------------

        [NotNull]
        private Opc.Ua.Configuration.ApplicationInstance CreateSdkApplicationInstance(
            [NotNull] Opc.Ua.ApplicationConfiguration sdkApplicationConfiguration)
        {
            var sdkApplicationInstance = new Opc.Ua.Configuration.ApplicationInstance(sdkApplicationConfiguration, _sdkTelemetryContext)
            {
                ApplicationType = sdkApplicationConfiguration.ApplicationType,
                ApplicationName = sdkApplicationConfiguration.ApplicationName
            };
            return sdkApplicationInstance;
        }

        // ----------------------------------------------------------------------

        /// <summary>
        ///   Finds a certificate matching a sub-id in the OPC UA own certificate store.
        /// </summary>
        /// <param name="certificateSubId">The sub-id of the OPC UA application own certificate.</param>
        /// <param name="sdkCertificateType">The certificate type.
        /// This can be an empty reference to indicate that any certificate type is permitted.</param>
        /// <param name="needPrivateKey">Whether the certificate needs a private key attached.</param>
        /// <param name="privateKeyPassword">A password to use when providing a private key attached.</param>
        /// <param name="x509Certificate2">When this method returns, contains
        /// a <b>X509Certificate2</b> corresponding to the certificate, if it exists;
        /// otherwise, <b>null</b>. This parameter is passed uninitialized.</param>
        /// <returns>Exception, or <b>null</b> when successful.</returns>
        [CanBeNull]
        [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
        private Exception? FindOwnCertificate([NotNull] string certificateSubId, [CanBeNull] Opc.Ua.NodeId? sdkCertificateType,
            bool needPrivateKey, [NotNull] string privateKeyPassword, 
            out X509Certificate2? x509Certificate2)
        {
            var certificateTypeId = UACertificateUtilities.ConvertSdkCertificateTypeToCertificateTypeId(sdkCertificateType);
            return UACertificateUtilities.FindOwnCertificate(_performActionFunction,
                _sdkApplicationConfiguration, certificateSubId, certificateTypeId, needPrivateKey, privateKeyPassword, ApplicationState,
                out x509Certificate2);
        }

        // ----------------------------------------------------------------------

        /// <summary>
        /// Gets the own trusted peers certificate.
        /// </summary>
        /// <param name="certificateSubId">The sub-id of the OPC UA application own certificate.</param>
        /// <param name="certificateTypeId">The type Id of the certificate of the OPC UA certificate pack;
        /// or <c>null</c> to indicate that the default, i.e. legacy certificate, is to be chosen.</param>
        /// <param name="x509Certificate2">When this method returns, contains the certificate, if found; otherwise, <b>null</b>.</param>
        /// <returns>Exception, or <b>null</b> when successful.</returns>
        [CanBeNull]
        private Exception? GetOwnTrustedPeersCertificate([NotNull] string certificateSubId, 
            [NotNull] UANodeId certificateTypeId, 
            [CanBeNull] out X509Certificate2? x509Certificate2)
        {
            x509Certificate2 = null;

            // Get own certificate identifier.
            var exception = UACertificateUtilities.GetOwnTrustedPeersSdkCertificateIdentifier(_performActionFunction, _sdkApplicationConfiguration,
                certificateSubId, certificateTypeId, ApplicationState, out var sdkCertificateIdentifier);
            if (exception is not null)
                return exception;

            // Find the certificate.
            exception = UACertificateUtilities.SdkCertificateIdentifierFind(_performActionFunction, sdkCertificateIdentifier, false, null!, out var x509Cert2);
            if (exception is not null)
                return exception;

            x509Certificate2 = x509Cert2;
            return null;
        }

        // ----------------------------------------------------------------------

        /// <summary>
        /// Determines whether the trusted peers certificate store has the the specified X.509 certificate.
        /// </summary>
        /// <param name="sdkTrustedPeerCertificates">The certificate trust list.</param>
        /// <param name="x509Certificate2">The X.509 certificate.</param>
        /// <param name="result">When this method returns, contains whether the certificate is present in the store.
        /// This parameter is passed uninitialized.</param>
        /// <returns>Exception, or <b>null</b> when successful.</returns>
        [CanBeNull]
        [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
        private Exception? HasTrustedPeersCertificate(
            [NotNull] Opc.Ua.CertificateTrustList sdkTrustedPeerCertificates,
            [NotNull] X509Certificate2 x509Certificate2,
            out bool result)
        {
            result = false;
            Opc.Ua.ICertificateStore? sdkStore = null;
            try
            {
                var exception = _performActionFunction("CertificateTrustList.OpenStore", () => sdkStore = sdkTrustedPeerCertificates.OpenStore());
                if (exception is not null)
                    return exception;

                if (sdkStore is null)
                    return new CustomException("Certificate store for finding OPC UA trusted peer certificate with thumbprint \"" + x509Certificate2.Thumbprint +
                                               "\" was not found.").SetErrorId("BriviNex.{3B6F95BA}");

                X509Certificate2Collection? tempCertificateCollection = null;
                exception = _performActionFunction("ICertificateStore.FindByThumbprintAsync", () =>
                    tempCertificateCollection = sdkStore.FindByThumbprintAsync(x509Certificate2.Thumbprint)
                        .Result);
                if (exception is not null)
                    return exception;

                result = tempCertificateCollection!.Count != 0;
                return null;
            }
            finally
            {
                sdkStore?.Dispose();
            }
        }

        // ----------------------------------------------------------------------

        [CanBeNull]
        private Exception? InnerValidateOrCreateOwnCertificateList(
            [NotNull] string certificateSubId,
            [NotNull] [ItemNotNull] IReadOnlyList<UANodeId> certificateTypeIdList,
            [NotNull] CertificateGenerationParameters certificateGenerationParameters,
            [NotNull] string privateKeyPassword,
            bool updateTrustedPeerCertificates,
            [CanBeNull] [ItemNotNull] StringCollection? hostNames)
        {
            var problemList = new List<Exception>();
            foreach (var certificateTypeId in certificateTypeIdList)
            {
                var exception = InnerValidateOrCreateOwnCertificate(certificateSubId, certificateTypeId,
                    certificateGenerationParameters, privateKeyPassword, updateTrustedPeerCertificates, hostNames);
                if (exception is not null)
                    problemList.Add(exception);
            }

            return problemList.NoneOrSingleOrAggregate();
        }

        // ----------------------------------------------------------------------

        [CanBeNull]
        private Exception? InnerValidateOrCreateOwnCertificate(
            [NotNull] string certificateSubId,
            [NotNull] UANodeId certificateTypeId, 
            [NotNull] CertificateGenerationParameters certificateGenerationParameters,
            [NotNull] string privateKeyPassword,
            bool updateTrustedPeerCertificates,
            [CanBeNull] [ItemNotNull] StringCollection? hostNames)
        {
            
            if (!UACertificateUtilities.IsCertificateTypeIdSupported(certificateTypeId))
                return new CustomException($"Cannot validate or create own certificate with unsupported certificate type Id {certificateTypeId}.")
                    .SetErrorId("BriviNex.{F43CC3C3}");

            if (!UriUtilities.IsValid(_sdkApplicationConfiguration.ApplicationUri ?? ""))
                return new CustomException( $"The own certificate for OPC UA application cannot be created or validated, because the configured application URI is not valid: \"{_sdkApplicationConfiguration.ApplicationUri}\".")
                    .SetErrorId("BriviNex.{99D1C164}");

            // In order to make CheckApplicationInstanceCertificatesAsync work for a non-SDK certificate without having corresponding SDK configuration section, we have to set it.
            // CheckApplicationInstanceCertificatesAsync could also work without SDK configuration section for the legacy certificate.
            var exception = UACertificateUtilities.GetOwnSdkCertificateIdentifier(_performActionFunction, _sdkApplicationConfiguration,
                certificateSubId, certificateTypeId, ApplicationState, out var sdkOwnCertificateIdentifier);
            if (exception is not null)
                return exception;

            var sdkCertificateIdentifierCollection = new Opc.Ua.CertificateIdentifierCollection {sdkOwnCertificateIdentifier};
            var sdkApplicationCertificates = sdkCertificateIdentifierCollection;

            // CheckApplicationInstanceCertificatesAsync uses SdkCertificateIdentifierValidate(privateKeyPasswordStore, false, out certificate) function, due correct password must be assigned.
            var certificatePasswordProvider = UACertificateUtilities.GetSingleCertificatePasswordProvider(sdkOwnCertificateIdentifier, privateKeyPassword);
            var minimumCertificateKeySize = UACertificateUtilities.GetSdkMinimumCertificateKeySize(certificateGenerationParameters);
            var sdkDiscoveryUrlStrings = _sdkApplicationConfiguration.GetDiscoveryUriStrings();

            var sdkApplicationConfigurationClone = (Opc.Ua.ApplicationConfiguration) _sdkApplicationConfiguration.MemberwiseClone();
            var sdkSecurityConfigurationClone = (Opc.Ua.SecurityConfiguration) _sdkSecurityConfiguration.MemberwiseClone();
            sdkApplicationConfigurationClone.SecurityConfiguration = sdkSecurityConfigurationClone;
            sdkSecurityConfigurationClone.AddAppCertToTrustedStore = updateTrustedPeerCertificates;
            sdkSecurityConfigurationClone.SetApplicationCertificates(sdkApplicationCertificates);
            sdkSecurityConfigurationClone.CertificatePasswordProvider = certificatePasswordProvider;
            sdkSecurityConfigurationClone.MinimumCertificateKeySize = minimumCertificateKeySize;
            if (hostNames is not null)
            {
                var sdkServerConfiguration = _sdkApplicationConfiguration.ServerConfiguration is not null
                    ? (Opc.Ua.ServerConfiguration) _sdkApplicationConfiguration.ServerConfiguration.MemberwiseClone()
                    : new Opc.Ua.ServerConfiguration();
                sdkApplicationConfigurationClone.ServerConfiguration = sdkServerConfiguration;
                // The first two parameters are empty, so no xxx(0) addresses to be generated.
                UAClientServerEngineBase.SetupSdkBaseAndAlternateAddresses(new StringCollection(), sdkDiscoveryUrlStrings, hostNames, "", false, false, false, false, sdkServerConfiguration);
            }

            var sdkApplicationInstance = CreateSdkApplicationInstance(sdkApplicationConfigurationClone);

            var silentlyChecked = !certificateGenerationParameters.AllowUserInteraction;

            var lifetimeInMonths = certificateGenerationParameters.GetLifetimeInMonthsFrom(DateTime.UtcNow);
            ushort sdkLifeTimeInMonths;
            if (lifetimeInMonths <= ushort.MaxValue)
                sdkLifeTimeInMonths = (ushort) lifetimeInMonths;
            else
                sdkLifeTimeInMonths = ushort.MaxValue;

            var applicationInstanceCertificateValidity = false;
            exception = _performActionFunction("ApplicationInstance.CheckApplicationInstanceCertificatesAsync", () =>
                applicationInstanceCertificateValidity = sdkApplicationInstance.CheckApplicationInstanceCertificatesAsync(silentlyChecked, sdkLifeTimeInMonths).Result);

            if (exception is not null)
            {
                if (exception is UAEngineException {ErrorCode: UAEngineErrorCode.ExceptionInSdk} engineException)
                {
                    switch (engineException.InnerException)
                    {
                        case ArgumentException argumentExceptionInner:
                            if (minimumCertificateKeySize > UASdkCertificate.RSAKeySizeMax)
                                argumentExceptionInner.AddDetail($"The minimum key size cannot exceed {UASdkCertificate.RSAKeySizeMax}.");
                            break;
                        case UAServiceException uaServiceException:
                            PostProcessServiceExceptionFromCheckApplicationInstanceCertificate(certificateSubId, certificateTypeId,
                                certificateGenerationParameters, privateKeyPassword, hostNames, uaServiceException,
                                engineException, ref exception);
                            break;
                        case UnauthorizedAccessException unauthorizedAccessExceptionInner:
                            unauthorizedAccessExceptionInner.AddDetail("For saving the created application instance certificate into the store, administrator permissions are usually required.");
                            if (RuntimeInformationUtilities.OSPlatformIsWindows)
                            {
                                var currentWindowsIdentity = WindowsIdentityUtilities.SafeGetCurrent();
                                unauthorizedAccessExceptionInner.AddDetail($"The Windows logon name of the identity the process runs with is \"{currentWindowsIdentity?.SafeGetName()}\".");
                            }
                            break;
                    }
                }
                exception.AddDetail($"The error occurred while creating or checking the application instance certificate for application type: {sdkApplicationInstance.ApplicationType}. Check event log entries for errors and warnings.");
                return exception;
            }

            if (!applicationInstanceCertificateValidity)
            {
                return new CustomException("Validation of the OPC UA application instance certificate failed.")
                    .SetErrorId("BriviNex.{9C22592A}");
            }

            return null;
        }

        // ----------------------------------------------------------------------

        private void PostProcessServiceExceptionFromCheckApplicationInstanceCertificate(
            [NotNull] string certificateSubId,
            [NotNull] UANodeId certificateTypeId,
            [NotNull] CertificateGenerationParameters certificateGenerationParameters,
            [NotNull] string privateKeyPassword,
            [CanBeNull] [ItemNotNull] StringCollection? hostNames,
            [NotNull] UAServiceException serviceException,
            [NotNull] UAEngineException engineException,
            [NotNull] ref Exception exception)
        {
            switch ((UACodeBits) serviceException.ServiceResult)
            {
                case UACodeBits.BadCertificateUntrusted:
                    var certificate = SafeFindOwnCertificate(certificateSubId, certificateTypeId);
                    if (certificate != null)
                    {
                        var notBefore = certificate.NotBefore.ToUniversalTime();
                        var notAfter = certificate.NotAfter.ToUniversalTime();
                        var now = DateTime.UtcNow;
                        exception.AddDetail($"Certificate effective date is {notBefore}, certificate expiration date is {notAfter}, current date and time is {now} (all in UTC).");

                        var tsSuggested = false;
                        if (notBefore > now)
                        {
                            exception.AddDetail("The certificate is not yet valid (\"NotBefore\" violation)!");
                            tsSuggested = true;
                        }

                        if (notAfter < now)
                        {
                            exception.AddDetail("The certificate is no longer valid (\"NotAfter\" violation)!");
                            tsSuggested = true;
                        }

                        if (!tsSuggested)
                        {
                            exception.AddDetail($"Suggestion: Check the trusted peers certificate store for the presence of the application instance certificate (path: \"{_sdkApplicationConfiguration.GetTrustedPeersStorePath()}\"). This error can happen if the self-signed instance certificate is in the application instance store, but not in the trusted peers certificate store.");
                        }

                    }
                    break;
                case UACodeBits.BadConfigurationError:
                {
                    var firstChanceExceptionEventArgsList = engineException.FindGatheringThreadEventList();
                    var innerMostException = firstChanceExceptionEventArgsList?.OfType<FirstChanceExceptionEventArgs>().FirstOrDefault()?.Exception;
                    switch (innerMostException)
                    {
                        case CryptographicException cryptographicException
                            when cryptographicException.IsInvalidPasswordError():
                            if (firstChanceExceptionEventArgsList?.OfType<Opc.Ua.TraceEventArgs>().
                                    FirstOrDefault(o => o.Format == "The private key for the certificate with subject {0} failed to import.") is not null)
                            {
                                if (string.IsNullOrEmpty(privateKeyPassword))
                                {
                                    exception = new IncorrectPasswordException(
                                            "The private key of the OPC UA certificate is probably protected by a password, but no password has been given for validation of the certificate.",
                                            exception)
                                        .SetErrorId("BriviNex.{7BBDA6E5}");

                                }
                                else
                                {
                                    if (InnerValidateOrCreateOwnCertificate(certificateSubId, certificateTypeId, certificateGenerationParameters, "",
                                            false, hostNames) is null)
                                    {
                                        exception = new IncorrectPasswordException(
                                                "A non-empty password has been given for validation of the OPC UA certificate, but the certificate appears to be not protected by a password.",
                                                exception)
                                            .SetErrorId("BriviNex.{BCFCE005}");
                                    }
                                    else
                                    {
                                        exception = new IncorrectPasswordException(
                                                "The password given for validation of the OPC UA certificate is probably incorrect.",
                                                exception)
                                            .SetErrorId("BriviNex.{C2A03768}");
                                    }
                                }
                            }
                            break;
                        case Opc.Ua.ServiceResultException sdkServiceResultException:
                            if (sdkServiceResultException.StatusCode == Opc.Ua.StatusCodes.BadCertificateChainIncomplete)
                            {
                                exception = UAEngineException.Create(UAEngineErrorCode.UACertificateChainIncomplete, exception.InnerException);
                            }
                            else if (sdkServiceResultException.StatusCode == Opc.Ua.StatusCodes.BadCertificateUntrusted)
                            {
                                if (SafeFindOwnCertificate(certificateSubId, certificateTypeId) != null &&
                                    SafeFindOwnTrustedPeersCertificate(certificateSubId, certificateTypeId) == null)
                                {
                                    exception = UAEngineException.Create(UAEngineErrorCode.OwnTrustedPeersCertificateNotFound, exception.InnerException,
                                        _sdkApplicationConfiguration.GetTrustedPeersStorePath());
                                }
                            }
                            else if (sdkServiceResultException.StatusCode == Opc.Ua.StatusCodes.BadConfigurationError)
                            {
                                var sdkTraceEventArgsCertificateUriInvalid = firstChanceExceptionEventArgsList?.OfType<Opc.Ua.TraceEventArgs>()
                                    .FirstOrDefault(o => o.Format == "The Application URI could not be read from the certificate. Use certificate anyway?");
                                if (sdkTraceEventArgsCertificateUriInvalid is not null)
                                {
                                    exception = UAEngineException.Create(UAEngineErrorCode.UADomainCertificateApplicationUriInvalid, exception.InnerException,
                                        sdkTraceEventArgsCertificateUriInvalid.Format?.LeftBefore(". ", StringComparison.InvariantCulture) + ".");
                                    break;
                                }

                                var sdkTraceEventArgs1CertificateUseNotAllowed = firstChanceExceptionEventArgsList?.OfType<Opc.Ua.TraceEventArgs>()
                                    .FirstOrDefault(o => o.Format?.MatchPattern("The server is configured to use domain '*' which does not appear in the certificate. Use certificate anyway?") == true);
                                if (sdkTraceEventArgs1CertificateUseNotAllowed is not null)
                                {
                                    exception = UAEngineException.Create(UAEngineErrorCode.UADomainCertificateNotAllowed, exception.InnerException,
                                        sdkTraceEventArgs1CertificateUseNotAllowed.Format?.LeftBefore(". ", StringComparison.InvariantCulture) + ".");
                                    break;
                                }

                                var sdkTraceEventArgs2CertificateUseNotAllowed = firstChanceExceptionEventArgsList?.OfType<Opc.Ua.TraceEventArgs>()
                                    .FirstOrDefault(o => o.Format?.MatchPattern("The key size (*) in the certificate is less than the minimum allowed (*). Use certificate anyway?") == true);
                                if (sdkTraceEventArgs2CertificateUseNotAllowed is not null)
                                {
                                    exception = UAEngineException.Create(UAEngineErrorCode.UAKeyWeak, exception.InnerException,
                                        sdkTraceEventArgs2CertificateUseNotAllowed.Format?.LeftBefore(". ", StringComparison.InvariantCulture) + ".");
                                    break;
                                }

                                var sdkTraceEventArgs3CertificateUseNotAllowed = firstChanceExceptionEventArgsList?.OfType<Opc.Ua.TraceEventArgs>()
                                    .FirstOrDefault(o => o.Format == "A private key for the certificate with thumbprint [{0}] does not exist.");
                                if (sdkTraceEventArgs3CertificateUseNotAllowed is not null)
                                {
                                    var foundText = String.Format(sdkTraceEventArgs3CertificateUseNotAllowed.Format, sdkTraceEventArgs3CertificateUseNotAllowed.Arguments ?? Array.Empty<object>());
                                    exception = UAEngineException.Create(UAEngineErrorCode.UAPrivateKeyRequired, exception.InnerException,
                                        foundText);
                                    break;
                                }
                            }
                            break;
                    }
                    break;
                }
            }

            exception.AddDetail($"Certificate sub-id: \"{certificateSubId}\", certificate type Id: {certificateTypeId}.");
        }

        // ----------------------------------------------------------------------

        /// <summary>
        /// Protect(sets password) or unprotect(erases password) the OPC UA own certificate.
        /// </summary>
        /// <param name="certificateSubId">The sub-id of the OPC UA application own certificate.</param>
        /// <param name="certificateTypeId">The type Id of the certificate of the OPC UA certificate pack.</param>
        /// <param name="newPrivateKeyPassword">The new private key password.</param>
        /// <param name="isProtected">When this method returns, contains whether the certificate is protected.
        ///   This parameter is passed uninitialized.</param>
        /// <returns>Exception, or <c>null</c> when successful.</returns>
        [CanBeNull]
        [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
        private Exception? ProtectOrUnprotectOwnCertificate([NotNull] string certificateSubId,
        [NotNull] UANodeId certificateTypeId, [NotNull] string newPrivateKeyPassword, out bool isProtected)
        {
            isProtected = !string.IsNullOrEmpty(newPrivateKeyPassword);

            var exception = GetPrivateKeyPassword(certificateSubId, out var oldPrivateKeyPassword);
            if (exception is not null)
                return exception;

            // Find given certificate sub-id and certificate type Id in own certificates.
            exception = UACertificateUtilities.GetCertificateRequestedSubjectName(_sdkApplicationConfiguration, certificateSubId, out var certificateSubjectName);
            if (exception is not null)
                return exception;
            exception = UACertificateUtilities.GetOwnSdkCertificateIdentifier(_performActionFunction,
                _sdkApplicationConfiguration, certificateSubId, certificateTypeId, ApplicationState,
                out var sdkCertificateIdentifier);
            if (exception is not null)
                return exception;

            Opc.Ua.ICertificateStore? sdkStore = null;
            try
            {
                // Find certificate.
                exception = _performActionFunction("CertificateIdentifier.OpenStore", () => sdkStore = sdkCertificateIdentifier.OpenStore());
                if (exception is not null)
                    return exception;
                if  (sdkStore is null)
                    return new CustomException($"Certificate store for protecting or unprotecting OPC UA certificate with identifier \"{sdkCertificateIdentifier}\" was not found.").SetErrorId("BriviNex.{D88C8F56}");

                var certificatePasswordProvider = UACertificateUtilities.GetSingleCertificatePasswordProvider(sdkCertificateIdentifier, oldPrivateKeyPassword);
                exception = UACertificateUtilities.SdkCertificateIdentifierFind(_performActionFunction, sdkCertificateIdentifier, true, certificatePasswordProvider, out var oldCertificate);
                if (exception is not null)
                    return exception;
                if (oldCertificate == null)
                    return new Opc.Ua.ServiceResultException("Failed to protect/unprotect OPC UA signed certificate. Old certificate not found.")
                        .SetErrorId("BriviNex.{0883FDD1}");

                // Maybe no change required
                if (newPrivateKeyPassword == oldPrivateKeyPassword)
                    return null;

                if (!oldCertificate.HasPrivateKey)
                    return new Opc.Ua.ServiceResultException("Failed to protect/unprotect OPC UA signed certificate. The old certificate has no private key.")
                        .SetErrorId("BriviNex.{2A56BE0D}");
                var password = oldPrivateKeyPassword;
                exception = _performActionFunction("CertificateIdentifier.LoadPrivateKeyAsync", () =>
                    oldCertificate = sdkCertificateIdentifier.LoadPrivateKeyAsync(password.ToCharArray(), null, null, CancellationToken.None).Result);
                if (exception is not null)
                    return exception;

                if (oldCertificate == null)
                    return new Opc.Ua.ServiceResultException("Failed to protect/unprotect OPC UA signed certificate with the private key. Could not load the private key for the certificate.")
                        .SetErrorId("BriviNex.{EB439F87}");

                // Remove the existing certificate from the store.
                exception = _performActionFunction("ICertificateStore.AddAsync", () => sdkStore.DeleteAsync(oldCertificate.Thumbprint).Wait());
                if (exception is not null)
                    return exception;

                // Add changed certificate to the store.
                exception = _performActionFunction("ICertificateStore.AddAsync", () => sdkStore.AddAsync(oldCertificate, newPrivateKeyPassword.ToCharArray()).Wait());
                if (exception is not null)
                    return exception;

                // Store the password, if any.
                exception = SetPrivateKeyPassword(certificateSubId, newPrivateKeyPassword);
                if (exception is not null)
                    return exception;

                UpdateApplicationCertificatesInSdkSecurityConfiguration(certificateSubId, sdkCertificateIdentifier, oldCertificate);
            }
            finally
            {
                sdkStore?.Dispose();
            }

            return null;
        }

        // ----------------------------------------------------------------------

        /// <summary>
        /// Removes all certificates whose subject contains subject from the certificate store.
        /// </summary>
        /// <param name="sdkCertificateStore">The SDK certificate store whose certificates are to be removed.</param>
        /// <param name="subject">The subject.</param>
        /// <param name="certificateTypeId">The type Id of the certificate of the OPC UA certificate pack;
        /// or <c>null</c> to indicate that the default, i.e. legacy certificate, is to be chosen.</param>
        /// <param name="countAffected">When this method returns, will contain number of affected certificates.</param>
        /// <returns>Exception, or <c>null</c> when successful.</returns>
        [CanBeNull]
        [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
        private Exception? RemoveCertificates([NotNull] Opc.Ua.ICertificateStore sdkCertificateStore, [NotNull] string subject,
            [NotNull] UANodeId certificateTypeId, out int countAffected)
        {
            return RemoveCertificatesExcept(sdkCertificateStore, subject, certificateTypeId, null, out countAffected);
        }

        // ----------------------------------------------------------------------

        /// <summary>
        ///   Removes all certificates whose subject contains subject from the certificate store except for
        ///   the certificate with thumbprint <i>exceptThumbprint</i>.
        /// </summary>
        /// <param name="sdkCertificateStore">The SDK certificate store whose certificates are to be removed.</param>
        /// <param name="subject">The subject.</param>
        /// <param name="certificateTypeId">The certificate type identifier.</param>
        /// <param name="exceptThumbprint">A thumbprint of the exception. Pass
        ///     <b>null</b> to indicate no exception.</param>
        /// <param name="countAffected">Number of certificates in store that were removed.</param>
        /// <returns>Exception, or <b>null</b> when successful.</returns>
        [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
        [SuppressMessage("ReSharper", "LoopCanBeConvertedToQuery")]
        [SuppressMessage("ReSharper", "PossibleMultipleEnumeration")]
        [CanBeNull]
        private Exception? RemoveCertificatesExcept([NotNull] Opc.Ua.ICertificateStore sdkCertificateStore,
            [NotNull] string subject,
            [NotNull] UANodeId certificateTypeId,
            [CanBeNull] string? exceptThumbprint, out int countAffected)
        {
            countAffected = 0;
            var commonName = X500DistinguishedNameUtilities.FindCommonName(subject);
            if (string.IsNullOrEmpty(commonName))
                return new CustomException("Cannot remove OPC UA certificates as the common name is missing from the subject: \"" + subject + "\".")
                    .SetErrorId("BriviNex.{69EFB272}");

            var exception = UACertificateUtilities.ConvertCertificateTypeIdToSdkCertificateType(certificateTypeId, out var sdkCertificateType);
            if (exception is not null)
                return exception;

            X509Certificate2Collection? certificateCollection = null;
            exception = _performActionFunction("ICertificateStore.EnumerateAsync", () =>
                certificateCollection = sdkCertificateStore.EnumerateAsync().Result);
            if (exception is not null)
                return exception;

            List<Exception>? problemList = null;
            foreach (var certificateInStore in certificateCollection!)
            {
                // Ignore certificates with different common name
                var commonNameInStore = X500DistinguishedNameUtilities.FindCommonName(certificateInStore.Subject ?? "");
                if (commonNameInStore != commonName)
                    continue;

                // Skip the exception
                if (certificateInStore.Thumbprint == exceptThumbprint)
                    continue;

                // Skip certificates with different certificate type
                if (Opc.Ua.CertificateIdentifier.GetCertificateType(certificateInStore) != sdkCertificateType)
                    continue;

                countAffected = countAffected + 1;
                exception = _performActionFunction("ICertificateStore.DeleteAsync", () => sdkCertificateStore.DeleteAsync(certificateInStore.Thumbprint).Wait());
                if (exception is not null)
                {
                    problemList ??= new List<Exception>();
                    problemList.Add(exception);
                }
            }

            if (problemList is not null)
                return problemList.NoneOrSingleOrAggregate();

            return null;
        }

        // ----------------------------------------------------------------------

        /// <summary>
        /// Removes the own OPC UA certificate matching an <i>certificateSubId</i> and <i>certificateTypeId</i> from
        /// the OPC UA own certificate store.
        /// </summary>
        /// <param name="certificateSubId">The sub-id of the OPC UA application own certificate.</param>
        /// <param name="certificateTypeId">The type Id of the certificate of the OPC UA certificate pack;
        /// or <c>null</c> to indicate that the default, i.e. legacy certificate, is to be chosen.</param>
        /// <param name="updateTrustedPeerCertificates">Automatically deletes the own peer certificate from trusted peer certificates.</param>
        /// <param name="ownCertificatesRemovedCount">Returns the number of own OPC UA certificates removed.</param>
        /// <param name="trustedPeerCertificatesRemovedCount">Returns the number of trusted peers certificates removed.</param>
        /// <returns>Exception, or <c>null</c> when successful.</returns>
        [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
        [CanBeNull]
        private Exception? RemoveOwnCertificate(string certificateSubId, [NotNull] UANodeId certificateTypeId,
            bool updateTrustedPeerCertificates, out int ownCertificatesRemovedCount, out int trustedPeerCertificatesRemovedCount)
        {
            ownCertificatesRemovedCount = 0;
            trustedPeerCertificatesRemovedCount = 0;

            // Get given own certificate.
            var exception = UACertificateUtilities.GetOwnSdkCertificateIdentifier(_performActionFunction,
                _sdkApplicationConfiguration, certificateSubId, certificateTypeId, ApplicationState,
                out var sdkCertificateIdentifier);
            if (exception is not null)
                return exception;

            // Extract subject name from the certificate.
            var subjectName = sdkCertificateIdentifier.SubjectName ?? "";

            Opc.Ua.ICertificateStore? sdkStore = null;
            try
            {
                // Find the store associated with the identifier
                exception = _performActionFunction("CertificateIdentifier.OpenStore", () => sdkStore = sdkCertificateIdentifier.OpenStore());
                if (exception is not null)
                    return exception;
                if (sdkStore is null)
                    return new CustomException(
                            "Certificate store for removing OPC UA application own certificate with identifier \"" +
                            sdkCertificateIdentifier + "\" was not found.")
                        .SetErrorId("BriviNex.{F4F767F9}");

                exception = RemoveCertificates(sdkStore, subjectName, certificateTypeId, out ownCertificatesRemovedCount);
                if (exception is not null)
                    return exception;

            }
            finally
            {
                sdkStore?.Dispose();
            }

            ApplicationState.RemoveCertificateSubjectName(PkiApplicationStoreKind.SdkConfiguration, certificateSubId)
                .Ignore();

            // Revert the certificate to be 'unspecified'
            var certificateList = _sdkSecurityConfiguration.GetApplicationCertificates();
            if (string.IsNullOrEmpty(certificateSubId) && certificateList is not null)
            {
                // Remove all certificateTypes according to given certificateTypeId
                foreach (var certificateIdentifier in certificateList)
                {
                    if (UACertificateUtilities.ConvertSdkCertificateTypeToCertificateTypeId(certificateIdentifier.CertificateType) == certificateTypeId)
                    {
                        certificateIdentifier.RevertToClean();
                    }
                }
            }

            if (updateTrustedPeerCertificates)
            {
                // Remove the certificate also from trusted peers
                var trustedCertificateList = _sdkSecurityConfiguration.TrustedPeerCertificates;
                if (trustedCertificateList is not null)
                {
                    exception = RemoveTrustedPeerCertificates(trustedCertificateList, subjectName, certificateTypeId, null, out trustedPeerCertificatesRemovedCount);
                }
            }

            return null;
        }

        // ----------------------------------------------------------------------

        [CanBeNull]
        private Exception? RemoveOwnCertificatesOrCertificatePack([NotNull] string certificateSubIdPattern, [CanBeNull] UANodeId? certificateTypeId,
            bool mustExist, bool updateTrustedPeerCertificates, out int certificatesRemovedCount, out int trustedPeerCertificatesRemovedCount)
        {
            certificatesRemovedCount = 0;
            trustedPeerCertificatesRemovedCount = 0;

            var certificateTypeIdList = GetCertificateTypeIdList(certificateTypeId);

            // Carry out the listing first to find all certificate sub-IDs
            var exception = ListCertificateSubIds(certificateSubIdPattern, out var certificateSubIdSet);
            if (exception is not null)
                return exception;

            if (mustExist && certificateSubIdSet!.Count == 0)
                return new CustomException("No certificate was affected by removing OPC UA application own certificate identifier for sub-id pattern \"" +
                    certificateSubIdPattern + "\".").SetErrorId("BriviNex.{5C288E70}");

            var problemList = new List<Exception>();
            foreach (var localCertificateTypeId in certificateTypeIdList)
            {
                exception = RemoveOwnCertificates(localCertificateTypeId, certificateSubIdSet!, updateTrustedPeerCertificates,
                    out var localOwnRemovedCount, out var localTrustedPeersRemovedCount);
                certificatesRemovedCount += localOwnRemovedCount;
                trustedPeerCertificatesRemovedCount += localTrustedPeersRemovedCount;
                if (exception is not null)
                    problemList.Add(exception);
            }

            return problemList.NoneOrSingleOrAggregate();
        }

        // ----------------------------------------------------------------------

        [CanBeNull]
        private Exception? RemoveOwnCertificates([NotNull] UANodeId certificateTypeId,
            [NotNull] [ItemNotNull] StringSet certificateSubIdSet, 
            bool updateTrustedPeerCertificates, out int ownCertificatesRemovedCount, out int trustedPeersCertificatesRemovedCount)
        {
            ownCertificatesRemovedCount = 0;
            trustedPeersCertificatesRemovedCount = 0;
            var problemList = new List<Exception>();
            foreach (var certificateSubId in certificateSubIdSet)
            {
                var exception = RemoveOwnCertificate(certificateSubId, certificateTypeId, updateTrustedPeerCertificates, out var localOwnRemovedCount, out var localTrustedPeersRemovedCount);
                ownCertificatesRemovedCount += localOwnRemovedCount;
                trustedPeersCertificatesRemovedCount += localTrustedPeersRemovedCount;
                if (exception is not null)
                    problemList.Add(exception);
            }

            var aggregateOrExceptionOrNull = problemList.NoneOrSingleOrAggregate();
            return aggregateOrExceptionOrNull is not null ? aggregateOrExceptionOrNull : null;
        }

        // ----------------------------------------------------------------------

        /// <summary>
        /// Removes all certificates whose subject contains subject from the trusted peer certificates,
        /// except for the certificate with thumbprint <i>exceptThumbprint</i>.
        /// </summary>
        /// <param name="sdkTrustedPeerCertificates">The trusted peer certificate list.</param>
        /// <param name="subject">The subject.</param>
        /// <param name="certificateTypeId">The certificate type identifier.</param>
        /// <param name="exceptThumbprint">A thumbprint of the exception. Pass
        ///     <b>null</b> to indicate no exception.</param>
        /// <param name="countAffected">When this method returns, contains the number of peer certificates removed.
        ///     This parameter is passed uninitialized.</param>
        /// <returns>Exception, or <b>null</b> when successful.</returns>
        [CanBeNull]
        [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
        private Exception? RemoveTrustedPeerCertificates([NotNull] Opc.Ua.CertificateTrustList sdkTrustedPeerCertificates,
            [NotNull] string subject,
            [NotNull] UANodeId certificateTypeId,
            [CanBeNull] string? exceptThumbprint, out int countAffected)
        {
            countAffected = 0;

            Opc.Ua.ICertificateStore? sdkStore = null;
            try
            {
                var exception = _performActionFunction("CertificateTrustList.OpenStore", () => sdkStore = sdkTrustedPeerCertificates.OpenStore());
                if (exception is not null)
                    return exception;
                if (sdkStore is null)
                    return new CustomException("Certificate store for removing OPC UA trusted peer certificate with subject \"" + subject +
                                               "\" was not found.").SetErrorId("BriviNex.{339B57B9}");

                exception = RemoveCertificatesExcept(sdkStore, subject, certificateTypeId, exceptThumbprint, out countAffected);
                return exception;
            }
            finally
            {
                sdkStore?.Dispose();
            }
        }

        // ----------------------------------------------------------------------

        [CanBeNull]
        [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
        private Exception? SetOwnCertificate(
            [NotNull] string certificateSubId,
            [NotNull] UANodeId certificateTypeId,
            [NotNull] IPkiCertificate certificate,
            [NotNull] string privateKeyFormat, 
            [CanBeNull] byte[]? formattedPrivateKey, 
            [NotNull] string oldPrivateKeyPassword,
            [NotNull] string newPrivateKeyPassword,
            bool updateTrustedPeerCertificates, bool allowSubjectNameRemapping, 
            out bool ownCertificatesAffected, out bool trustedPeersAffected)
        {
            ownCertificatesAffected = false;
            trustedPeersAffected = false;

            // Find given certificate sub-id and certificate type Id in own certificates.
            var exception = UACertificateUtilities.GetCertificateRequestedSubjectName(_sdkApplicationConfiguration, certificateSubId, out var requestedSubjectName);
            if (exception is not null)
                return exception;

            exception = UACertificateUtilities.GetOwnSdkCertificateIdentifier(_performActionFunction,
                _sdkApplicationConfiguration, certificateSubId, certificateTypeId, ApplicationState,
                out var sdkCertificateIdentifier);
            if (exception is not null)
                return exception;

            Opc.Ua.ICertificateStore? sdkStore = null;
            try
            {
                exception = _performActionFunction("CertificateIdentifier.OpenStore", () => sdkStore = sdkCertificateIdentifier.OpenStore());
                if (exception is not null)
                    return exception;

                if (sdkStore is null) 
                    return new CustomException($"Certificate store for setting OPC UA certificate with identifier \"{sdkCertificateIdentifier}\" was not found.")
                        .SetErrorId("BriviNex.{0844C39C}");

                // Check subject name mapping.
                var newSubjectName = certificate.SafeGetSubject() ?? "";
                if (!allowSubjectNameRemapping)
                {
                    if (newSubjectName != requestedSubjectName)
                        return new CustomException($"Subject name remapping is not allowed, and the actual subject name (\"{newSubjectName}\") differs from the requested subject name (\"{requestedSubjectName}\").")
                            .SetErrorId("BriviNex.{6CCF1C4B}");
                }

                X509Certificate2? newCertificate = null;
                if (formattedPrivateKey is null)
                {
                    // Without the private key.

                    // Find existing certificate with private key
                    exception = UACertificateUtilities.SdkCertificateIdentifierFind(_performActionFunction, sdkCertificateIdentifier, true, 
                        UACertificateUtilities.GetSingleCertificatePasswordProvider(sdkCertificateIdentifier, oldPrivateKeyPassword), out var oldCertificate);
                    if (exception is not null)
                        return exception;

                    if (oldCertificate == null)
                        return new Opc.Ua.ServiceResultException("Failed to merge OPC UA signed certificate with the private key. Old certificate not found.")
                            .SetErrorId("BriviNex.{7124B6CA}");

                    if (!oldCertificate.HasPrivateKey)
                        return new Opc.Ua.ServiceResultException("Failed to merge OPC UA signed certificate with the private key. The old certificate has no private key.")
                            .SetErrorId("BriviNex.{42D06E15}");

                    // Load the old private key, making it exportable
                    var password = oldPrivateKeyPassword;
                    exception = _performActionFunction("CertificateIdentifier.LoadPrivateKeyAsync",
                        () => oldCertificate = sdkCertificateIdentifier.LoadPrivateKeyAsync(password.ToCharArray(), null, null, CancellationToken.None).Result);
                    if (exception is not null)
                        return exception;

                    if (oldCertificate == null)
                        return new Opc.Ua.ServiceResultException("Failed to merge OPC UA signed certificate with the private key. Could not load the private key for the certificate.")
                            .SetErrorId("BriviNex.{29FFD13F}");

                    X509Certificate2? exportableKey = null;
                    exception = _performActionFunction("X509Utils.CreateCopyWithPrivateKey",
                        () => exportableKey = Opc.Ua.X509Utils.CreateCopyWithPrivateKey(oldCertificate, false));
                    if (exception is not null)
                        return exception;

                    // Merge signed certificate with private key
                    exception = _performActionFunction("CertificateFactoryUtilities.CreateCertificateWithPrivateKey",
                        () => newCertificate = BriviNex.EasyOpc.UA.Sdk.Utilities.CertificateFactoryUtilities.CreateCertificateWithPrivateKey((X509Certificate2) certificate, exportableKey));
                    if (exception is not null)
                        return exception;

                }
                else
                {
                    // With the private key - challenging in case of PEM!
                    exception = CreateCertificateWithPrivateKey(certificate, privateKeyFormat, formattedPrivateKey, oldPrivateKeyPassword, out newCertificate);
                    if (exception is not null)
                        return exception;
                }

                exception =
                    UACertificateUtilities.ConvertCertificateTypeIdToSdkCertificateType(
                        certificateTypeId, out var sdkCertificateTypeId);
                if (exception is not null)
                    return exception;

                if (!Opc.Ua.CertificateIdentifier.ValidateCertificateType(newCertificate, sdkCertificateTypeId))
                    return new CustomException($"The certificate type of the new certificate (with signature algorithm \"{newCertificate!.SignatureAlgorithm.Value}\") is not valid for the expected certificate type name '{UACertificateUtilities.GetSdkCertificateTypeString(sdkCertificateTypeId)}'.")
                        .SetErrorId("BriviNex.{BC780611}");

                X509Certificate2Collection? collection = null;
                exception = _performActionFunction("ICertificateStore.FindByThumbprintAsync", () => collection = sdkStore.FindByThumbprintAsync(newCertificate!.Thumbprint)?.Result);
                if (exception is not null)
                    return exception;

                if (collection?.Count == 0)
                {
                    exception = _performActionFunction("ICertificateStore.AddAsync", () => sdkStore.AddAsync(newCertificate!, newPrivateKeyPassword.ToCharArray()).Wait());
                    if (exception is not null)
                        return exception;

                    ownCertificatesAffected = true;
                }

                // Store the password, if any
                exception = SetPrivateKeyPassword(certificateSubId, newPrivateKeyPassword);
                if (exception is not null)
                    return exception;

                if (newSubjectName == requestedSubjectName)
                {
                    // When the new certificate subject name equals the requested subject name, no subject name mapping is needed.
                    ApplicationState.RemoveCertificateSubjectName(PkiApplicationStoreKind.SdkConfiguration, certificateSubId).Ignore();
                }
                else
                    ApplicationState.SetCertificateSubjectName(PkiApplicationStoreKind.SdkConfiguration, certificateSubId, newSubjectName);

                UpdateApplicationCertificatesInSdkSecurityConfiguration(certificateSubId, sdkCertificateIdentifier, newCertificate!);

                // Validate configuration
                var expectedApplicationType = _toolkitApplicationManifest.ApplicationType.ToSdkApplicationType();
                exception = _performActionFunction("ApplicationConfiguration.Validate", () => 
                    _sdkApplicationConfiguration.Validate(expectedApplicationType).Wait());
                if (exception is not null)
                {
                    exception.AddDetail("The error occurred while validating the OPC UA application configuration when setting the new instance certificate.");
                    return exception;
                }

                // Remove the old certificate from the store.
                exception = RemoveCertificatesExcept(sdkStore, newCertificate!.Subject ?? "", certificateTypeId, newCertificate.Thumbprint, out var localCertificateAffected);
                ownCertificatesAffected |= localCertificateAffected != 0;

                if (updateTrustedPeerCertificates)
                {
                    exception = AddCertificateToTrustedPeers(newCertificate, out var localTrustedPeersAffected);
                    trustedPeersAffected |= localTrustedPeersAffected;
                    if (exception is not null)
                        return exception;

                    // Remove the certificate from trusted peers
                    var trustedCertificateList = _sdkSecurityConfiguration.TrustedPeerCertificates;
                    if (trustedCertificateList is not null)
                    {
                        RemoveTrustedPeerCertificates(trustedCertificateList, requestedSubjectName, certificateTypeId,
                            newCertificate.Thumbprint, out var localTrustedPeersRemovedCount);
                        trustedPeersAffected |= localTrustedPeersRemovedCount != 0;

                        // When the subject name has been remapped, also remove certificates with the new subject name.
                        if (newSubjectName != requestedSubjectName)
                        {
                            RemoveTrustedPeerCertificates(trustedCertificateList, newSubjectName, certificateTypeId,
                                newCertificate.Thumbprint, out localTrustedPeersRemovedCount);
                            trustedPeersAffected |= localTrustedPeersRemovedCount != 0;
                        }
                    }
                }
            }
            finally
            {
                sdkStore?.Dispose();
            }

            return null;
        }

        // ----------------------------------------------------------------------

        private void UpdateApplicationCertificatesInSdkSecurityConfiguration(string certificateSubId, Opc.Ua.CertificateIdentifier sdkOldCertificateIdentifier, X509Certificate2 newCertificate)
        {
            if (!string.IsNullOrEmpty(certificateSubId))
                return;

            TransformSdkApplicationCertificates(_sdkSecurityConfiguration, identifier =>
                TransformSdkCertificateIdentifier(identifier, sdkOldCertificateIdentifier, newCertificate)
            );
        }

        // ----------------------------------------------------------------------

        /// <summary>
        /// Validates or creates an OPC UA own certificate or certificate pack.
        /// </summary>
        /// <param name="certificateSubId">The sub-id of the OPC UA application own certificate.</param>
        /// <param name="certificateTypeId">The type Id of the certificate of the OPC UA certificate pack;
        /// or <c>null</c> to indicate that the default, i.e. legacy certificate, is to be chosen,
        /// or that the complete certificate set is to be used.</param>
        /// <param name="certificateGenerationParameters">The certificate generation parameters.</param>
        /// <param name="privateKeyPassword">A private key password.</param>
        /// <param name="updateTrustedPeerCertificates">Adds own peer certificate to trusted peers certificates.</param>
        /// <param name="hostNames">Host names used during creation.</param>
        /// <returns>Exception, or <b>null</b> when successful.</returns>
        [CanBeNull]
        [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
        private Exception? ValidateOrCreateOwnCertificateOrCertificatePack([NotNull] string certificateSubId, 
            [CanBeNull] UANodeId? certificateTypeId, [NotNull] CertificateGenerationParameters certificateGenerationParameters, 
            [NotNull] string privateKeyPassword, bool updateTrustedPeerCertificates, [CanBeNull] [ItemNotNull] StringCollection? hostNames)
        {
            var certificateTypeIdList = GetCertificateTypeIdList(certificateTypeId);

            Exception? exception = null;
            Action action = () => exception = InnerValidateOrCreateOwnCertificateList(
                    certificateSubId, certificateTypeIdList, certificateGenerationParameters, privateKeyPassword,
                    updateTrustedPeerCertificates, hostNames);

            // Do the job by SDK in another thread, because it sometimes takes too long.
            var thisExceptionTimeout = 60000;
            var actionCompletedInTime = BriviNex.BaseLib.Extensions.Internal.ActionExtension.PerformWithAbortOnTimeout(action, thisExceptionTimeout);
            if (!actionCompletedInTime)
            {
                if (certificateTypeId is not null)
                    return new TimeoutException($"Could not validate or create OPC UA own certificate with base subject name \"{BaseSubjectName}\", sub-id \"{certificateSubId}\" and certificate type Id {certificateTypeId} within the alloted time ({thisExceptionTimeout} milliseconds).")
                        .SetErrorId("BriviNex.{05342C24}");

                return new TimeoutException($"Could not validate or create OPC UA own certificate pack with base subject name \"{BaseSubjectName}\" and sub-id \"{certificateSubId}\" within the alloted time ({thisExceptionTimeout} milliseconds).")
                        .SetErrorId("BriviNex.{4078959F}");
            }

            return exception;
        }

        // ----------------------------------------------------------------------

        /// <summary>
        ///   Finds the OPC UA own certificate, ignoring any errors.
        /// </summary>
        /// <param name="certificateSubId">The sub-id of the OPC UA application own certificate.</param>
        /// <param name="certificateTypeId">The type Id of the certificate of the OPC UA certificate pack.</param>
        /// <returns>Result certificate.</returns>
        [CanBeNull]
        [ThrowsNothing]
        [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
        private X509Certificate2? SafeFindOwnCertificate([NotNull] string certificateSubId, [NotNull] UANodeId certificateTypeId)
        {
            if (UACertificateUtilities.ConvertCertificateTypeIdToSdkCertificateType(certificateTypeId, out var sdkCertificateType) is not null)
                return null;

            // Check whether own certificate is present.
            FindOwnCertificate(certificateSubId, sdkCertificateType,false, "", out X509Certificate2? x509Certificate2).Ignore();
            return x509Certificate2;
        }

        // ----------------------------------------------------------------------

        /// <summary>
        /// Gets own trusted peers certificate.
        /// </summary>
        /// <param name="certificateSubId">The sub-id of the OPC UA application own certificate.</param>
        /// <param name="certificateTypeId">The type Id of the certificate of the OPC UA certificate pack;
        /// or <c>null</c> to indicate that the default, i.e. legacy certificate, is to be chosen.</param>
        /// <returns>Result certificate.</returns>
        [CanBeNull]
        [ThrowsNothing]
        [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
        private X509Certificate2? SafeFindOwnTrustedPeersCertificate([NotNull] string certificateSubId, [NotNull] UANodeId certificateTypeId)
        {
            // Check whether own certificate is present in trusted peers certificates.
            GetOwnTrustedPeersCertificate(certificateSubId, certificateTypeId, out X509Certificate2? x509Certificate2).Ignore();
            return x509Certificate2;
        }

        #endregion

        // ----------------------------------------------------------------------
    }

    #endregion

    // ----------------------------------------------------------------------
}
