/*
 * Adapts an OPC UA SDK certificate store, chosen from a path, to the toolkit's PkiStore. The SDK
 * store is opened lazily on first use by AssureOpen. If that first attempt fails, the exception is
 * stored and later calls never retry. Read members such as Certificates and Crls return empty
 * collections when the store cannot be opened. Members that modify or search the store throw
 * CryptographicException instead. The SDK's asynchronous calls are waited on synchronously, and
 * the store is closed and disposed under the same lock that guards opening.
 */
namespace BriviNex.EasyOpc.UA.Toolkit.Client
{
    #region Using Directives

    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Diagnostics;
    using System.Linq;

    using JetBrains.Annotations;
    using Opc.Ua;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Diagnostics;
    using BriviNex.BaseLib.Extensions.Internal;
    using BriviNex.BaseLib.Portable;
    using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
    using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Internal;

    #endregion

    [CLSCompliant(true)]
    internal class NetSdkPkiStore : PkiStore
    {
        #region Private Fields

        /// <summary>
        /// Set only after Open succeeds, and cleared again when the store is disposed.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isOpen;
        /// <summary>
        /// Holds the first open failure, including an empty path. While it is non-null, AssureOpen
        /// returns false without trying again.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Exception _openException;
        /// <summary>
        /// The SDK store through which all listing, adding, finding and deleting is done.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private readonly ICertificateStore _sdkCertificateStore;
        /// <summary>
        /// Serializes the open in AssureOpen against the close in Dispose.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly object _serializeOpenClose = new object();

        #endregion

        #region Constructor

        [CLSCompliant(false)]
        public NetSdkPkiStore([NotNull] ICertificateStore sdkCertificateStore, [NotNull] string storePath)
        {
            _sdkCertificateStore = sdkCertificateStore;
            StorePath = storePath;
        }

        #endregion

        #region Factory Method

        [NotNull, Throws(typeof(ArgumentNullException))]
        public static NetSdkPkiStore Create([NotNull] string storePath)
        {
            // The SDK derives the store type from the path's form, and the matching empty store
            // object is created here. Nothing is opened until first use.
            var storeType = CertificateStoreIdentifier.DetermineStoreType(storePath);
            var sdkCertificateStore = CertificateStoreIdentifier.CreateStore(storeType);
            return new NetSdkPkiStore(sdkCertificateStore, storePath);
        }

        #endregion

        #region Public Properties

        [NotNull]
        public string StoreKind
        {
            get
            {
                // Derives a short kind from the SDK store's type name. For example, a type named
                // DirectoryCertificateStore (25 characters) loses its 16-character suffix and
                // yields "Directory". Names without the suffix are returned whole.
                string result = _sdkCertificateStore.GetType().Name;
                if (result.EndsWith("CertificateStore", StringComparison.InvariantCulture))
                {
                    result = result.Left(result.Length - "CertificateStore".Length);
                }
                return result;
            }
        }

        [NotNull]
        public string StorePath { get; }

        #endregion

        public override string ToString()
        {
            string result = base.ToString() + "(" + StoreKind + ":\"" + StorePath + "\"); ";
            // Reading Certificates here may be the first access, so ToString can trigger the lazy
            // open. If that open fails, the counts print as zero.
            if (OpenException == null)
            {
                result += $"Certificate/CRL count: {Certificates.Count}";
                result += SupportsCrls ? $"/{Crls.Count}" : "/*";
            }
            else
            {
                result += "*** " + OpenException.Message;
            }
            return result;
        }

        public override PkiCertificateCollection Certificates
        {
            get
            {
                // Blocks on the SDK's asynchronous enumeration. A store that cannot be opened
                // yields an empty collection rather than an exception.
                return AssureOpen() ? new PkiCertificateCollection(_sdkCertificateStore.Enumerate().Result) : new PkiCertificateCollection();
            }
        }

        public override Type CertificateInfoType => typeof(UAInstanceCertificateInfo);

        public override PkiCrlCollection Crls
        {
            get
            {
                if ((!AssureOpen()) || !SupportsCrls)
                {
                    return new PkiCrlCollection();
                }

                // Each SDK CRL is wrapped in a NetSdkPkiCrl, and the resulting list is
                // materialized before the collection is built.
                return new PkiCrlCollection(_sdkCertificateStore.EnumerateCRLs().Result.Select(crl => new NetSdkPkiCrl(crl)).ToList());
            }
        }

        [Browsable(false), Display(AutoGenerateField = false, Order = 4, ShortName = "Open Exception")]
        public override Exception OpenException => _openException;

        /// <summary>
        /// Reports true when the store cannot be opened. Crls then still returns an empty
        /// collection.
        /// </summary>
        public override bool SupportsCrls => !AssureOpen() || _sdkCertificateStore.SupportsCRLs;

