using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.BaseLib.Runtime.InteropServices.Utilities;
using BriviNex.BaseLib.Security.Cryptography.X509Certificates.Utilities;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;
using Opc.Ua;
using StringCollection = BriviNex.BaseLib.Collections.Specialized.StringCollection;

namespace BriviNex.EasyOpc.UA.Administration.Implementation
{
    /// <summary>
    /// Implementation of <see cref="IUAReadOnlyApplicationManifest"/>
    /// that resolves all values from another object.
    /// </summary>
    internal class UAResolvingApplicationManifest : IUAReadOnlyApplicationManifest
    {
        /// <summary>
        /// Inner object
        /// </summary>
        [NotNull]
        private readonly IUAReadOnlyApplicationManifest _innerReadOnlyApplicationManifest;

        /// <summary>Constructor.</summary>
        /// <param name="innerReadOnlyApplicationManifest">innerReadOnlyApplicationManifest.</param>
        public UAResolvingApplicationManifest([NotNull] IUAReadOnlyApplicationManifest innerReadOnlyApplicationManifest)
        {
            // Unlike the other views, most values are captured once here rather than on each
            // property access, so later changes in the inner manifest are not seen by these stored
            // properties. The store paths are expanded and resolved now, once.
            // DiscoveryUriStrings, ServerCapabilities, SecurityPolicyUriStrings and
            // ApplicationType are still read live from the inner manifest.
            _innerReadOnlyApplicationManifest = innerReadOnlyApplicationManifest;
            ApplicationName = innerReadOnlyApplicationManifest.ApplicationName;
            ApplicationUriString = innerReadOnlyApplicationManifest.ApplicationUriString;
            ProductUriString = innerReadOnlyApplicationManifest.ProductUriString;
            CountryName = innerReadOnlyApplicationManifest.CountryName;
            LocalityName = innerReadOnlyApplicationManifest.LocalityName;
            OrganizationName = innerReadOnlyApplicationManifest.OrganizationName;
            OrganizationalUnitName = innerReadOnlyApplicationManifest.OrganizationalUnitName;
            StateOrProvinceName = innerReadOnlyApplicationManifest.StateOrProvinceName;
            InstanceCertificateSubject = innerReadOnlyApplicationManifest.InstanceCertificateSubject;
            HttpsIssuerStorePath = ResolveStorePath(innerReadOnlyApplicationManifest.HttpsIssuerStorePath);
            HttpsTrustedStorePath = ResolveStorePath(innerReadOnlyApplicationManifest.HttpsTrustedStorePath);
            InstanceIssuerStorePath = ResolveStorePath(innerReadOnlyApplicationManifest.InstanceIssuerStorePath);
            InstanceOwnStorePath = ResolveStorePath(innerReadOnlyApplicationManifest.InstanceOwnStorePath);
            InstanceTrustedStorePath = ResolveStorePath(innerReadOnlyApplicationManifest.InstanceTrustedStorePath);
            RejectedStorePath = ResolveStorePath(innerReadOnlyApplicationManifest.RejectedStorePath);
            UserIssuerStorePath = ResolveStorePath(innerReadOnlyApplicationManifest.UserIssuerStorePath);
            UserTrustedStorePath = ResolveStorePath(innerReadOnlyApplicationManifest.UserTrustedStorePath);

            // This step must run after all the assignments above.
            // MakeApplicationBaseCertificateSubject reads the subject fields, such as the country
            // and organization names, from this object, so those properties must already be set.
            // The check looks at the inner manifest's value, so the default subject is built only
            // when no subject was configured. ApplicationType is the defaulted type, so an inner
            // value of 0 is treated as Client | Server.
            if (string.IsNullOrEmpty(innerReadOnlyApplicationManifest.InstanceCertificateSubject))
            {
                var domainComponent = UAClientServerEngineBase.GetEffectiveHost(ApplicationType);
                InstanceCertificateSubject = MakeApplicationBaseCertificateSubject(this, domainComponent);
            }
        }

        /// <summary>
        /// Makes an instance certificate subject name.
        /// </summary>
        /// <param name="applicationManifest">applicationManifest.</param>
        /// <param name="domainComponent">domainComponent.</param>
        [NotNull]
        private static string MakeApplicationBaseCertificateSubject([NotNull] IUAReadOnlyApplicationManifest applicationManifest, [NotNull] string domainComponent)
        {
            // Elements are added in a fixed order: DC, C, O, OU, S, L, then CN. Any empty value is
            // skipped, so when every input is empty the result is an empty string.
            var subjectName = "";

            if (!string.IsNullOrEmpty(domainComponent))
            {
                // See https://tools.ietf.org/html/rfc1274 for the defining "DC" attribute
                subjectName = X500DistinguishedNameUtilities.SetElementValue(subjectName, "DC",
                    domainComponent);
            }

            if (!string.IsNullOrEmpty(applicationManifest.CountryName))
                subjectName = X500DistinguishedNameUtilities.SetElementValue(subjectName, "C", applicationManifest.CountryName);
            if (!string.IsNullOrEmpty(applicationManifest.OrganizationName))
                subjectName = X500DistinguishedNameUtilities.SetElementValue(subjectName, "O", applicationManifest.OrganizationName);
            if (!string.IsNullOrEmpty(applicationManifest.OrganizationalUnitName))
                subjectName = X500DistinguishedNameUtilities.SetElementValue(subjectName, "OU", applicationManifest.OrganizationalUnitName);
            if (!string.IsNullOrEmpty(applicationManifest.StateOrProvinceName))
                subjectName = X500DistinguishedNameUtilities.SetElementValue(subjectName, "S", applicationManifest.StateOrProvinceName);
            if (!string.IsNullOrEmpty(applicationManifest.LocalityName))
                subjectName = X500DistinguishedNameUtilities.SetElementValue(subjectName, "L", applicationManifest.LocalityName);
            // The application name is adjusted by both helper calls before it is used as the
            // common name. If the adjusted name comes out empty, no CN element is added to the
            // subject.
            var commonName = X509CertificateUtilities.MakeCommonNameValid(applicationManifest.ApplicationName);
            commonName = X509CertificateUtilities.MakeCommonNameProper(commonName);
            if (!string.IsNullOrEmpty(commonName))
                subjectName = X500DistinguishedNameUtilities.SetElementValue(subjectName, "CN", commonName);

            return subjectName;
        }

