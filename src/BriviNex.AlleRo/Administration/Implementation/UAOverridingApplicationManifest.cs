using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.EasyOpc.UA.Discovery;

namespace BriviNex.EasyOpc.UA.Administration.Implementation
{
    /// <summary>
    /// Implementation of <see cref="IUAReadOnlyApplicationManifest"/>
    /// that forwards all calls to another object,
    /// while overriding values with values from another application manifest.
    /// </summary>
    internal class UAOverridingApplicationManifest : IUAReadOnlyApplicationManifest
    {
        /// <summary>Inner object.</summary>
        [NotNull]
        private readonly IUAReadOnlyApplicationManifest _innerReadOnlyApplicationManifest;

        /// <summary>Other object.</summary>
        [NotNull]
        private readonly IUAReadOnlyApplicationManifest _other;

        /// <summary>Constructor.</summary>
        /// <param name="innerReadOnlyApplicationManifest">innerReadOnlyApplicationManifest.</param>
        /// <param name="other">other.</param>
        public UAOverridingApplicationManifest([NotNull] IUAReadOnlyApplicationManifest innerReadOnlyApplicationManifest,
            [NotNull] IUAReadOnlyApplicationManifest other)
        {
            // Both manifests are queried on each property access, so the result follows any later
            // change in either of them. For string values and collections, a non-empty value in
            // the other manifest wins over the inner one. ApplicationType is the exception: the
            // flags of the two manifests are combined with bitwise OR, so the other manifest can
            // add types but can never remove a type the inner manifest already has.
            _innerReadOnlyApplicationManifest = innerReadOnlyApplicationManifest;
            _other = other;
        }

        /// <summary>
        /// Overrides one string with another non-empty string, while a leading "#" in the other string is removed
        /// (so that "#" alone overrides with an empty string).
        /// </summary>
        /// <param name="value">value.</param>
        /// <param name="other">other.</param>
        /// <returns></returns>
        [NotNull]
        private static string OverrideBy([NotNull] string value, [NotNull] string other)
        {
            // Both null and empty count as "no override", so the inner value is kept. Because the
            // other manifest's defaults are typically empty strings, only the fields it actually
            // sets take effect.
            if (!string.IsNullOrEmpty(other))
            {
                // A leading "#" is stripped, so "#" alone yields an empty string. This is the only
                // way to override with an empty value, because an empty value itself means "keep
                // the inner one". Only the first "#" is removed, so "##x" becomes "#x" and "#abc"
                // becomes "abc".
                if (other[0] == '#')
                    return other.Mid(1);
                return other;
            }

            return value;
        }

        /// <summary>
        /// Overrides one string collection with another non-empty string collection, while a string collection "#"
        /// overrides with an empty string collection.
        /// </summary>
        /// <param name="value">value.</param>
        /// <param name="other">other.</param>
        /// <returns></returns>
        [ItemNotNull]
        [NotNull]
        private static StringCollection OverrideBy([ItemNotNull] [NotNull] StringCollection value,
            [ItemNotNull] [NotNull] StringCollection other)
        {
            // An empty collection means "no override", so the inner collection is kept. Otherwise
            // the other collection replaces the inner one as a whole; the two are never merged
            // item by item.
            if (other.Count != 0)
            {
                // Only a collection holding exactly one item equal to "#" clears the value.
                // Skipping its single item yields a new empty collection. A "#" that appears among
                // several items is kept literally as an item, and other items do not have their
                // "#" prefixes stripped.
                if (other.Count == 1 && other[0] == "#")
                    return new StringCollection(other.Skip(1));
                return other;
            }

            return value;
        }

        /// <summary>
        /// Application name.
        /// </summary>
        public string ApplicationName => OverrideBy(_innerReadOnlyApplicationManifest.ApplicationName, _other.ApplicationName);

        /// <summary>
        /// Application type.
        /// </summary>
        public UAApplicationTypes ApplicationType => _innerReadOnlyApplicationManifest.ApplicationType | _other.ApplicationType;

        /// <summary>
        /// Application URI string.
        /// </summary>
        public string ApplicationUriString => OverrideBy(_innerReadOnlyApplicationManifest.ApplicationUriString, _other.ApplicationUriString);

        /// <summary>
        /// Discovery URI if available, empty string otherwise.
        /// </summary>
        public string DiscoveryUriString => (DiscoveryUriStrings.Count == 1) ? DiscoveryUriStrings[0] : string.Empty;

