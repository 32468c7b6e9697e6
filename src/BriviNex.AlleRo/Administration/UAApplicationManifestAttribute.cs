using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Discovery;
using InvalidValueAttribute = BriviNex.BaseLib.Testing.InvalidValueAttribute;

namespace BriviNex.EasyOpc.UA.Administration
{
    /// <summary>
    /// Contains attributes of a UA application to be registered with the UA Local Discovery Server.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class UAApplicationManifestAttribute : Attribute, IUAReadOnlyApplicationManifest
    {
        /// <summary>
        /// Name of the application.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string ApplicationName
        {
            // Never null, because the setter rejects null and the field starts as an empty string.
            get => _applicationName;
            // Throws ArgumentNullException on null, as the InvalidValue attribute above declares;
            // an empty string is still accepted.
            set => _applicationName = value.PassThroughNonNull(nameof(value));
        }

        /// <summary>
        /// Starts empty rather than null so Equals and GetHashCode can use the field without null
        /// checks.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _applicationName = "";

        /// <summary>
        /// Type of the application.
        /// </summary>
        [Description("The type of application.")]
        public UAApplicationTypes ApplicationType
        {
            // Plain pass-through; any enum value is accepted, including combinations and undefined
            // numbers.
            get => _applicationType;
            set => _applicationType = value;
        }

        /// <summary>
        /// Defaults to the enum's zero value until set.
        /// </summary>
        private UAApplicationTypes _applicationType;

        /// <summary>
        /// URI of the application.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string ApplicationUriString
        {
            // Never null; the setter and the initializer keep it non-null.
            get => _applicationUriString;
            // Null throws ArgumentNullException; the text is not checked for being a well-formed
            // URI.
            set => _applicationUriString = value.PassThroughNonNull(nameof(value));
        }

        /// <summary>
        /// Empty until set, and this field takes part in GetHashCode.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _applicationUriString = "";

        /// <summary>
        /// Country where the producer of the application is located.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string CountryName
        {
            // Never null, since the setter rejects null.
            get => _countryName;
            set => _countryName = value.PassThroughNonNull(nameof(value));
        }

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _countryName = "";

        /// <summary>
        /// The only URI (host name) used for registering the application, or an empty string if there is not exactly one.
        /// </summary>
        public string DiscoveryUriString =>
            DiscoveryUriStrings.Count != 1 ? string.Empty : DiscoveryUriStrings[0];

        /// <summary>
        /// An array of the URIs (host names) that can be tried to connect to UA Local Discovery Server
        /// for registration of the application.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string[] DiscoveryUriStringArray
        {
            // Returns the stored array itself, not a copy, so changing its elements changes this
            // manifest and its equality with others.
            get => _discoveryUriStringArray;
            // Rejects a null array or any null element, keeping the non-null guarantee that
            // DiscoveryUriString and Equals depend on.
            set => _discoveryUriStringArray = value.PassThroughAllNonNull(nameof(value));
        }

        /// <summary>
        /// Starts empty rather than null, so DiscoveryUriStrings and SequenceEqual work on a
        /// manifest with no discovery URIs set.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string[] _discoveryUriStringArray = Array.Empty<string>();

        /// <summary>
        /// An array of the URIs (host names) that can be tried to connect to UA Local Discovery Server
        /// for registration of the application.
        /// </summary>
        public StringCollection DiscoveryUriStrings => new(_discoveryUriStringArray);

        /// <summary>
        /// HTTPS: paths where Issuer certificates are stored (i.e., list of allowed HTTPS certificate issuers).
        /// </summary>
        /// <remarks><para>
        /// To specify multiple paths, use path delimiter.
        /// </para><para>
        /// This property is typically relevant for both server and client applications.
        /// </para></remarks>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string HttpsIssuerStorePath
        {
            // Multiple paths may be given in this one string, but Equals and the analyzer treat it
            // as a single value.
            get => _httpsIssuerStorePath;
            // Null is rejected; an empty string means no path is set and is skipped by the
            // uniqueness analysis.
            set => _httpsIssuerStorePath = value.PassThroughNonNull(nameof(value));
        }

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _httpsIssuerStorePath = "";

        /// <summary>
        /// HTTPS: path where Trusted certificates are stored (i.e., list of allowed HTTPS certificates).
        /// </summary>
        /// <remarks><para>
        /// To specify multiple paths, use path delimiter.
        /// </para><para>
        /// This property is typically relevant for both server and client applications.
        /// </para></remarks>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string HttpsTrustedStorePath
        {
            // Compared as a whole string, so the same paths in a different order make a different
            // value.
            get => _httpsTrustedStorePath;
            // Empty is allowed and means no path is set; null throws.
            set => _httpsTrustedStorePath = value.PassThroughNonNull(nameof(value));
        }

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _httpsTrustedStorePath = "";

        /// <summary>
        /// Instance: subject used in the application's instance certificate.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string InstanceCertificateSubject
        {
            // The subject text is stored as given, with no parsing or checks.
            get => _instanceCertificateSubject;
            set => _instanceCertificateSubject = value.PassThroughNonNull(nameof(value));
        }

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _instanceCertificateSubject = "";

        /// <summary>
        /// Instance: paths where Issuer certificates are stored (i.e., list of allowed certificate issuers).
        /// </summary>
        /// <remarks><para>
        /// To specify multiple paths, use path delimiter.
        /// </para><para>
        /// This property is typically relevant for both server and client applications.
        /// </para></remarks>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string InstanceIssuerStorePath
        {
            // Part of the instance group checked for duplicate paths by the analyzer.
            get => _instanceIssuerStorePath;
            set => _instanceIssuerStorePath = value.PassThroughNonNull(nameof(value));
        }

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _instanceIssuerStorePath = "";

        /// <summary>
        /// Instance: path where the application's instance certificate is stored.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string InstanceOwnStorePath
        {
            // Part of the instance group checked for duplicate paths.
            get => _instanceOwnStorePath;
            set => _instanceOwnStorePath = value.PassThroughNonNull(nameof(value));
        }

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _instanceOwnStorePath = "";

        /// <summary>
        /// Instance: path where Trusted certificates are stored (i.e., list of allowed certificates).
        /// </summary>
        /// <remarks><para>
        /// To specify multiple paths, use path delimiter.
        /// </para><para>
        /// This property is typically relevant for both server and client applications.
        /// </para></remarks>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string InstanceTrustedStorePath
        {
            // Part of the instance group checked for duplicate paths.
            get => _instanceTrustedStorePath;
            set => _instanceTrustedStorePath = value.PassThroughNonNull(nameof(value));
        }

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _instanceTrustedStorePath = "";

        /// <summary>
        /// Locality (city, town).
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string LocalityName
        {
            get => _localityName;
            set => _localityName = value.PassThroughNonNull(nameof(value));
        }

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _localityName = "";

        /// <summary>
        /// Producer organization name.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string OrganizationName
        {
            get => _organizationName;
            set => _organizationName = value.PassThroughNonNull(nameof(value));
        }

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _organizationName = "";

        /// <summary>
        /// Producer organization unit name (e.g., division name).
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string OrganizationalUnitName
        {
            get => _organizationalUnitName;
            set => _organizationalUnitName = value.PassThroughNonNull(nameof(value));
        }

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _organizationalUnitName = "";

        /// <summary>
        /// Product URI.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string ProductUriString
        {
            get => _productUriString;
            set => _productUriString = value.PassThroughNonNull(nameof(value));
        }

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _productUriString = "";

        /// <summary>
        /// Path where rejected (untrusted) application instance certificates are stored.
        /// </summary>
        /// <remarks>
        /// This property is typically relevant for both server and client applications.
        /// </remarks>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string RejectedStorePath
        {
            // Checked together with the instance store paths, so it must not match any of them.
            get => _rejectedStorePath;
            set => _rejectedStorePath = value.PassThroughNonNull(nameof(value));
        }

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _rejectedStorePath = "";

        /// <summary>
        /// Specifies an array of URIs of the SecurityPolicies supported by the application.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string[] SecurityPolicyUriStringArray
        {
            // Returns the stored array itself, so changes to its elements are seen by
            // SecurityPolicyUriStrings and by Equals.
            get => _securityPolicyUriStringArray;
            // A null array or any null element is rejected, so SequenceEqual in Equals never meets
            // a null sequence.
            set => _securityPolicyUriStringArray = value.PassThroughAllNonNull(nameof(value));
        }


        /// <summary>
        /// Empty by default, meaning no security policies are listed until one is set.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string[] _securityPolicyUriStringArray = Array.Empty<string>();

        /// <summary>
        /// URIs of the SecurityPolicies supported by the application.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public StringCollection SecurityPolicyUriStrings => new(_securityPolicyUriStringArray);

        /// <summary>
        /// An array of strings that identify the capabilities of the server.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string[] ServerCapabilityArray
        {
            // Returns the stored array itself, not a copy, so element changes show up in
            // ServerCapabilities.
            get => _serverCapabilityArray;
            // A null array or any null element is rejected, keeping every capability entry
            // non-null.
            set => _serverCapabilityArray = value.PassThroughAllNonNull(nameof(value));
        }

        /// <summary>
        /// Empty by default, so a manifest with no capabilities still compares equal to another
        /// without them.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string[] _serverCapabilityArray = Array.Empty<string>();

        /// <summary>
        /// Capabilities of the server that client applications may use to select an endpoint.
        /// </summary>
        public StringCollection ServerCapabilities => new(_serverCapabilityArray);

        /// <summary>
        /// State or province.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string StateOrProvinceName
        {
            get => _stateOrProvinceName;
            set => _stateOrProvinceName = value.PassThroughNonNull(nameof(value));
        }

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _stateOrProvinceName = "";

        /// <summary>
        /// User: paths where Issuer certificates are stored (i.e., list of allowed certificate issuers).
        /// </summary>
        /// <remarks><para>
        /// To specify multiple paths, use path delimiter.
        /// </para><para>
        /// This property is typically relevant for server applications.
        /// </para></remarks>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string UserIssuerStorePath
        {
            // Part of the user group checked for duplicate paths.
            get => _userIssuerStorePath;
            set => _userIssuerStorePath = value.PassThroughNonNull(nameof(value));
        }

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _userIssuerStorePath = "";

        /// <summary>
        /// User: path where Trusted certificates are stored (i.e., list of allowed certificates).
        /// </summary>
        /// <remarks><para>
        /// To specify multiple paths, use path delimiter.
        /// </para><para>
        /// This property is typically relevant for server applications.
        /// </para></remarks>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string UserTrustedStorePath
        {
            // Part of the user group checked for duplicate paths.
            get => _userTrustedStorePath;
            set => _userTrustedStorePath = value.PassThroughNonNull(nameof(value));
        }

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _userTrustedStorePath = "";

        #region Equality members

        /// <summary>
        /// Determines whether two object instances are equal.
        /// </summary>
        /// <param name="left">The first object.</param>
        /// <param name="right">The second object.</param>
        /// <returns>
        /// <b>true</b> if the two object instances are equal; otherwise, <b>false</b>.
        /// </returns>
        public static bool operator ==(UAApplicationManifestAttribute? left, UAApplicationManifestAttribute? right)
        {
            // Uses the static object.Equals, which handles null on either side before calling the
            // override, so comparing with null never throws.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether two object instances are not equal.
        /// </summary>
        /// <param name="left">The first object.</param>
        /// <param name="right">The second object.</param>
        /// <returns>
        /// <b>true</b> if the two object instances are not equal; otherwise, <b>false</b>.
        /// </returns>
        public static bool operator !=(UAApplicationManifestAttribute? left, UAApplicationManifestAttribute? right)
        {
            // Defined as the exact negation of ==, so the two operators can never both be true.
            return !Equals(left, right);
        }

        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to the current <see cref="object"/>.
        /// </summary>
        /// <returns>
        /// <b>true</b> if the <i>obj</i> parameter is not <b>null</b> and it is equal
        /// to the current <see cref="object"/>; otherwise, <b>false</b>.
        /// </returns>
        /// <param name="obj">The <see cref="object"/> to compare with the current
        /// <see cref="object"/>.</param>
        [MustUseReturnValue]
        public override bool Equals(object? obj)
        {
            // The reference check is a shortcut; the type test below also makes null and objects
            // of any other type compare unequal.
            if (ReferenceEquals(this, obj))
                return true;
            return obj is UAApplicationManifestAttribute other && Equals(other);
        }

        /// <summary>
        /// Determines whether the specified <see cref="UAApplicationManifestAttribute"/>
        /// is equal to this instance.
        /// </summary>
        /// <param name="other">The object to compare with the current object.</param>
        /// <returns>
        /// <b>true</b> if the specified <see cref="UAApplicationManifestAttribute"/> is equal to
        /// the current <see cref="UAApplicationManifestAttribute"/>; otherwise, <b>false</b>.
        /// </returns>
        private bool Equals([NotNull] UAApplicationManifestAttribute other)
        {
            // Compares every field by value, so two separately built manifests with the same
            // settings are equal. String fields use ordinal equality, so case differences in paths
            // or URIs make manifests unequal.
            return _applicationName == other._applicationName &&
                ApplicationType == other.ApplicationType &&
                _applicationUriString == other._applicationUriString &&
                _countryName == other.CountryName &&
                _discoveryUriStringArray.SequenceEqual(other._discoveryUriStringArray) &&
                _httpsIssuerStorePath == other._httpsIssuerStorePath &&
                _httpsTrustedStorePath == other._httpsTrustedStorePath &&
                _instanceCertificateSubject == other._instanceCertificateSubject &&
                _instanceIssuerStorePath == other._instanceIssuerStorePath &&
                _instanceOwnStorePath == other._instanceOwnStorePath &&
                _instanceTrustedStorePath == other._instanceTrustedStorePath &&
                _localityName == other._localityName &&
                _organizationalUnitName == other._organizationalUnitName &&
                _organizationName == other._organizationName &&
                _productUriString == other._productUriString &&
                _rejectedStorePath == other._rejectedStorePath &&
                _securityPolicyUriStringArray.SequenceEqual(other._securityPolicyUriStringArray) &&
                _serverCapabilityArray.SequenceEqual(other._serverCapabilityArray) &&
                _stateOrProvinceName == other._stateOrProvinceName &&
                _userIssuerStorePath == other._userIssuerStorePath &&
                _userTrustedStorePath == other._userTrustedStorePath;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance that is suitable for use in hashing algorithms and data structures such as a hash table.
        /// </returns>
        [MustUseReturnValue]
        public override int GetHashCode()
        {
            // Multiplying by 397 can overflow int; unchecked lets it wrap rather than throw when
            // the assembly is built with overflow checking.
            unchecked
            {
                // Hashes only the name, application URI and product URI on top of the base hash,
                // so manifests equal in every field Equals compares still share those inputs,
                // while the other fields only narrow the match in Equals.
                var hashCode = base.GetHashCode();
                hashCode = (hashCode * 397) ^ _applicationName.GetHashCode();
                hashCode = (hashCode * 397) ^ _applicationUriString.GetHashCode();
                hashCode = (hashCode * 397) ^ _productUriString.GetHashCode();
                return hashCode;
            }
        }

        #endregion

        /// <summary>
        /// Found by name through reflection rather than by direct calls, so it must keep this name
        /// and signature.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
