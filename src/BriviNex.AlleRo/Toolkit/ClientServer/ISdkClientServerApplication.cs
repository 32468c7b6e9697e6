/*
 * Declares what a client-server application object offers for its own certificates and SDK
 * configuration: looking up, creating, validating, password-protecting, replacing and removing
 * certificates keyed by a certificate sub-ID and a certificate type ID, managing private key
 * passwords, and handing out SDK configuration, registration and store objects. Each method
 * returns an Exception? and passes its results through out parameters, so callers must check the
 * returned exception before reading any out value. Certificate changes are raised through
 * CertificatesChanged.
 */
using System.IO;
namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer
{
    // ReSharper disable InconsistentNaming
    internal interface ISdkClientServerApplication : BaseLib.ComponentModel.IEventLocking
    {
        UAApplicationState ApplicationState { get; }
        BaseLib.Security.CertificateGenerationParameters CertificateGenerationParameters { get; }
        Application.UACertificateRequestParameters CertificateRequestParameters { get; }
        AddressSpace.UANodeId DefaultCertificateTypeId { get; }
        BaseLib.Collections.Specialized.StringCollection HostNames { get; }
        AddressSpace.UANodeIdCollection PackCertificateTypeIds { get; }
        bool RelaxedCertificateSearch { get; }

        Exception? AddTrustList(Gds.Internal.UATrustListDataType trustList);

        /// <summary>
        /// Like the other methods named with OrCertificatePack, this one accepts a null certificate
        /// type ID, whereas single-certificate calls such as FindOwnCertificate require one.
        /// </summary>
        Exception? AssureOwnTrustedPeersCertificateOrCertificatePack(string certificateSubId,
            AddressSpace.UANodeId? certificateTypeId);

        Exception? BinaryDecodeSdkObject(Stream stream, Opc.Ua.IEncodeable sdkEncodeable);

        /// <summary>
        /// Takes three password strings alongside the domain names; the signing request comes back
        /// as a nullable byte array, so it must not be used when an exception is returned.
        /// </summary>
        Exception? CreateCsr(string certificateSubId, AddressSpace.UANodeId certificateTypeId,
            string privateKeyFileName, string filePrivateKeyPassword, string oldPrivateKeyPassword,
            IEnumerable<string> domainNames,
            out byte[]? certificateSigningRequest);

        /// <summary>
        /// Generation parameters are passed in explicitly even though
        /// CertificateGenerationParameters is also exposed as a property; the three flags are
        /// caller choices and hostNames may be null.
        /// </summary>
        Exception? CreateOwnCertificateOrCertificatePack(string certificateSubId,
            AddressSpace.UANodeId? certificateTypeId,
            BaseLib.Security.CertificateGenerationParameters certificateGenerationParameters,
            string newPrivateKeyPassword, bool setNewPassword, bool mustNotExist, bool updateTrustedPeerCertificates,
            BaseLib.Collections.Specialized.StringCollection? hostNames);

        /// <summary>
        /// needPrivateKey and privateKeyPassword travel together; FindOwnCertificatePrivateKey
        /// below returns its result through the same IPkiCertificate type.
        /// </summary>
        Exception? FindOwnCertificate(string certificateSubId, AddressSpace.UANodeId certificateTypeId,
            bool needPrivateKey, string privateKeyPassword,
            out BaseLib.Security.Cryptography.PkiCertificates.IPkiCertificate? pkiCertificate);

        Exception? FindOwnCertificatePrivateKey(string certificateSubId, AddressSpace.UANodeId certificateTypeId,
            string privateKeyPassword, out BaseLib.Security.Cryptography.PkiCertificates.IPkiCertificate? privateKeyPkiCertificate);

        Exception? GetApplicationConfiguration(out Opc.Ua.ApplicationConfiguration? sdkApplicationConfiguration);

        Exception? GetApplicationStoreGroup(out BaseLib.Security.Cryptography.PkiCertificates.IPkiApplicationStoreGroup? pkiApplicationStoreGroup);

        Exception? GetCertificateSubjectName(string certificateSubId, out string? certificateSubjectName);

        Exception? GetEffectiveApplicationManifest(out UA.Administration.IUAReadOnlyApplicationManifest? effectiveApplicationManifest);

        /// <summary>
        /// hostNames may be null; the resulting collection is a separate nullable out value, apart
        /// from the HostNames property.
        /// </summary>
        Exception? GetEffectiveHostNames(BaseLib.Collections.Specialized.StringCollection? hostNames,
            out BaseLib.Collections.Specialized.StringCollection? effectiveHostNames);

        Exception? GetPrivateKeyPassword(string certificateSubId, out string? privateKeyPassword);

        Exception? GetRegisteredApplication(string certificateSubId, AddressSpace.UANodeId certificateTypeId,
            out Opc.Ua.Gds.Client.RegisteredApplication? sdkRegisteredApplication);

        Exception? GetSecuredApplication(string certificateSubId, AddressSpace.UANodeId certificateTypeId,
            out Opc.Ua.Security.SecuredApplication? sdkSecuredApplication);

        Exception? HasOwnCertificateOrCertificatePack(string certificateSubId, AddressSpace.UANodeId? certificateTypeId, out bool hasOwnCertificate);

        /// <summary>
        /// Takes a sub-ID pattern, as RemoveOwnCertificatesOrCertificatePack does, and yields the
        /// resulting sub-IDs in a nullable set.
        /// </summary>
        Exception? ListCertificateSubIds(string certificateSubIdPattern,
            out BaseLib.Collections.Specialized.StringSet? certificateSubIdSet);

        /// <summary>
        /// One call either protects or unprotects, and the resulting state is reported through
        /// isProtected.
        /// </summary>
        Exception? ProtectOrUnprotectOwnCertificateOrCertificatePack(string certificateSubId,
            AddressSpace.UANodeId? certificateTypeId, string newPrivateKeyPassword, out bool isProtected);

        /// <summary>
        /// Works on a sub-ID pattern, so the outcome is a count in certificatesRemovedCount rather
        /// than a single yes or no.
        /// </summary>
        Exception? RemoveOwnCertificatesOrCertificatePack(string certificateSubIdPattern,
            AddressSpace.UANodeId? certificateTypeId, bool mustExist, bool updateTrustedPeerCertificates, out int certificatesRemovedCount);

        Exception? RemovePrivateKeyPassword(string certificateSubId);

        Exception? SetPrivateKeyPassword(string certificateSubId, string privateKeyPassword);

        /// <summary>
        /// The private key arrives as a format name plus an optional byte array, with both the old
        /// and the new password supplied; allowSubjectNameRemapping and
        /// updateTrustedPeerCertificates are caller choices.
        /// </summary>
        Exception? SetOwnCertificate(string certificateSubId, AddressSpace.UANodeId certificateTypeId,
            BaseLib.Security.Cryptography.PkiCertificates.IPkiCertificate certificate, string privateKeyFormat,
            byte[]? formattedPrivateKey, string oldPrivateKeyPassword, string newPrivateKeyPassword,
            bool updateTrustedPeerCertificates,
            bool allowSubjectNameRemapping);

        Exception? ValidateOwnCertificateOrCertificatePack(string certificateSubId,
            AddressSpace.UANodeId? certificateTypeId, BaseLib.Security.CertificateGenerationParameters certificateGenerationParameters);

        event Application.UACertificatesChangedEventHandler? CertificatesChanged;
    }
}