        /// <summary>
        /// Collection of discovery URI strings.
        /// </summary>
        public StringCollection DiscoveryUriStrings => OverrideBy(_innerReadOnlyApplicationManifest.DiscoveryUriStrings, _other.DiscoveryUriStrings);

        /// <summary>
        /// Product URI string.
        /// </summary>
        public string ProductUriString => OverrideBy(_innerReadOnlyApplicationManifest.ProductUriString, _other.ProductUriString);

        /// <summary>
        /// Server capabilities strings.
        /// </summary>
        public StringCollection ServerCapabilities => OverrideBy(_innerReadOnlyApplicationManifest.ServerCapabilities, _other.ServerCapabilities);

        /// <summary>
        /// Country name.
        /// </summary>
        public string CountryName => OverrideBy(_innerReadOnlyApplicationManifest.CountryName, _other.CountryName);

        /// <summary>
        /// Path to the HTTPS issuer store.
        /// </summary>
        public string HttpsIssuerStorePath => OverrideBy(_innerReadOnlyApplicationManifest.HttpsIssuerStorePath, _other.HttpsIssuerStorePath);

        /// <summary>
        /// Path to the HTTPS trusted store.
        /// </summary>
        public string HttpsTrustedStorePath => OverrideBy(_innerReadOnlyApplicationManifest.HttpsTrustedStorePath, _other.HttpsTrustedStorePath);

        /// <summary>
        /// X.500 subject of own (instance) certificate.
        /// </summary>
        public string InstanceCertificateSubject => OverrideBy(_innerReadOnlyApplicationManifest.InstanceCertificateSubject, _other.InstanceCertificateSubject);
        /// <summary>
        /// Path to the issuer store.
        /// </summary>
        public string InstanceIssuerStorePath => OverrideBy(_innerReadOnlyApplicationManifest.InstanceIssuerStorePath, _other.InstanceIssuerStorePath);

        /// <summary>
        /// Path to the own (instance) certificate store.
        /// </summary>
        public string InstanceOwnStorePath => OverrideBy(_innerReadOnlyApplicationManifest.InstanceOwnStorePath, _other.InstanceOwnStorePath);

        /// <summary>
        /// Path to the trusted store.
        /// </summary>
        public string InstanceTrustedStorePath => OverrideBy(_innerReadOnlyApplicationManifest.InstanceTrustedStorePath, _other.InstanceTrustedStorePath);

        /// <summary>
        /// Locality name.
        /// </summary>
        public string LocalityName => OverrideBy(_innerReadOnlyApplicationManifest.LocalityName, _other.LocalityName);

        /// <summary>
        /// Organization name.
        /// </summary>
        public string OrganizationName => OverrideBy(_innerReadOnlyApplicationManifest.OrganizationName, _other.OrganizationName);

        /// <summary>
        /// Organizational unit name.
        /// </summary>
        public string OrganizationalUnitName => OverrideBy(_innerReadOnlyApplicationManifest.OrganizationalUnitName, _other.OrganizationalUnitName);

        /// <summary>
        /// Path to the rejected store.
        /// </summary>
        public string RejectedStorePath => OverrideBy(_innerReadOnlyApplicationManifest.RejectedStorePath, _other.RejectedStorePath);

        /// <summary>
        /// Collection of security policy URI strings.
        /// </summary>
        public StringCollection SecurityPolicyUriStrings => OverrideBy(_innerReadOnlyApplicationManifest.SecurityPolicyUriStrings, _other.SecurityPolicyUriStrings);

        /// <summary>
        /// State or province name.
        /// </summary>
        public string StateOrProvinceName => OverrideBy(_innerReadOnlyApplicationManifest.StateOrProvinceName, _other.StateOrProvinceName);

        /// <summary>
        /// Path to the user issuer store.
        /// </summary>
        public string UserIssuerStorePath => OverrideBy(_innerReadOnlyApplicationManifest.UserIssuerStorePath, _other.UserIssuerStorePath);

        /// <summary>
        /// Path to the user trusted store.
        /// </summary>
        public string UserTrustedStorePath => OverrideBy(_innerReadOnlyApplicationManifest.UserTrustedStorePath, _other.UserTrustedStorePath);
    }
}
