using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.EasyOpc.UA.Discovery;

namespace BriviNex.EasyOpc.UA.Administration.Implementation
{
    /// <summary>
    /// Implementation of <see cref="IUAReadOnlyApplicationManifest"/>
    /// that forwards all calls to another object.
    /// </summary>
    internal class UAForwardingApplicationManifest : IUAReadOnlyApplicationManifest
    {
        /// <summary>Inner object.</summary>
        [NotNull]
        private readonly IUAReadOnlyApplicationManifest _innerReadOnlyApplicationManifest;
        
        /// <summary>Constructor.</summary>
        /// <param name="innerReadOnlyApplicationManifest">innerReadOnlyApplicationManifest.</param>
        public UAForwardingApplicationManifest([NotNull] IUAReadOnlyApplicationManifest innerReadOnlyApplicationManifest)
        {
            // The inner manifest is read on every property access, so this view reflects later
            // changes in it; nothing is copied here. Every member except DiscoveryUriString is
            // virtual, so a subclass can replace any single value and still pass the rest through
            // unchanged. DiscoveryUriString is not virtual, but it reads DiscoveryUriStrings
            // through the virtual property, so an override of the collection is still seen by it.
            _innerReadOnlyApplicationManifest = innerReadOnlyApplicationManifest;
        }

        /// <summary>
        /// Application name.
        /// </summary>
        public virtual string ApplicationName => _innerReadOnlyApplicationManifest.ApplicationName;

        /// <summary>
        /// Application type.
        /// </summary>
        public virtual UAApplicationTypes ApplicationType => _innerReadOnlyApplicationManifest.ApplicationType;

        /// <summary>
        /// Application URI string.
        /// </summary>
        public virtual string ApplicationUriString => _innerReadOnlyApplicationManifest.ApplicationUriString;

        /// <summary>
        /// Discovery URI if available, empty string otherwise.
        /// </summary>
        public string DiscoveryUriString => (DiscoveryUriStrings.Count == 1) ? DiscoveryUriStrings[0] : string.Empty;

        /// <summary>
        /// Collection of discovery URI strings.
        /// </summary>
        public virtual StringCollection DiscoveryUriStrings => _innerReadOnlyApplicationManifest.DiscoveryUriStrings;
        
        /// <summary>
        /// Product URI string.
        /// </summary>
        public virtual string ProductUriString => _innerReadOnlyApplicationManifest.ProductUriString;

        /// <summary>
        /// Server capabilities strings.
        /// </summary>
        public virtual StringCollection ServerCapabilities => _innerReadOnlyApplicationManifest.ServerCapabilities;

        /// <summary>
        /// Country name.
        /// </summary>
        public virtual string CountryName => _innerReadOnlyApplicationManifest.CountryName;

        /// <summary>
        /// Path to the HTTPS issuer store.
        /// </summary>
        public virtual string HttpsIssuerStorePath => _innerReadOnlyApplicationManifest.HttpsIssuerStorePath;

        /// <summary>
        /// Path to the HTTPS trusted store.
        /// </summary>
        public virtual string HttpsTrustedStorePath => _innerReadOnlyApplicationManifest.HttpsTrustedStorePath;

        /// <summary>
        /// X.500 subject of own (instance) certificate.
        /// </summary>
        public virtual string InstanceCertificateSubject => _innerReadOnlyApplicationManifest.InstanceCertificateSubject;

        /// <summary>
        /// Path to the issuer store.
        /// </summary>
        public virtual string InstanceIssuerStorePath => _innerReadOnlyApplicationManifest.InstanceIssuerStorePath;

        /// <summary>
        /// Path to the own (instance) certificate store.
        /// </summary>
        public virtual string InstanceOwnStorePath => _innerReadOnlyApplicationManifest.InstanceOwnStorePath;

        /// <summary>
        /// Path to the trusted store.
        /// </summary>
        public virtual string InstanceTrustedStorePath => _innerReadOnlyApplicationManifest.InstanceTrustedStorePath;

        /// <summary>
        /// Locality name.
        /// </summary>
        public virtual string LocalityName => _innerReadOnlyApplicationManifest.LocalityName;

        /// <summary>
        /// Organization name.
        /// </summary>
        public virtual string OrganizationName => _innerReadOnlyApplicationManifest.OrganizationName;

        /// <summary>
        /// Organizational unit name.
        /// </summary>
        public virtual string OrganizationalUnitName => _innerReadOnlyApplicationManifest.OrganizationalUnitName;

        /// <summary>
        /// Path to the rejected store.
        /// </summary>
        public virtual string RejectedStorePath => _innerReadOnlyApplicationManifest.RejectedStorePath;

        /// <summary>
        /// Collection of security policy URI strings.
        /// </summary>
        public virtual StringCollection SecurityPolicyUriStrings => _innerReadOnlyApplicationManifest.SecurityPolicyUriStrings;

        /// <summary>
        /// State or province name.
        /// </summary>
        public virtual string StateOrProvinceName => _innerReadOnlyApplicationManifest.StateOrProvinceName;

        /// <summary>
        /// Path to the user issuer store.
        /// </summary>
        public virtual string UserIssuerStorePath => _innerReadOnlyApplicationManifest.UserIssuerStorePath;

        /// <summary>
        /// Path to the user trusted store.
        /// </summary>
        public virtual string UserTrustedStorePath => _innerReadOnlyApplicationManifest.UserTrustedStorePath;
    }
}
