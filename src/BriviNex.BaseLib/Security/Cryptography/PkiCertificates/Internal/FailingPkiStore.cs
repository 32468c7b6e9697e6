using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Internal
{
    #region Class FailingPkiStore

    /// <summary>
    /// A PKI store that fails all its operations.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Description("A PKI store that fails all its operations.")]
    [Designable(true)]
    [DisplayName("Failing PKI Store")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class FailingPkiStore : PkiStore
    {
        #region Private fields and constants

        /// <summary>
        /// The function that creates an exception to be returned by the <see cref="OpenException"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Func<Exception> _createOpenExceptionFunction;

        #endregion

        #region Constructor(s) and destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="FailingPkiStore"/> class with a default open exception.
        /// </summary>
        public FailingPkiStore()
            : this(() => new CustomException("No PKI store.").SetErrorId("BriviNex.{808A3B48}"))
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="createOpenExceptionFunction">
        /// The function that creates an exception to be returned by the <see cref="OpenException"/> property.
        /// </param>
        public FailingPkiStore([NotNull] Func<Exception> createOpenExceptionFunction)
        {
            // The function runs on every read of OpenException, not once, so each read can return
            // a new exception.
            Always.RequiresNotNull(createOpenExceptionFunction, nameof(createOpenExceptionFunction));

            _createOpenExceptionFunction = createOpenExceptionFunction;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets a collection of certificates currently contained within this PKI store.
        /// </summary>
        public override PkiCertificateCollection Certificates { get; } = new ();

        /// <summary>
        /// Gets the collection of certificate revocation lists (CRLs) for this PKI store.
        /// </summary>
        public override PkiCrlCollection Crls { get; } = new ();

        /// <summary>
        /// Gets a Boolean value indicating whether the PKI store is shared.
        /// </summary>
        [DefaultValue(false)]
        public override bool? IsShared
        {
            // A failing store is never reported as shared.
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets an exception related to opening the store.
        /// </summary>
        /// <value>
        /// An exception related to opening the store, or null if no exceptions occurred.
        /// </value>
        /// <seealso cref="PkiStore.OpenException"/>
        public override Exception OpenException
        {
            get
            {
                // Each read calls the function again; two reads may give different instances,
                // which the throw sites below depend on.
                return _createOpenExceptionFunction();
            }
        }

        /// <summary>
        /// Gets a value indicating whether the PKI store supports CRLs.
        /// </summary>
        /// <value>
        /// If <b>true</b>, the PKI store supports CRLs, otherwise it does not.
        /// </value>
        [DefaultValue(true)]
        public override bool SupportsCrls
        {
            get
            {
                // Reports CRL support so that CrlCount shows 0 from the empty Crls collection
                // rather than null.
                return true;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Adds a certificate into the PKI store.
        /// </summary>
        /// <param name="pkiCertificate">
        /// The certificate to add into the store.
        /// <note>
        /// A certificate must contain its private key when it is added.
        /// </note>
        /// </param>
        /// <param name="overwrite">
        /// <b>True</b> if any existing certificate with the same thumbprint shall be overwritten,
        /// <b>false</b> if an existing certificate with the same thumbprint must not be overwritten.
        /// </param>
        /// <param name="password">
        /// A string that represents the password do be used to protect the persisted certificate.
        /// <note>
        /// The password is used to encrypt the private keys associated with the X.509 certificate
        /// when they are exported to a byte array.
        /// </note>
        /// </param>
        /// <seealso cref="PkiCertificateExporter.Export"/>
        /// <exception cref="CryptographicException">
        /// Cannot add PKI certificate, there was an error opening the PKI store.
        /// </exception>
        public override void AddCertificate(IPkiCertificate pkiCertificate, bool overwrite,
            string password)
        {
            // Arguments are checked first, so a null argument is reported before the store
            // failure.
            Always.RequiresNotNull(pkiCertificate, nameof(pkiCertificate));
            Always.RequiresNotNull(password, nameof(password));

            // Rethrows the open exception when it is already a CryptographicException, otherwise
            // wraps it; either way this method always throws. OpenException is read twice, so the
            // tested instance and the thrown one can differ.
            throw OpenException is CryptographicException
                ? OpenException
                : new CryptographicException("Cannot add PKI certificate, there was an error opening the PKI store.",
                        OpenException)
                    .SetErrorId("BriviNex.{57972A82}");
        }

        /// <summary>
        /// Re-opens this store with the current flags.
        /// </summary>
        /// <seealso cref="PkiStore.Reopen"/>
        public override void Reopen()
        {
            // No can do.
        }

        /// <summary>
        /// Finds specified certificates in the PKI store.
        /// </summary>
        /// <param name="thumbprint">
        /// A <see cref="string"/> object that represents the thumbprint to find, eg.
        /// "‎a9 09 50 2d d8 2a e4 14 33 e6 f8 38 86 b4 da 31 01 c9 1f ca".
        /// The string is case-insensitive; embedded blanks are ignored.
        /// </param>
        /// <param name="withPrivateKeys">
        /// <b>True</b> to only return certificates with private keys, or
        /// <b>false</b> to only return certificates without private keys.
        /// </param>
        /// <param name="password">
        /// A string that represents the password to allow access to (decrypt) private keys.
        /// <note>
        /// Some implementations might ignore this parameter.
        /// </note>
        /// </param>
        /// <returns>
        /// A certificate collection of zero or more certificates that satisfies the criteria.
        /// </returns>
        /// <exception cref="CryptographicException">
        /// Failure finding PKI certificates, there was an error opening the PKI store.
        /// </exception>
        /// <seealso cref="PkiCertificateHelper.GetCertificate"/>
        /// <seealso cref="PkiCertificateImporter.Import"/>
        public override PkiCertificateCollection FindCertificates(string thumbprint, bool withPrivateKeys,
            string password)
        {
            Always.RequiresNotNull(thumbprint, nameof(thumbprint));
            Always.RequiresNotNull(password, nameof(password));

            // Same throw rule as AddCertificate; it never returns, even for an empty thumbprint.
            throw OpenException is CryptographicException
                ? OpenException
                : new CryptographicException("Failure finding PKI certificates, there was an error opening the PKI store.",
                        OpenException)
                    .SetErrorId("BriviNex.{8DDE3F77}");
        }

        /// <summary>
        /// Removes the specified certificate from the store.
        /// </summary>
        /// <param name="thumbprint">
        /// A <see cref="string"/> object that represents the thumbprint of the certificate to be removed,
        /// eg. "‎a9 09 50 2d d8 2a e4 14 33 e6 f8 38 86 b4 da 31 01 c9 1f ca".
        /// The string is case-insensitive; embedded blanks are ignored.
        /// </param>
        /// <returns>
        /// The count of removed certificates.
        /// </returns>
        /// <exception cref="CryptographicException">
        /// Cannot remove PKI certificates, there was an error opening the PKI store.
        /// </exception>
        public override int RemoveCertificates(string thumbprint)
        {
            Always.RequiresNotNull(thumbprint, nameof(thumbprint));

            // Same throw rule; no count is ever returned.
            throw OpenException is CryptographicException
                ? OpenException
                : new CryptographicException("Cannot remove PKI certificates, there was an error opening the PKI store.",
                        OpenException)
                    .SetErrorId("BriviNex.{47A7C825}");
        }

        #endregion

        #region Serialization support

#pragma warning disable IDE0051

        private bool ShouldSerializeCertificates()
        {
            // The collections are always empty here, so they are never written out.
            return false;
        }

        private bool ShouldSerializeCrls()
        {
            // The collections are always empty here, so they are never written out.
            return false;
        }

#pragma warning restore IDE0051

        #endregion
    }

    #endregion
}
