/*
 * Holds the identifying details of an application instance certificate as an immutable record with
 * value equality. One constructor pulls the values out of SDK configuration and certificate
 * objects and passes them to the other, which stores them unchanged. Equality compares all five
 * properties, while the hash code uses three of them.
 */
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib;

// ReSharper disable AccessToDisposedClosure

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer
{
    /// <summary>
    /// (INTERNAL) UA instance certificate log record.
    /// </summary>
    internal class UAInstanceCertificateLogRecord
    {
        /// <summary>
        /// Either argument may be null: a missing configuration yields ApplicationType.Server with
        /// a null name and URI, and a missing certificate yields a null subject name and store
        /// path.
        /// </summary>
        public UAInstanceCertificateLogRecord([CanBeNull] ApplicationConfiguration sdkApplicationConfiguration,
            [CanBeNull] CertificateIdentifier sdkApplicationCertificate)
            : this(sdkApplicationConfiguration?.ApplicationType ?? ApplicationType.Server,
                sdkApplicationCertificate?.SubjectName, sdkApplicationCertificate?.StorePath, sdkApplicationConfiguration?.ApplicationName,
                sdkApplicationConfiguration?.ApplicationUri)
        {
        }

        public UAInstanceCertificateLogRecord(ApplicationType sdkApplicationType, [CanBeNull] string subjectName, [CanBeNull] string storePath, [CanBeNull] string applicationName, [CanBeNull] string applicationUri)
        {
            this.ApplicationName = applicationName;
            this.ApplicationUri = applicationUri;
            this.SdkApplicationType = sdkApplicationType;
            this.StorePath = storePath;
            this.SubjectName = subjectName;
        }

        [CanBeNull]
        public string ApplicationName { get; }

        [CanBeNull]
        public string ApplicationUri { get; }

        public ApplicationType SdkApplicationType { get; }

        [CanBeNull]
        public string StorePath { get; }

        [CanBeNull]
        public string SubjectName { get; }

        /// <summary>
        /// Calls the static object.Equals, which returns true when both are null or the same
        /// reference, false when only one is null, and otherwise dispatches to the Equals(object)
        /// override.
        /// </summary>
        public static bool operator ==([CanBeNull] UAInstanceCertificateLogRecord left, [CanBeNull] UAInstanceCertificateLogRecord right)
        {
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] UAInstanceCertificateLogRecord left, [CanBeNull] UAInstanceCertificateLogRecord right)
        {
            return !Equals(left, right);
        }

        #region Equals overrides

        // ReSharper disable RedundantNameQualifier

        /// <summary>
        /// Returns a value indicating whether the specified object is equal to this object.
        /// </summary>
        /// <param name="obj">Object to compare this object with.</param>
        /// <returns>true if equal, false if not equal.</returns>
        // "Local" (explicitly declared) overload
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Requires the exact same runtime type, so an instance of a derived class never equals
            // a base instance, which keeps equality symmetric.
            if (obj.GetType() != this.GetType())
                return false;
            return Equals((UAInstanceCertificateLogRecord) obj);
        }

        /// <summary>
        /// Computes the hash code.
        /// </summary>
        public override int GetHashCode()
        {
            // ReSharper disable NonReadonlyMemberInGetHashCode
            return (((this.ApplicationName != null ? this.ApplicationName.GetHashCode() : 0) * 397) ^
                    (this.ApplicationUri != null ? this.ApplicationUri.GetHashCode() : 0)) * 397 ^
                   (int) this.SdkApplicationType;
            // ReSharper restore NonReadonlyMemberInGetHashCode
        }

        /// <summary>
        /// Compares all five properties with ordinal string equality, where two nulls match. The
        /// hash code mixes only name, URI and type, which stays consistent because records that are
        /// equal here agree on those three. This is reached only from Equals(object) after the null
        /// and type checks, so other is non-null.
        /// </summary>
        protected bool Equals([NotNull] UAInstanceCertificateLogRecord other)
        {
            // ReSharper restore RedundantNameQualifier
            return this.ApplicationName == other.ApplicationName && this.ApplicationUri == other.ApplicationUri &&
                   this.SdkApplicationType == other.SdkApplicationType && this.StorePath == other.StorePath &&
                   this.SubjectName == other.SubjectName;
        }

        #endregion
    }
}
