/*
 * An assembly-level attribute that records an OPC UA application's identity (application URI,
 * name, product URI and application type), its certificate store paths, its instance certificate
 * subject and its server capability strings. The three identity strings are set once by the
 * constructor. The other string properties are settable, start out as empty strings and refuse
 * null through their setters. The capability array starts empty and refuses a null array or null
 * elements. Equality compares every stored value, while the hash code is built only from the base
 * hash and the three constructor values.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Discovery;

namespace BriviNex.EasyOpc.UA.Administration.Internal
{
    /// <summary>
    /// Represents a UA Assembly Manifest Attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false, Inherited = true)]
    [ComVisible(false)]
    public sealed class UAApplicationManifestAttribute : Attribute
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public UAApplicationManifestAttribute(
            [NotNull] string applicationUriString,
            [NotNull] string applicationName,
            [NotNull] string productUriString)
        {
            // Null and empty are both rejected for the three identity strings. The settable paths
            // below are looser: they accept an empty string and reject only null.
            Always.Requires(!String.IsNullOrEmpty(applicationUriString), "applicationUriString");
            Always.Requires(!String.IsNullOrEmpty(applicationName), "applicationName");
            Always.Requires(!String.IsNullOrEmpty(productUriString), "productUriString");

            // These three properties have no setter, so in attribute syntax they can only be
            // supplied as the positional constructor arguments; all other values go in as named
            // property arguments.
            ApplicationName = applicationName;
            ApplicationUriString = applicationUriString;
            ProductUriString = productUriString;
        }

        /// <summary>
        /// The type of application.
        /// </summary>
        [Description("The type of application.")]
#pragma warning disable 6524
        public UAApplicationTypes ApplicationType { get; set; } = UAApplicationTypes.Client;
#pragma warning restore 6524

        /// <summary>
        /// The application name.
        /// </summary>
        [NotNull]
        public string ApplicationName { get; }

        /// <summary>
        /// The application URI.
        /// </summary>
        [NotNull]
        public string ApplicationUriString { get; }

        /// <summary>
        /// The path to the certificate store where HTTPS issuer certificates are kept.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string HttpsIssuerStorePath
        {
            // Each settable path property keeps one invariant: its backing field is never null.
            // The field starts as an empty string, and the setter lets any non-null value through
            // unchanged, including an empty string.
            get => _httpsIssuerStorePath;
            // PassThroughNonNull hands the value back when it is non-null, so a null assignment
            // fails before the stored field is touched.
            set => _httpsIssuerStorePath = Always.PassThroughNonNull(value, nameof(value));
        }

        /// <summary>
        /// The path to the certificate store where trusted HTTPS certificates are kept.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string HttpsTrustedStorePath
        {
            get => _httpsTrustedStorePath;
            set => _httpsTrustedStorePath = Always.PassThroughNonNull(value, nameof(value));
        }

        /// <summary>
        /// The Subject item from the certificate.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string InstanceCertificateSubject
        {
            get => _instanceCertificateSubject;
            set => _instanceCertificateSubject = Always.PassThroughNonNull(value, nameof(value));
        }

        /// <summary>
        /// The path to the certificate store where issuer certificates are kept.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string InstanceIssuerStorePath
        {
            get => _instanceIssuerStorePath;
            set => _instanceIssuerStorePath = Always.PassThroughNonNull(value, nameof(value));
        }

        /// <summary>
        /// The path to the certificate store where the application instance certificate is kept.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string InstanceOwnStorePath
        {
            get => _instanceOwnStorePath;
            set => _instanceOwnStorePath = Always.PassThroughNonNull(value, nameof(value));
        }

        /// <summary>
        /// The path to the certificate store where trusted server certificates are kept.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string InstanceTrustedStorePath
        {
            get => _instanceTrustedStorePath;
            set => _instanceTrustedStorePath = Always.PassThroughNonNull(value, nameof(value));
        }

        /// <summary>
        /// The product URI.
        /// </summary>
        [NotNull]
        public string ProductUriString { get; }

        /// <summary>
        /// The path to the certificate store where rejected certificates are kept.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string RejectedStorePath
        {
            get => _rejectedStorePath;
            set => _rejectedStorePath = Always.PassThroughNonNull(value, nameof(value));
        }

        /// <summary>
        /// OPC UA protocol capabilities.
        /// </summary>
        [ElementsNotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string[] ServerCapabilityArray
        {
            get => _serverCapabilityArray;
            // PassThroughAllNonNull checks both the array reference and every element. An empty
            // array passes, while an array such as { "a", null } is refused as a whole and the
            // previous array stays in place.
            set => _serverCapabilityArray = Always.PassThroughAllNonNull(value, nameof(value));
        }

        /// <summary>
        /// The path to the certificate store where user issuer certificates are kept.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string UserIssuerStorePath
        {
            get => _userIssuerStorePath;
            set => _userIssuerStorePath = Always.PassThroughNonNull(value, nameof(value));
        }

        /// <summary>
        /// The path to the certificate store where trusted user(client) certificates are kept.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string UserTrustedStorePath
        {
            get => _userTrustedStorePath;
            set => _userTrustedStorePath = Always.PassThroughNonNull(value, nameof(value));
        }

        /// <summary>
        /// The reference check is a shortcut for comparing an instance with itself. A null argument
        /// or one of another type fails the type pattern and yields false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;
            return obj is UAApplicationManifestAttribute a && Equals(a);
        }

        public override int GetHashCode()
        {
            // Only the three constructor values are mixed in after the base hash, each step
            // multiplying by 397 and XOR-ing the next string's hash. Changing a settable property
            // therefore leaves the hash unchanged, which keeps an instance's bucket stable if it
            // is mutated while stored in a hash set.
            int hashCode = base.GetHashCode();
            hashCode = (hashCode * 397) ^ ApplicationName.GetHashCode();
            hashCode = (hashCode * 397) ^ ApplicationUriString.GetHashCode();
            hashCode = (hashCode * 397) ^ ProductUriString.GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// Strings are compared with ==, which is ordinal and case-sensitive, so "PKI/own" and
        /// "pki/own" differ. The capability arrays compare in order, so { "a", "b" } and { "b", "a"
        /// } are unequal. The setters guarantee no field is null, which keeps SequenceEqual from
        /// being handed a null array.
        /// </summary>
        private bool Equals([NotNull] UAApplicationManifestAttribute other)
        {
            return _httpsIssuerStorePath == other._httpsIssuerStorePath &&
                _httpsTrustedStorePath == other._httpsTrustedStorePath &&
                _instanceCertificateSubject == other._instanceCertificateSubject &&
                _instanceIssuerStorePath == other._instanceIssuerStorePath &&
                _instanceOwnStorePath == other._instanceOwnStorePath &&
                _instanceTrustedStorePath == other._instanceTrustedStorePath &&
                _rejectedStorePath == other._rejectedStorePath &&
                _serverCapabilityArray.SequenceEqual(other._serverCapabilityArray) &&
                _userIssuerStorePath == other._userIssuerStorePath &&
                _userTrustedStorePath == other._userTrustedStorePath &&
                ApplicationName == other.ApplicationName &&
                ApplicationUriString == other.ApplicationUriString &&
                ApplicationType == other.ApplicationType &&
                ProductUriString == other.ProductUriString;
        }

        /// <summary>
        /// This resolves to the static object.Equals. Two nulls give true and a single null gives
        /// false; otherwise the call reaches the Equals(object) override above.
        /// </summary>
        public static bool operator ==([CanBeNull] UAApplicationManifestAttribute left,
            [CanBeNull] UAApplicationManifestAttribute right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// Defined as the exact negation of the == operator, so the two operators can never
        /// disagree.
        /// </summary>
        public static bool operator !=([CanBeNull] UAApplicationManifestAttribute left,
            [CanBeNull] UAApplicationManifestAttribute right)
        {
            return !Equals(left, right);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// The empty-string initializers establish the non-null invariant before any setter runs,
        /// so an attribute that never sets a path still compares and reads safely. Hiding the
        /// backing fields from the debugger leaves only the public properties visible there.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _httpsIssuerStorePath = "";

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _httpsTrustedStorePath = "";

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _instanceCertificateSubject = "";

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _instanceIssuerStorePath = "";

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _instanceOwnStorePath = "";

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _instanceTrustedStorePath = "";

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _rejectedStorePath = "";

        /// <summary>
        /// Array.Empty gives a zero-length array, so a default instance equals another default
        /// instance under SequenceEqual.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ElementsNotNull]
        [NotNull]
        private string[] _serverCapabilityArray = Array.Empty<string>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _userIssuerStorePath = "";

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _userTrustedStorePath = "";
    }
}
