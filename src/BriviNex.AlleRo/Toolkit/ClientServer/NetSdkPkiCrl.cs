/*
 * Adapts an OPC UA SDK X509CRL to IPkiCrl by reading the issuer, update times, raw bytes and
 * revoked entries from the wrapped object on each access.
 */
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using Opc.Ua.Security.Certificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer;

/// <summary>
/// A .NET SDK implementation of an <see cref="IPkiCrl"/>.
/// </summary>
[SurfacesPublicly(typeof(IPkiCrl))]
internal class NetSdkPkiCrl: IPkiCrl
{
    [NotNull] private readonly X509CRL _sdkX509Crl;

    public NetSdkPkiCrl([NotNull] X509CRL sdkX509Crl)
    {
        _sdkX509Crl = sdkX509Crl;
    }

    public string Issuer => _sdkX509Crl.Issuer;

    public System.DateTime NextUpdate => _sdkX509Crl.NextUpdate;

    public byte[] RawData => _sdkX509Crl.RawData;

    /// <summary>
    /// A new collection is built on every read, and each revoked certificate is paired with this
    /// CRL's Issuer.
    /// </summary>
    public PkiCrlEntryCollection RevokedCertificates => new PkiCrlEntryCollection(_sdkX509Crl.RevokedCertificates.Select((RevokedCertificate certificate) => new NetSdkPkiCrlEntry(Issuer, certificate)));

    public System.DateTime ThisUpdate => _sdkX509Crl.ThisUpdate;

    /// <summary>
    /// Dispose does nothing, and the wrapped CRL is not released here.
    /// </summary>
    public void Dispose()
    {
    }
}
