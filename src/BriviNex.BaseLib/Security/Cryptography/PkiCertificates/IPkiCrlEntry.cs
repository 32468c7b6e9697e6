using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates;

/// <summary>
/// Represents information about a revoked certificate in a certificate revocation list (CRL).
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
public interface IPkiCrlEntry
{
    /// <summary>
    /// The name of the certificate issuer for the certificate referred to by this CRL entry.
    /// </summary>
    [Description("The name of the certificate issuer for the certificate referred to by this CRL entry.")]
    [DisplayName("Certificate Issuer")]
    [NotNull]
    [Throws(typeof(CryptographicException))]
    string CertificateIssuer
    {
        // Reading the issuer can throw CryptographicException when the entry cannot be decoded, so
        // callers listing many entries should expect one bad entry to fail on its own.
        get;
    }

    /// <summary>
    /// The date in local time when the certificate was revoked.
    /// </summary>
    [Description("The date in local time when the certificate was revoked.")]
    [DisplayName("Revocation Date")]
    [Throws(typeof(CryptographicException))]
    DateTime RevocationDate
    {
        // The value is in local time, so compare it only with other local times; comparing it with
        // UTC values shifts the result by the machine's offset.
        get;
    }

    /// <summary>
    /// The serial number of the revoked certificate as a big-endian hexadecimal string.
    /// </summary>
    [Description("The serial number of the revoked certificate as a big-endian hexadecimal string.")]
    [DisplayName("Serial Number")]
    [NotNull]
    [Throws(typeof(CryptographicException))]
    string SerialNumber
    {
        // The serial number is big-endian hexadecimal, so compare it with serials in the same byte
        // order and case.
        get;
    }
}
