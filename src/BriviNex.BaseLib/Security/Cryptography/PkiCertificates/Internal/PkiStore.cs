using System;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Internal;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Internal
{
    /// <summary>
    /// Represents an X.509 certificate store.
    /// </summary>
    [CLSCompliant(true)]
    [Designable(true)]
    public abstract class PkiStore : DisposableObject, IPkiStore
    {
        #region IPkiStore Members

        /// <summary>
        /// A collection of certificates located in a PKI store.
        /// </summary>
        [Description("A collection of certificates located in a PKI store.")]
        [DisplayName("Certificates")]
        public abstract PkiCertificateCollection Certificates { get; }

        /// <summary>
        /// A collection of certificate revocation lists (CRLs) for certificates located in a PKI store.
        /// </summary>
        [Description("A collection of certificate revocation lists (CRLs) for certificates located in a PKI store.")]
        [DisplayName("CRLs")]
        public abstract PkiCrlCollection Crls { get; }

        /// <summary>
        /// Determines whether the PKI store is shared.
        /// </summary>
        [Description("Determines whether the PKI store is shared.")]
        [DisplayName("Is Shared")]
        [DefaultValue(false)]
        public abstract bool? IsShared { get; }

        /// <summary>
        /// The type of information object that the store provides about certificates.
        /// </summary>
        [Description("The type of information object that the store provides about certificates.")]
        [DisplayName("Certificate Info Type")]
        public virtual Type CertificateInfoType
        {
            // Derived stores that return a richer info object from GetCertificateInfo should
            // override this to match, since designers and serialization read the type from here.
            get { return typeof(PkiCertificateInfo); }
        }

        /// <summary>
        /// The type of information object that the store provides about certificate revocation lists (CRLs).
        /// </summary>
        [Description("The type of information object that the store provides about certificate revocation lists (CRLs).")]
        [DisplayName("CRL Info Type")]
        public virtual Type CrlInfoType
        {
            get { return typeof(PkiCrlInfo); }
        }

        /// <summary>
        /// An exception related to opening the store.
        /// </summary>
        [Description("An exception related to opening the store.")]
        [DisplayName("Open Exception")]
        [DefaultValue(null)]
        public virtual Exception? OpenException
        {
            // The base store never reports an open failure; stores that open lazily override this
            // to expose the error instead of throwing from the collections.
            get { return null; }
        }

        /// <summary>
        /// Indicates whether the PKI store supports certificate revocation lists (CRLs).
        /// </summary>
        [Description("Indicates whether the PKI store supports certificate revocation lists (CRLs).")]
        [DisplayName("Supports CRLs")]
        [DefaultValue(false)]
        public virtual bool SupportsCrls
        {
            get { return false; }
        }

        /// <summary>
        /// Obtains information about the specified certificate.
        /// </summary>
        /// <param name="pkiCertificate">The certificate to get the info about.</param>
        /// <returns>Object containing information about the certificate.</returns>
        [Description("Obtains information about the specified certificate.")]
        [DisplayName("Get Certificate Info")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        public virtual IPkiCertificateInfo GetCertificateInfo(IPkiCertificate pkiCertificate)
        {
            // A null certificate throws ArgumentNullException before any info object is built.
            return new PkiCertificateInfo(
                Diagnostics.Always.PassThroughNonNull(pkiCertificate, nameof(pkiCertificate)));
        }

        /// <summary>
        /// Obtains information about the specified certificate revocation list (CRL).
        /// </summary>
        /// <param name="pkiCrl">The CRL to get the info about.</param>
        /// <returns>Object containing information about the CRL.</returns>
        [Description("Obtains information about the specified certificate revocation list (CRL).")]
        [DisplayName("Get CRL Info")]
        public virtual IPkiCrlInfo GetCrlInfo(IPkiCrl pkiCrl)
        {
            // Unlike GetCertificateInfo, this method declares no Throws attributes, yet a null CRL
            // is still rejected here.
            return new PkiCrlInfo(
                Diagnostics.Always.PassThroughNonNull(pkiCrl, nameof(pkiCrl)));
        }

        /// <summary>
        /// Adds a certificate to a PKI store.
        /// </summary>
        /// <param name="pkiCertificate">The certificate to add.</param>
        /// <param name="overwrite">True to overwrite an existing certificate.</param>
        /// <param name="password">The password used when re-creating the certificate.</param>
        [Description("Adds a certificate to a PKI store.")]
        [DisplayName("Add Certificate")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        public abstract void AddCertificate(IPkiCertificate pkiCertificate, bool overwrite, string? password);

        /// <summary>
        /// Searches the PKI store for certificates with the given thumbprint.
        /// </summary>
        /// <param name="thumbprint">The thumbprint to search for.</param>
        /// <param name="withPrivateKeys">True to search only certificates with private keys.</param>
        /// <param name="password">The password used when re-creating the certificate with private keys.</param>
        /// <returns>A collection of found certificates.</returns>
        [Description("Searches the PKI store for certificates with the given thumbprint.")]
        [DisplayName("Find Certificates")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        public abstract PkiCertificateCollection FindCertificates(string thumbprint, bool withPrivateKeys, string? password);

        /// <summary>
        /// Removes all certificates with the given thumbprint from the PKI store.
        /// </summary>
        /// <param name="thumbprint">The thumbprint of the certificates to remove.</param>
        /// <returns>Number of certificates removed.</returns>
        [Description("Removes all certificates with the given thumbprint from the PKI store.")]
        [DisplayName("Remove Certificates")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        public abstract int RemoveCertificates(string thumbprint);

        /// <summary>
        /// Reopens the certificate store.
        /// </summary>
        [Description("Reopens the certificate store.")]
        [DisplayName("Reopen")]
        [Throws(typeof(ObjectDisposedException))]
        public abstract void Reopen();

        #endregion

        /// <summary>
        /// A string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            // Only the runtime type name is shown, so two stores of the same type look identical.
            return GetType().Name;
        }

        #region Private methods

        /// <summary>
        /// The ShouldSerializeXxx methods are found by name through the component model's designer
        /// serialization convention, which is why they are private yet marked as used; renaming one
        /// silently drops its effect.
        /// </summary>
        [UsedImplicitly]
        private bool ShouldSerializeCertificateInfoType()
        {
            // Only a derived store that overrides the info type is serialized; the base type is
            // treated as the default and omitted.
            return CertificateInfoType != typeof(PkiCertificateInfo);
        }

        [UsedImplicitly]
        private bool ShouldSerializeCertificates()
        {
            // An empty certificate collection is skipped, so this getter runs during serialization
            // and must not throw on a store that is not open.
            return Certificates.Count != 0;
        }

        [UsedImplicitly]
        private bool ShouldSerializeCrlInfoType()
        {
            // Same rule as for the certificate info type: only an overridden CRL info type is
            // written.
            return CrlInfoType != typeof(PkiCrlInfo);
        }

        [UsedImplicitly]
        private bool ShouldSerializeCrls()
        {
            // Empty CRL collections are omitted; a store that does not support CRLs still has to
            // return a collection here rather than null.
            return Crls.Count != 0;
        }

        #endregion
    }
}
