using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Internal;

namespace BriviNex.CommandLine.Start;

/// <summary>
/// A PKI store kept in a directory: each certificate is a file named by its thumbprint, "*.der" for the certificate,
/// and beside it "*.pfx" for the certificate with its private key, so that the store lists it without the key's password.
/// </summary>
internal class DirectoryPkiStore : PkiStore
{
    private const string CertificateExtension = ".der";
    private const string PrivateKeyExtension = ".pfx";

    /// <summary>
    /// Creates a store in the specified directory; the directory is created when a certificate is first added.
    /// </summary>
    public DirectoryPkiStore(string directory)
    {
        Always.RequiresNotNull(directory, nameof(directory));

        Directory = directory;
    }

    /// <summary>
    /// Gets the directory of the store.
    /// </summary>
    public string Directory { get; }

    /// <inheritdoc />
    public override PkiCertificateCollection Certificates =>
        new(FilesOf("*").Select(Path.GetFileNameWithoutExtension).Distinct(StringComparer.OrdinalIgnoreCase)
            .SelectMany(thumbprint => FindCertificates(thumbprint, false, "")));

    /// <inheritdoc />
    public override PkiCrlCollection Crls => new();

    /// <inheritdoc />
    public override bool? IsShared => false;

    /// <inheritdoc />
    public override void AddCertificate(IPkiCertificate pkiCertificate, bool overwrite, string? password)
    {
        Always.RequiresNotNull(pkiCertificate, nameof(pkiCertificate));

        if (!(pkiCertificate is X509Certificate2 certificate))
            throw new CryptographicException($"Cannot add PKI certificate of unsupported type \"{pkiCertificate.GetType()}\".");
        if (FilesOf(certificate.Thumbprint).Any())
        {
            if (!overwrite)
                throw new CryptographicException($"The PKI store already contains a certificate with thumbprint '{certificate.Thumbprint}'.");
            RemoveCertificates(certificate.Thumbprint);
        }

        System.IO.Directory.CreateDirectory(Directory);
        File.WriteAllBytes(PathOf(certificate.Thumbprint, CertificateExtension), certificate.RawData);
        if (certificate.HasPrivateKey)
            File.WriteAllBytes(PathOf(certificate.Thumbprint, PrivateKeyExtension), certificate.Export(X509ContentType.Pfx, password ?? ""));
    }

    /// <inheritdoc />
    public override PkiCertificateCollection FindCertificates(string thumbprint, bool withPrivateKeys, string? password)
    {
        Always.RequiresNotNull(thumbprint, nameof(thumbprint));

        var certificatePath = PathOf(thumbprint, CertificateExtension);
        if (!withPrivateKeys && File.Exists(certificatePath))
            return new PkiCertificateCollection(new PkiCertificate(File.ReadAllBytes(certificatePath)));

        var privateKeyPath = PathOf(thumbprint, PrivateKeyExtension);
        if (File.Exists(privateKeyPath))
        {
            var certificate = new PkiCertificate(File.ReadAllBytes(privateKeyPath), password ?? "");
            // Without private keys, only the certificate itself is handed out.
            return new PkiCertificateCollection(withPrivateKeys ? certificate : new PkiCertificate(certificate.RawData));
        }
        return new PkiCertificateCollection();
    }

    /// <inheritdoc />
    public override int RemoveCertificates(string thumbprint)
    {
        Always.RequiresNotNull(thumbprint, nameof(thumbprint));

        var paths = FilesOf(thumbprint).ToList();
        paths.ForEach(File.Delete);
        return paths.Count;
    }

    /// <inheritdoc />
    public override void Reopen()
    {
    }

    /// <inheritdoc />
    public override string ToString() => $"{base.ToString()}(\"{Directory}\")";

    private string[] FilesOf(string thumbprint) =>
        System.IO.Directory.Exists(Directory)
            ? System.IO.Directory.GetFiles(Directory, thumbprint.ToUpperInvariant() + ".*")
                .Where(path => Path.GetExtension(path) is CertificateExtension or PrivateKeyExtension).ToArray()
            : new string[0];

    private string PathOf(string thumbprint, string extension) => Path.Combine(Directory, thumbprint.ToUpperInvariant() + extension);
}
