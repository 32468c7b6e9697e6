/*
 * Pairs an SDK revoked-certificate entry with the issuer of the CRL it came from, and exposes its
 * serial number and revocation date.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using Opc.Ua.Security.Certificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer;

/// <summary>
/// A .NET SDK implementation of an <see cref="IPkiCrlEntry"/>.
/// </summary>
[SurfacesPublicly(typeof(IPkiCrlEntry))]
internal class NetSdkPkiCrlEntry: IPkiCrlEntry
{
    [NotNull] private readonly RevokedCertificate _sdkRevokedCertificate;

    public NetSdkPkiCrlEntry([NotNull] string certificateIssuer, [NotNull] RevokedCertificate sdkRevokedCertificate)
    {
        CertificateIssuer = certificateIssuer;
        _sdkRevokedCertificate = sdkRevokedCertificate;
    }

    public string CertificateIssuer { get;  }

    /// <summary>
    /// The value is converted with ToLocalTime on each read, which leaves a date whose Kind is
    /// already Local unchanged.
    /// </summary>
    public System.DateTime RevocationDate => _sdkRevokedCertificate.RevocationDate.ToLocalTime();

    public string SerialNumber => _sdkRevokedCertificate.SerialNumber;
}
