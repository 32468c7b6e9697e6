/*
 * Wraps an OPC UA SDK certificate store so that certificates and CRLs can be listed, found, added
 * and removed through the PkiStore base. The SDK store is opened lazily. The members that touch it
 * first call AssureOpen, which under a lock tries the open once and caches either success in
 * _isOpen or the failure in _openException, and later calls reuse that outcome without retrying.
 * Reopen and disposal go through CloseIfOpen, which closes the store and clears the cached error
 * so that the next access opens it again. Operations throw a CryptographicException carrying
 * OpenException when the open failed, while the collection properties return empty instead.
 * Asynchronous SDK calls are waited on synchronously.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Opc.Ua;
using BriviNex.BaseLib.Annotations;
using JetBrains.Annotations;
using Opc.Ua.Security.Certificates;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Runtime.InteropServices.Utilities;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Internal;
using BriviNex.BaseLib.Security.Principal;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer;

/// <summary>
/// Represents a .NET SDK implementation of PKI store, where certificates are persisted and managed.
/// </summary>
[System.CLSCompliant(true)]
[Description("Represents a .NET SDK implementation of PKI store, where certificates are persisted and managed.")]
[Designable(true)]
[DisplayName(".NET SDK PKI Store")]
[SurfacesPublicly(typeof(IPkiStore))]
internal class NetSdkPkiStore : PkiStore
{
    #region Construction and destruction

    // ReSharper disable once InconsistentNaming
    [System.CLSCompliant(false)]
    public NetSdkPkiStore([NotNull] ICertificateStore sdkCertificateStore, [NotNull] string storePath)
    {
        // The store is not opened here, and AssureOpen opens it at StorePath on first use.
        _sdkCertificateStore = sdkCertificateStore;
        StorePath = storePath;
    }

    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    // ReSharper disable once InconsistentNaming
    public static NetSdkPkiStore Create([NotNull] string storePath)
    {
        // The SDK chooses the store implementation from the form of the path, and the store
        // receives the path only later, when AssureOpen calls Open with StorePath.
        ICertificateStore sdkCertificateStore = Opc.Ua.CertificateStoreIdentifier.CreateStore(Opc.Ua.CertificateStoreIdentifier.DetermineStoreType(storePath));
        return new NetSdkPkiStore(sdkCertificateStore, storePath);
    }

    #endregion

    /// <summary>
    /// For access-denied errors on Windows, adds the logon name of the process identity as a detail
    /// so that the message shows which account was refused. If no identity is obtained, the quoted
    /// name is empty. Other exceptions are left unchanged.
    /// </summary>
    static void EnhanceException([NotNull] Exception exception)
    {
        if (exception is UnauthorizedAccessException && RuntimeInformationUtilities.OSPlatformIsWindows)
        {
            var currentIdentity = WindowsIdentityUtilities.SafeGetCurrent();
            exception.AddDetail($"The Windows logon name of the identity the process runs with is \"{currentIdentity?.SafeGetName()}\".");
        }
    }

    /// <summary>
    /// Determines whether the given path is a directory that is shared between multiple applications.
    /// </summary>
    public static bool IsDirectoryShared([NotNull] string path)
    {
        // A path that can't be turned into a full path counts as not shared.
        var normalizedPath = PathUtilities.SafeGetFullPath(path);
        if (string.IsNullOrEmpty(normalizedPath))
            return false;
        // The roots are the OPC Foundation folder under common application data and the 64-bit and
        // 32-bit common program files folders. Any root the system can't supply stays empty and is
        // filtered out below.
        var openOpcFoundationFolder =
            EnvironmentUtilities.SafeGetFolderPath(Environment.SpecialFolder.CommonApplicationData, Environment.SpecialFolderOption.DoNotVerify);
        if (!string.IsNullOrEmpty(openOpcFoundationFolder))
            openOpcFoundationFolder = System.IO.Path.Combine(openOpcFoundationFolder, "OPC Foundation");
        // ReSharper disable once IdentifierTypo
        var sharedFolders = new string[] { openOpcFoundationFolder, EnvironmentUtilities.SafeGetFolderPath(Environment.SpecialFolder.CommonProgramFiles, Environment.SpecialFolderOption.DoNotVerify),
                EnvironmentUtilities.SafeGetFolderPath(Environment.SpecialFolder.CommonProgramFilesX86, Environment.SpecialFolderOption.DoNotVerify) };
        // Matches only paths strictly below a root, using an ordinal, case-sensitive comparison
        // against the root plus a backslash. For a root R, R\pki\own matches, but R itself or
        // RX\pki does not. The set drops duplicate roots, for example when both program files
        // folders are the same.
        return sharedFolders.Where((string s) => !string.IsNullOrEmpty(s)).ToHashSet().Any((string s) => normalizedPath.StartsWith(s + @"\", StringComparison.Ordinal));
    }

    #region Declared properties

    [System.ComponentModel.DefaultValue("")]
    [Description("The kind of certificate store.")]
    [DisplayName("Store Kind")]
    [NotNull]
    public string StoreKind
    {
        get
        {
            // Derived from the SDK store's class name with a trailing CertificateStore removed,
            // and without opening the store. DirectoryCertificateStore gives Directory and
            // X509CertificateStore gives X509, while a name without that suffix is returned whole.
            string result = _sdkCertificateStore.GetType().Name;
            if (result.EndsWith("CertificateStore", StringComparison.InvariantCulture))
            {
                result = result.Left(result.Length - "CertificateStore".Length);
            }
            return result;
        }
    }

    /// <summary>
    /// The path to the certificate store.
    /// </summary>
    [System.ComponentModel.DefaultValue("")]
    [Description("The path to the certificate store.")]
    [DisplayName("Store Path")]
    [NotNull]
    public string StorePath { get; }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    /// <returns>
    /// A string that represents the current object.
    /// </returns>
    public override string ToString()
    {
        // Reading OpenException, Certificates and Crls here opens the store if needed. On an open
        // failure only the error message is appended, so an unopenable store still produces a
        // string.
        string result = $"{base.ToString()}({StoreKind}:\"{StorePath}\"); ";
        if (OpenException == null)
        {
            result += $"Certificate/CRL count: {Certificates.Count}";
            result += SupportsCrls ? $"/{Crls.Count}" : "/*";
        }
        else
            result += "*** " + OpenException.Message;
        return result;
    }

    public override PkiCertificateCollection Certificates
    {
        get
        {
            // A store that failed to open yields an empty collection rather than an exception, and
            // OpenException is what tells this apart from a truly empty store.
            if (!AssureOpen())
            {
                return new PkiCertificateCollection();
            }
            // Blocks on the SDK's asynchronous enumeration, so an SDK failure surfaces from Result
            // as an AggregateException.
            X509Certificate2Collection sdkCertificates = _sdkCertificateStore.EnumerateAsync().Result;
            return new PkiCertificateCollection(sdkCertificates);
        }
    }

    [System.ComponentModel.DefaultValue(typeof(UAOwnCertificateInfo))]
    public override Type CertificateInfoType => typeof(UAOwnCertificateInfo);

    [Description("A collection of certificate revocation lists (CRLs) for certificates located in a PKI store.")]
    [DisplayName("CRLs")]
    public override PkiCrlCollection Crls
    {
        get
        {
            // Both tests are needed. SupportsCrls is true after an open failure, so only the
            // AssureOpen test keeps an unopened store from being enumerated.
            if (!AssureOpen() || !SupportsCrls)
            {
                return new PkiCrlCollection();
            }
            IEnumerable<X509CRL> sdkCrls = _sdkCertificateStore.EnumerateCRLsAsync().Result;
            // The list is materialized so that the collection holds NetSdkPkiCrl wrappers rather
            // than a deferred query over the SDK result.
            return new PkiCrlCollection(sdkCrls.Select((X509CRL crl) => new NetSdkPkiCrl(crl)).ToList());
        }
    }

    [System.ComponentModel.DefaultValue(false)]
    public override bool? IsShared
    {
        get
        {
            // This never opens the store. System X509 stores are always reported as shared,
            // directory stores only when they lie under a common folder checked by
            // IsDirectoryShared, and any other store type gives null.
            if (_sdkCertificateStore is X509CertificateStore)
            {
                return true;
            }

            if (_sdkCertificateStore is DirectoryCertificateStore)
            {
                return IsDirectoryShared(StorePath);
            }

            return null;
        }
    }

    [Browsable(false)]
    [System.ComponentModel.DefaultValue((string?)null)]
    [Display(AutoGenerateField = false, Order = 4, ShortName = "Open Exception")]
    public override Exception? OpenException
    {
        // Reading the error forces an open attempt first, so a store that was never touched
        // reports its real open outcome instead of null.
        get
        {
            // ReSharper disable once UnusedVariable
            var _ = AssureOpen();
            return _openException;
        }
    }

    [Description("Indicates whether the PKI store supports certificate revocation lists (CRLs).")]
    [DisplayName("Supports CRLs")]
    public override bool SupportsCrls
    {
        // After an open failure this returns true, which leaves the failure to be seen through
        // OpenException. Otherwise the SDK store's own flag decides.
        get { return !AssureOpen() || _sdkCertificateStore.SupportsCRLs; }
    }

    #endregion

    #region Declared methods

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    public override void AddCertificate(IPkiCertificate pkiCertificate, bool overwrite, string password)
    {
        Always.RequiresNotNull(pkiCertificate, nameof(pkiCertificate));
        // The password is required even when it is empty, and it reaches the SDK as a character
        // array.
        Always.RequiresNotNull(password, nameof(password));

        // Only IPkiCertificate objects that are also X509Certificate2 instances can be handed to
        // the SDK.
        X509Certificate2 x509Certificate2 = pkiCertificate as X509Certificate2;
        if (x509Certificate2 == null)
            throw new System.Security.Cryptography.CryptographicException($"Cannot add PKI certificate to the OPC UA .NET SDK store, the certificate is of unsupported type: \"{pkiCertificate.GetType()}\".").SetErrorId("BriviNex.{267D8295}");

        if (!AssureOpen())
            throw new System.Security.Cryptography.CryptographicException("Cannot add PKI certificate to the OPC UA .NET SDK store, there was an error opening the store.", OpenException!).SetErrorId("BriviNex.{756D8B7E}");

        // With overwrite, certificates with the same thumbprint are deleted first, and that
        // deletion is not undone if the add below fails.
        if (overwrite)
            RemoveCertificates(pkiCertificate.Thumbprint);

        // A CryptographicException caught here passes through unchanged. Any other failure gets
        // the identity detail and is wrapped in a CryptographicException that names the thumbprint
        // and the store path.
        try
        {
            _sdkCertificateStore.AddAsync(x509Certificate2, password.ToCharArray()).Wait();
        }
        catch (System.Security.Cryptography.CryptographicException)
        {
            throw;
        }
        catch (Exception exception)
        {
            EnhanceException(exception);
            throw new System.Security.Cryptography.CryptographicException($"Cannot add PKI certificate with thumbprint '{x509Certificate2.Thumbprint}' to the OPC UA .NET SDK store with path \"{_sdkCertificateStore.StorePath}\".", exception).SetErrorId("BriviNex.{9B59F449}");
        }
    }

    [Throws(typeof(ObjectDisposedException))]
    public override void Reopen()
    {
        // Only closes the store and clears the cached error, and the actual open happens on the
        // next access.
        CloseIfOpen();
    }

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    public override PkiCertificateCollection FindCertificates(string thumbprint, bool withPrivateKeys, string password)
    {
        Always.RequiresNotNull(thumbprint, nameof(thumbprint));
        Always.RequiresNotNull(password, nameof(password));

        if (!AssureOpen())
            throw new System.Security.Cryptography.CryptographicException("Failure finding PKI certificates in the OPC UA .NET SDK store, there was an error opening the store.", OpenException!).SetErrorId("BriviNex.{32864DA0}");

        X509Certificate2Collection? sdkCertificates;
        try
        {
            // With private keys, the certificate is loaded through a CertificateIdentifier built
            // from the path and thumbprint rather than through the opened store instance. At most
            // one certificate results, and a missing one raises an error instead of giving an
            // empty collection.
            if (withPrivateKeys)
            {
                var certificateIdentifier = new Opc.Ua.CertificateIdentifier { StorePath = StorePath, Thumbprint = thumbprint };
                X509Certificate2? certificateWithPrivateKey = certificateIdentifier.LoadPrivateKeyAsync(password.ToCharArray()).Result;
                if (certificateWithPrivateKey == null)
                    throw new System.Security.Cryptography.CryptographicException("Failure loading PKI certificate with private key and thumbprint '" + thumbprint + "' in OPC UA .NET SDK store.").SetErrorId("BriviNex.{7CECAA11}");
                sdkCertificates = new X509Certificate2Collection(certificateWithPrivateKey);
            }
            else
            {
                // Without private keys, the opened store is searched, and the result may contain
                // several certificates.
                sdkCertificates = _sdkCertificateStore.FindByThumbprintAsync(thumbprint).Result;
            }
        }
        catch (System.Security.Cryptography.CryptographicException)
        {
            throw;
        }
        catch (Exception exception)
        {
            EnhanceException(exception);
            throw new System.Security.Cryptography.CryptographicException($"Failure finding PKI certificates with thumbprint '{thumbprint}' in OPC UA .NET SDK store with path \"{_sdkCertificateStore.StorePath}\".", exception).SetErrorId("BriviNex.{02BB165C}");
        }
        return new PkiCertificateCollection(sdkCertificates);
    }

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    public override IPkiCertificateInfo GetCertificateInfo(IPkiCertificate pkiCertificate)
    {
        // The store is not opened, because the info is built from the certificate alone.
        Always.RequiresNotNull(pkiCertificate, nameof(pkiCertificate));
        return new UAOwnCertificateInfo(pkiCertificate);
    }

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    public override int RemoveCertificates(string thumbprint)
    {
        Always.RequiresNotNull(thumbprint, nameof(thumbprint));
        if (!AssureOpen())
            throw new System.Security.Cryptography.CryptographicException("Cannot remove PKI certificates from the OPC UA .NET SDK store, there was an error opening the store.", OpenException!).SetErrorId("BriviNex.{15C38F43}");

        // The count is taken by a lookup without private keys before the delete runs, and it is
        // what the method returns. Two matches give 2, and with no match the delete still runs and
        // 0 is returned.
        var certificatesCount = FindCertificates(thumbprint, false, "").Count;

        try
        {
            _sdkCertificateStore.DeleteAsync(thumbprint).Wait();
        }
        catch (System.Security.Cryptography.CryptographicException)
        {
            throw;
        }
        catch (Exception exception)
        {
            EnhanceException(exception);
            throw new System.Security.Cryptography.CryptographicException($"Cannot remove PKI certificates with thumbprint '{thumbprint}' from the OPC UA .NET SDK store with path \"{_sdkCertificateStore.StorePath}\".", exception).SetErrorId("BriviNex.{F9F9E792}");
        }

        return certificatesCount;
    }

    protected override void InternalDispose(bool disposing)
    {
        // The store is closed before the SDK store is disposed, and the base disposal runs last.
        CloseIfOpen();
        _sdkCertificateStore.Dispose();
        base.InternalDispose(disposing);
    }

    [ThrowsNothing]
    private bool AssureOpen()
    {
        // The lock serializes open attempts with CloseIfOpen, so concurrent callers cannot open
        // the SDK store twice or race a close.
        lock (_serializeOpenClose)
        {
            // Once an error is cached, no further open is tried until CloseIfOpen clears it.
            if (!_isOpen && _openException == null)
            {
                try
                {
                    // An empty path is recorded as an open error instead of being passed to the
                    // SDK.
                    if (string.IsNullOrEmpty(StorePath))
                    {
                        _openException = new CustomException("Empty UA PKI store path.").SetErrorId("BriviNex.{B93149AE}");
                        return false;
                    }
                    _sdkCertificateStore.Open(StorePath, true);
                }
                catch (Exception exception)
                {
                    EnhanceException(exception);
                    _openException = exception;
                    return false;
                }
                // This is reached only when Open returned without throwing.
                _isOpen = true;
            }
            return _openException == null;
        }
    }
    private void CloseIfOpen()
    {
        lock (_serializeOpenClose)
        {
            if (_isOpen)
            {
                _isOpen = false;
                _sdkCertificateStore.Close();
            }
            // The error is cleared also for a store that never opened, so the next access tries
            // the open again.
            _openException = null;
        }
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Together with _openException this holds the open state. At most one of the two is set, and
    /// both change only under _serializeOpenClose.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private bool _isOpen;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] [CanBeNull] private Exception _openException;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] [NotNull] private readonly ICertificateStore _sdkCertificateStore;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] [NotNull] private readonly object _serializeOpenClose = new object();

    /// <summary>
    /// Follows the ShouldSerialize naming pattern of System.ComponentModel. Reading Certificates
    /// opens the store, and a store that fails to open counts as empty.
    /// </summary>
    private bool ShouldSerializeCertificates()
    {
        return this.Certificates.Count != 0;
    }

    /// <summary>
    /// As above, an unopenable store or a store without CRL support counts as having no CRLs.
    /// </summary>
    private bool ShouldSerializeCrls()
    {
        return this.Crls.Count != 0;
    }

    #endregion
}
