using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates;

/// <summary>
/// Represents certificate revocation list (CRL) information for a PKI certificate.
/// </summary>
[ComVisible(false)]
public interface IPkiCrlInfo
{
    /// <summary>
    /// A PKI Certificate Revocation List (CRL). A CRL is a time-stamped list identifying revoked certificates.
    /// </summary>
    [Description("A PKI Certificate Revocation List (CRL). A CRL is a time-stamped list identifying revoked certificates.")]
    [DisplayName("CRL")]
    [NotNull]
    IPkiCrl Crl
    {
        // Never null, whereas Issuer and RawDataString may be null, so code that shows the info
        // should check those two before use.
        get;
    }

    /// <summary>
    /// Gets the name of the certificate authority that issued the CRL.
    /// </summary>
    [Description("Gets the name of the certificate authority that issued the CRL.")]
    [DisplayName("Issuer")]
    [CanBeNull]
    string Issuer
    {
        get;
    }

    /// <summary>
    /// The date by which the next CRL will become available.
    /// </summary>
    [Description("The date by which the next CRL will become available.")]
    [DisplayName("Next Update")]
    DateTime NextUpdate
    {
        // NextUpdate and ThisUpdate are plain DateTime values with no time zone stated here, so do
        // not assume they use the same kind as IPkiCrlEntry.RevocationDate.
        get;
    }

    /// <summary>
    /// Gets the raw data string of a CRL.
    /// </summary>
    [Description("Gets the raw data string of a CRL.")]
    [DisplayName("Raw Data String")]
    [CanBeNull]
    string RawDataString
    {
        get;
    }

    /// <summary>
    /// The set of revoked certificates.
    /// </summary>
    [Description("The set of revoked certificates.")]
    [DisplayName("Revoked Certificates")]
    [CanBeNull]
    [ItemNotNull]
    PkiCrlEntryCollection RevokedCertificates
    {
        // May be null even though its elements are never null, so treat null as "no list
        // available" and do not assume it means zero revocations.
        get;
    }

    /// <summary>
    /// The issue date of this CRL.
    /// </summary>
    [Description("The issue date of this CRL.")]
    [DisplayName("This Update")]
    DateTime ThisUpdate
    {
        get;
    }
}