        /// <summary>
        /// Resolves a store path.
        /// </summary>
        /// <param name="storePath">storePath</param>
        [NotNull]
        private static string ResolveStorePath([CanBeNull] string storePath)
        {
            // A null store path, or a null result from the special-folder replacement, becomes an
            // empty string. This keeps the NotNull contract of the stored path properties.
            var resolvedStorePath = Utils.ReplaceSpecialFolderNames(storePath) ?? "";
            // Only directory stores on Windows are rewritten; store paths of any other type, and
            // all paths on other platforms, are returned unchanged. A Windows directory path of
            // 137 characters or fewer also stays as is.
            if (CertificateStoreIdentifier.DetermineStoreType(resolvedStorePath) == "Directory")
            {
                if (RuntimeInformationUtilities.OSPlatformIsWindows)
                {
                    // On Windows, long directory store paths are turned into extended-length paths.
                    if (resolvedStorePath.Length > 137)
                        resolvedStorePath = PathUtilities.WithExtendedLength(resolvedStorePath);
                }
            }

            return resolvedStorePath;
        }

        /// <summary>
        /// Application name.
        /// </summary>
        public string ApplicationName { get; }

        /// <summary>
        /// Application type.
        /// </summary>
        public UAApplicationTypes ApplicationType => _innerReadOnlyApplicationManifest.ApplicationType == 0 ? (UAApplicationTypes.Client | UAApplicationTypes.Server) : _innerReadOnlyApplicationManifest.ApplicationType;

        /// <summary>
        /// Application URI string.
        /// </summary>
        public string ApplicationUriString { get; }

        /// <summary>
        /// Discovery URI string if available, empty string otherwise.
        /// </summary>
        public string DiscoveryUriString => _innerReadOnlyApplicationManifest.DiscoveryUriString;

        /// <summary>
        /// Collection of discovery URI strings.
        /// </summary>
        public StringCollection DiscoveryUriStrings => _innerReadOnlyApplicationManifest.DiscoveryUriStrings;

        /// <summary>
        /// Product URI string.
        /// </summary>
        public string ProductUriString { get; }

        /// <summary>
        /// Server capabilities strings.
        /// </summary>
        public StringCollection ServerCapabilities => _innerReadOnlyApplicationManifest.ServerCapabilities;

        /// <summary>
        /// Country name.
        /// </summary>
        public string CountryName { get; }

        /// <summary>
        /// Path to the HTTPS issuer store.
        /// </summary>
        public string HttpsIssuerStorePath { get; }

        /// <summary>
        /// Path to the HTTPS trusted store.
        /// </summary>
        public string HttpsTrustedStorePath { get; }

        /// <summary>
        /// X.500 subject of own (instance) certificate.
        /// </summary>
        public string InstanceCertificateSubject { get; }

        /// <summary>
        /// Path to the issuer store.
        /// </summary>
        public string InstanceIssuerStorePath { get; }

        /// <summary>
        /// Path to the own (instance) certificate store.
        /// </summary>
        public string InstanceOwnStorePath { get; }

        /// <summary>
        /// Path to the trusted store.
        /// </summary>
        public string InstanceTrustedStorePath { get; }

        /// <summary>
        /// Locality name.
        /// </summary>
        public string LocalityName { get; }

        /// <summary>
        /// Organization name.
        /// </summary>
        public string OrganizationName { get; }

        /// <summary>
        /// Organizational unit name.
        /// </summary>
        public string OrganizationalUnitName { get; }

        /// <summary>
        /// Path to the rejected store.
        /// </summary>
        public string RejectedStorePath { get; }

        /// <summary>
        /// Collection of security policy URI strings.
        /// </summary>
        public StringCollection SecurityPolicyUriStrings => _innerReadOnlyApplicationManifest.SecurityPolicyUriStrings;

        /// <summary>
        /// State or province name.
        /// </summary>
        public string StateOrProvinceName { get; }

        /// <summary>
        /// Path to the user issuer store.
        /// </summary>
        public string UserIssuerStorePath { get; }

        /// <summary>
        /// Path to the user trusted store.
        /// </summary>
        public string UserTrustedStorePath { get; }
    }
}