        public override void AddCertificate(IPkiCertificate pkiCertificate, string password, bool overwrite)
        {
            // Only certificates that are themselves X509Certificate2 instances can be handed to
            // the SDK store. Any other type is rejected below.
            var x509Certificate2 = pkiCertificate as System.Security.Cryptography.X509Certificates.X509Certificate2;
            if (x509Certificate2 == null)
            {
                throw new System.Security.Cryptography.CryptographicException($@"Cannot add PKI certificate to the OPC UA .NET SDK store, the certificate is of unsupported type: ""{pkiCertificate.GetType()}"".");
            }
            if (!AssureOpen())
            {
                throw new System.Security.Cryptography.CryptographicException("Cannot add PKI certificate to the OPC UA .NET SDK store, there was an error opening the store.", OpenException);
            }

            // Overwriting deletes every entry with the same thumbprint first, so the add does not
            // meet an existing copy.
            if (overwrite)
            {
                RemoveCertificates(pkiCertificate.Thumbprint);
            }

            try
            {
                // Wait reports task failures as AggregateException, so those are wrapped by the
                // general catch. Only a CryptographicException thrown directly passes through
                // unchanged.
                _sdkCertificateStore.Add(x509Certificate2, password).Wait();
            }
            catch (System.Security.Cryptography.CryptographicException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new System.Security.Cryptography.CryptographicException("Cannot add PKI certificate to the OPC UA .NET SDK store.", exception);
            }
        }

        public override PkiCertificateCollection FindCertificates(string thumbprint, string password, bool withPrivateKeys)
        {
            if (!AssureOpen())
            {
                throw new System.Security.Cryptography.CryptographicException("Failure finding PKI certificates in the OPC UA .NET SDK store, there was an error opening the store.", OpenException);
            }

            try
            {
                System.Security.Cryptography.X509Certificates.X509Certificate2Collection x509Certificate2Collection;
                // With private keys, the lookup goes through a CertificateIdentifier built from
                // the path and thumbprint instead of the open store object. It yields at most one
                // certificate, and finding none is an error. Without private keys, an empty
                // collection is a valid result.
                if (withPrivateKeys)
                {
                    var certificateIdentifier = new CertificateIdentifier{StorePath = StorePath, Thumbprint = thumbprint};
                    System.Security.Cryptography.X509Certificates.X509Certificate2 x509Certificate2 = certificateIdentifier.LoadPrivateKey(password).Result;
                    if (x509Certificate2 == null)
                    {
                        // Being thrown inside the try, this exception is rethrown unchanged by the
                        // first catch and is not wrapped again.
                        throw new System.Security.Cryptography.CryptographicException("Failure loading PKI certificate with private key and thumbprint '" + thumbprint + "' in OPC UA .NET SDK store.");
                    }
                    x509Certificate2Collection = new System.Security.Cryptography.X509Certificates.X509Certificate2Collection(x509Certificate2);
                }
                else
                {
                    x509Certificate2Collection = _sdkCertificateStore.FindByThumbprint(thumbprint).Result;
                }

                return new PkiCertificateCollection(x509Certificate2Collection);
            }
            catch (System.Security.Cryptography.CryptographicException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new System.Security.Cryptography.CryptographicException("Failure finding PKI certificates with thumbprint '" + thumbprint + "' in OPC UA .NET SDK store.", exception);
            }
        }

        public override PkiCertificateInfo GetCertificateInfo(IPkiCertificate pkiCertificate)
        {
            return new UAInstanceCertificateInfo(pkiCertificate);
        }

        public override int RemoveCertificates(string thumbprint)
        {
            if (!AssureOpen())
            {
                throw new System.Security.Cryptography.CryptographicException("Cannot remove PKI certificates from the OPC UA .NET SDK store, there was an error opening the store.", OpenException);
            }

            // The returned count is measured by a search without private keys before deleting, so
            // it is the number of matches found, not a figure reported by Delete.
            int result = FindCertificates(thumbprint, "", false).Count;

            try
            {
                _sdkCertificateStore.Delete(thumbprint).Wait();
            }
            catch (System.Security.Cryptography.CryptographicException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new System.Security.Cryptography.CryptographicException("Cannot remove PKI certificates with thumbprint '" + thumbprint + "' from the OPC UA .NET SDK store.", exception);
            }

            return result;
        }

        protected override void Dispose(bool disposing)
        {
            // Closing under the lock keeps it from interleaving with an open in progress. Close is
            // called only if an open actually succeeded.
            lock (_serializeOpenClose)
            {
                if (_isOpen)
                {
                    _isOpen = false;
                    _sdkCertificateStore.Close();
                }
            }
            // Has to be after the above code
            _sdkCertificateStore.Dispose();

            // The base class is disposed last, after the SDK store is released.
            base.Dispose(disposing);
        }

        private bool AssureOpen()
        {
            lock (_serializeOpenClose)
            {
                // An open is attempted at most once until it succeeds, because a recorded failure
                // blocks every later attempt.
                if ((!_isOpen) && (OpenException == null))
                {
                    try
                    {
                        // An empty or null path is recorded as a failure without asking the SDK to
                        // open anything.
                        if (string.IsNullOrEmpty(StorePath))
                        {
                            _openException = new CustomException("Empty UA PKI store path.");

                            return false;
                        }

                        _sdkCertificateStore.Open(StorePath, true);
                    }
                    catch (Exception exception)
                    {
                        _openException = exception;
                        return false;
                    }

                    _isOpen = true;
                }
                // True only when the store is open and no failure has been recorded.
                return OpenException == null;
            }
        }
    }
}
