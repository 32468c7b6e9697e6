using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates
{
    #region Class PkiCrlInfo

    /// <summary>
    /// Contains information about a PKI Certificate Revocation List (CRL).
    /// </summary>
    [CLSCompliant(true)]
    [Description("Contains information about a PKI Certificate Revocation List (CRL).")]
    [DisplayName("PKI CRL Info")]
    // ReSharper disable once UnusedMember.Global
    public class PkiCrlInfo : Info, IPkiCrlInfo
    {
        #region Constructor(s)

        /// <summary>
        /// Initializes a new instance of the <see cref="PkiCrlInfo"/> class.
        /// </summary>
        /// <param name="pkiCrl">
        /// The PKI certificate revocation list.
        /// </param>
        public PkiCrlInfo([NotNull] IPkiCrl pkiCrl)
        {
            // A null CRL is rejected here, so every property getter below can dereference Crl
            // without a null check.
            Always.RequiresNotNull(pkiCrl, nameof(pkiCrl));

            // Crl is the only state this class adds, so equality, hashing, ToString and cloning
            // all depend on it.
            Crl = pkiCrl;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PkiCrlInfo"/> class.
        /// </summary>
        /// <param name="pkiCrlInfo">
        /// The original <see cref="PkiCrlInfo"/> object.
        /// </param>
        public PkiCrlInfo([NotNull] PkiCrlInfo pkiCrlInfo)
            : this(Always.PassThroughNonNull(pkiCrlInfo, nameof(pkiCrlInfo)).Crl)
        {
        }

        #endregion

        // === Operators ==========================================================================

        /// <summary>
        /// Determines whether the two specified instances of <see cref="PkiCrlInfo"/> are equal.
        /// </summary>
        public static bool operator ==([CanBeNull] PkiCrlInfo left, [CanBeNull] PkiCrlInfo right)
        {
            // Routes through object.Equals, which handles null on either side before calling the
            // Equals override, so two nulls compare equal and a null never throws.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether the two specified instances of <see cref="PkiCrlInfo"/> are not equal.
        /// </summary>
        public static bool operator !=([CanBeNull] PkiCrlInfo left, [CanBeNull] PkiCrlInfo right)
        {
            // Kept as the exact negation of operator == so the two operators can never disagree.
            return Equals(left, right) == false;
        }

        // === Overrides ==========================================================================

        /// <summary>
        /// Compares this instance to another object for equality.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // An exact type match is required, so a subclass instance is never equal to a plain
            // PkiCrlInfo even when both wrap the same CRL.
            if (obj.GetType() != this.GetType())
                return false;
            // The cast is safe here because the type check above has just matched.
            return Equals((PkiCrlInfo) obj);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                // Combines the base hash with the CRL hash, the same two parts compared in Equals,
                // so equal objects get equal hashes; unchecked lets the multiplication wrap on
                // overflow instead of throwing.
                return base.GetHashCode() * 397 ^ Crl.GetHashCode();
            }
        }

        /// <summary>
        /// Obtains a displayable string representation of the current object.
        /// </summary>
        /// <returns>
        /// A displayable string representation of the current object.
        /// </returns>
        public override string ToString()
        {
            // Relies on the CRL's own ToString; the result is display text and is not meant to be
            // parsed.
            return "Info = " + Crl;
        }

        /// <summary>
        /// Creates a copy of this <see cref="PkiCrlInfo"/>.
        /// </summary>
        /// <returns>
        /// A copy of this <see cref="PkiCrlInfo"/>.
        /// </returns>
        public override object Clone()
        {
            // The copy wraps the same CRL instance, so it is a new wrapper rather than a separate
            // CRL.
            return DeepClone();
        }

        // === Properties =========================================================================

        /// <summary>
        /// A PKI Certificate Revocation List (CRL).
        /// </summary>
        [Browsable(false)]
        [Description("A PKI Certificate Revocation List (CRL). A CRL is a time-stamped list identifying revoked certificates.")]
        [Display(AutoGenerateField = false, Order = 1, ShortName = "CRL")]
        [DisplayName("CRL")]
        public IPkiCrl Crl { get; } 

        /// <summary>
        /// Gets the name of the certificate authority that issued the certificate revocation list.
        /// </summary>
        /// <value>
        /// An <see cref="System.String"/> value that represents
        /// the subject distinguished name of the certificate authority that issued the CRL.
        /// </value>
        [DefaultValue("")]
        [Description("Gets the name of the certificate authority that issued the CRL.")]
        [Display(AutoGenerateField = true, Order = 110, ShortName = "Issuer")]
        [DisplayName("Issuer")]
        public string Issuer
        {
            get
            {
                // Goes through the Safe extension so that reading the property for display does
                // not depend on calling the CRL directly.
                return Crl.SafeGetIssuer();
            }
        }

        /// <summary>
        /// Gets the date by which the next issue of the certificate revocation list will be available.
        /// </summary>
        /// <value>
        /// A <see cref="DateTime"/> value that represents the date by which the next version of the CRL will be available.
        /// </value>
        [Description("The date by which the next CRL will become available.")]
        [Display(AutoGenerateField = true, Order = 130, ShortName = "Next Update")]
        [DisplayName("Next Update")]
        public DateTime NextUpdate
        {
            get
            {
                // Read through the Safe extension, like the other CRL properties.
                return Crl.SafeGetNextUpdate();
            }
        }

        /// <summary>
        /// Gets the raw data string of a certificate revocation list.
        /// </summary>
        /// <value>
        /// The raw data string of a certificate revocation list.
        /// <note>
        /// Some implementations might not support this property.
        /// </note>
        /// </value>
        [DefaultValue("")]
        [Description("Gets the raw data string of a CRL.")]
        [Display(AutoGenerateField = false)]
        [DisplayName("Raw Data String")]
        public string RawDataString
        {
            get
            {
                // The raw bytes can be null, for example from implementations that do not support
                // raw data.
                byte[] raw = Crl.SafeGetRawData();
                // Formats as hyphen-separated hex pairs, for example bytes 0x0A,0xFF give "0A-FF";
                // returns null rather than an empty string when there is no raw data.
                return (raw != null) ? BitConverter.ToString(raw) : null;
            }
        }

        /// <summary>
        /// Gets the set of revoked certificates.
        /// </summary>
        /// <value>
        /// A <see cref="PkiCrlEntryCollection"/> object that represents the set of revoked certificates.
        /// </value>
        [DefaultValue((string)null)]
        [Description("The set of revoked certificates.")]
        [DisplayName("Revoked Certificates")]
        public PkiCrlEntryCollection RevokedCertificates
        {
            get
            {
                // Built fresh from the CRL on each read.
                return Crl.SafeGetRevokedCertificates();
            }
        }

        /// <summary>
        /// Gets the issue date of this certificate revocation list.
        /// </summary>
        /// <value>
        /// A <see cref="DateTime"/> object that represents the issue date of this CRL.
        /// </value>
        [Description("The issue date of this CRL.")]
        [Display(AutoGenerateField = true, Order = 120, ShortName = "This Update")]
        [DisplayName("This Update")]
        public DateTime ThisUpdate
        {
            get
            {
                // Read through the Safe extension, like the other CRL properties.
                return Crl.SafeGetThisUpdate();
            }
        }

        // === Protected and private methods ======================================================

        /// <summary>
        /// Compares this object for equality with another object.
        /// </summary>
        /// <returns>
        /// <b>true</b> if the objects are equal, otherwise <b>false</b>.
        /// </returns>
        protected bool Equals([NotNull] PkiCrlInfo other)
        {
            // Callers reach this only after the null and type checks in Equals(object); a direct
            // call with null fails here.
            Always.RequiresNotNull(other, nameof(other));

            // The base comparison runs first, so the CRLs are compared only when the base parts
            // already match.
            return base.Equals(other) && Crl.Equals(other.Crl);
        }


        /// <summary>
        /// Performs a deep copy clone operation.
        /// </summary>
        /// <returns>
        /// A copy of this <see cref="PkiCrlInfo"/>.
        /// </returns>
        [NotNull]
        private PkiCrlInfo DeepClone()
        {
            // Goes through the copy constructor, which takes the same CRL, so a clone is equal to
            // its source.
            return new PkiCrlInfo(this);
        }
    }

    #endregion
}
