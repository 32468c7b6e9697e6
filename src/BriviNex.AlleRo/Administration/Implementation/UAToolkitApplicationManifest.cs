using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.EasyOpc.UA.Discovery;
using Opc.Ua;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using StringCollection = BriviNex.BaseLib.Collections.Specialized.StringCollection;

namespace BriviNex.EasyOpc.UA.Administration.Implementation
{
    /// <summary>
    /// Implementation of <see cref="IUAReadOnlyApplicationManifest"/>
    /// that resolves all values from a <see cref="ApplicationConfiguration"/> object.
    /// </summary>
    internal class UAToolkitApplicationManifest : IUAReadOnlyApplicationManifest
    {
        /// <summary>SDK application configuration.</summary>
        [NotNull]
        private readonly ApplicationConfiguration _sdkApplicationConfiguration;

        /// <summary>SDK application's security configuration.</summary>
        [NotNull]
        private readonly SecurityConfiguration _sdkSecurityConfiguration;

        /// <summary>Constructor.</summary>
        /// <param name="sdkApplicationConfiguration">sdkApplicationConfiguration.</param>
        public UAToolkitApplicationManifest([NotNull] ApplicationConfiguration sdkApplicationConfiguration)
        {
            // The security configuration is captured once, when the object is built. If the SDK
            // configuration is later given a different security configuration object, this view
            // will not see it, although changes made inside the captured object are still seen.
            // All other values are read from the SDK configuration on every access.
            _sdkApplicationConfiguration = sdkApplicationConfiguration;
            _sdkSecurityConfiguration = sdkApplicationConfiguration.SecurityConfiguration;
        }

        /// <summary>
        /// Application name.
        /// </summary>
        public string ApplicationName => _sdkApplicationConfiguration.ApplicationName ?? string.Empty;

        /// <summary>
        /// Application type.
        /// </summary>
        public UAApplicationTypes ApplicationType =>
            UAApplicationTypesUtilities2.FromSdkApplicationType(_sdkApplicationConfiguration.ApplicationType);

        /// <summary>
        /// Application URI string.
        /// </summary>
        public string ApplicationUriString => _sdkApplicationConfiguration.ApplicationUri ?? string.Empty;

        /// <summary>
        /// Discovery URI if available, empty string otherwise.
        /// </summary>
        public string DiscoveryUriString => DiscoveryUriStrings.Count == 1 ? DiscoveryUriStrings[0] : string.Empty;

        /// <summary>
        /// Collection of discovery URI strings.
        /// </summary>
        public StringCollection DiscoveryUriStrings => new(_sdkApplicationConfiguration.GetDiscoveryUriStrings());

        /// <summary>
        /// Product URI string.
        /// </summary>
        public string ProductUriString => _sdkApplicationConfiguration.ProductUri ?? string.Empty;

        /// <summary>
        /// Server capabilities strings.
        /// </summary>
        public StringCollection ServerCapabilities => new(_sdkApplicationConfiguration.GetServerCapabilities());

        /// <summary>
        /// Country name.
        /// </summary>
        public string CountryName => _sdkApplicationConfiguration.GetCountryName();

        /// <summary>
        /// Path to the HTTPS issuer store.
        /// </summary>
        public string HttpsIssuerStorePath => (_sdkSecurityConfiguration.HttpsIssuerCertificates as CertificateStoreIdentifier)?.StorePath ?? string.Empty;

        /// <summary>
        /// Path to the HTTPS trusted store.
        /// </summary>
        public string HttpsTrustedStorePath => (_sdkSecurityConfiguration.TrustedHttpsCertificates as CertificateStoreIdentifier)?.StorePath ?? string.Empty;

        /// <summary>
        /// X.500 subject of own (instance) certificate.
        /// </summary>
        public string InstanceCertificateSubject => _sdkApplicationConfiguration.GetCertificateBaseSubjectName();

        /// <summary>
        /// Path to the issuer store.
        /// </summary>
        public string InstanceIssuerStorePath => (_sdkSecurityConfiguration.TrustedIssuerCertificates as CertificateStoreIdentifier)?.StorePath ?? string.Empty;

        /// <summary>
        /// Path to the own (instance) certificate store.
        /// </summary>
        public string InstanceOwnStorePath => _sdkSecurityConfiguration.ApplicationCertificate?.StorePath ?? string.Empty;

        /// <summary>
        /// Path to the trusted store.
        /// </summary>
        public string InstanceTrustedStorePath => (_sdkSecurityConfiguration.TrustedPeerCertificates as CertificateStoreIdentifier)?.StorePath ?? string.Empty;

        /// <summary>
        /// Locality name.
        /// </summary>
        public string LocalityName => _sdkApplicationConfiguration.GetLocalityName();

        /// <summary>
        /// Organization name.
        /// </summary>
        public string OrganizationName => _sdkApplicationConfiguration.GetOrganizationName();

        /// <summary>
        /// Organizational unit name.
        /// </summary>
        public string OrganizationalUnitName => _sdkApplicationConfiguration.GetOrganizationalUnitName();

        /// <summary>
        /// Path to the rejected store.
        /// </summary>
        public string RejectedStorePath => _sdkSecurityConfiguration.RejectedCertificateStore?.StorePath ?? string.Empty;

        /// <summary>
        /// Collection of security policy URI strings.
        /// </summary>
        public StringCollection SecurityPolicyUriStrings => new(_sdkApplicationConfiguration.GetSecurityPolicyUriStrings());

        /// <summary>
        /// State or province name.
        /// </summary>
        public string StateOrProvinceName => _sdkApplicationConfiguration.GetStateOrProvinceName();

        /// <summary>
        /// Path to the user issuer store.
        /// </summary>
        public string UserIssuerStorePath => (_sdkSecurityConfiguration.UserIssuerCertificates as CertificateStoreIdentifier)?.StorePath ?? string.Empty;

        /// <summary>
        /// Path to the user trusted store.
        /// </summary>
        public string UserTrustedStorePath => (_sdkSecurityConfiguration.TrustedUserCertificates as CertificateStoreIdentifier)?.StorePath ?? string.Empty;
    }
}
