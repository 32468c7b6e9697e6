using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates;

/// <summary>
/// Represents an X.509 certificate revocation list.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
public interface IPkiCrl : IDisposable
{
    /// <summary>
    /// Gets the name of the certificate authority that issued the CRL.
    /// </summary>
    /// <exception cref="CryptographicException">
    /// A Microsoft Cryptographic API (CAPI) function call failed.
    /// For information on troubleshooting, see Troubleshooting Errors.
    /// </exception>
    [Display(AutoGenerateField = true, Order = 110, ShortName = "Issuer")]
    [DisplayName("Issuer")]
    [Description("Gets the name of the certificate authority that issued the CRL.")]
    [NotNull]
    [Throws(typeof(CryptographicException))]
    string Issuer { get; }

    /// <summary>
    /// The date by which the next CRL will become available.
    /// </summary>
    /// <exception cref="CryptographicException">
    /// A Microsoft Cryptographic API (CAPI) function call failed.
    /// For information on troubleshooting, see Troubleshooting Errors.
    /// </exception>
    [Display(AutoGenerateField = true, Order = 130, ShortName = "Next Update")]
    [DisplayName("Next Update")]
    [Description("The date by which the next CRL will become available.")]
    [Throws(typeof(CryptographicException))]
    DateTime NextUpdate { get; }

    /// <summary>
    /// Gets the raw data of a CRL.
    /// </summary>
    /// <exception cref="CryptographicException">
    /// A Microsoft Cryptographic API (CAPI) function call failed.
    /// For information on troubleshooting, see Troubleshooting Errors.
    /// </exception>
    [Display(AutoGenerateField = false, Order = 140, ShortName = "Raw Data")]
    [DisplayName("Raw Data")]
    [Description("Gets the raw data of a CRL.")]
    [NotNull]
    [Throws(typeof(CryptographicException))]
    byte[] RawData { get; }

    /// <exception cref="CryptographicException">
    /// A Microsoft Cryptographic API (CAPI) function call failed.
    /// For information on troubleshooting, see Troubleshooting Errors.
    /// </exception>
    [NotNull]
    [ItemNotNull]
    [DisplayName("Revoked Certificates")]
    [Throws(typeof(CryptographicException))]
    PkiCrlEntryCollection RevokedCertificates { get; }

    /// <summary>
    /// The issue date of this CRL.
    /// </summary>
    /// <exception cref="CryptographicException">
    /// A Microsoft Cryptographic API (CAPI) function call failed.
    /// For information on troubleshooting, see Troubleshooting Errors.
    /// </exception>
    [Display(AutoGenerateField = true, Order = 120, ShortName = "This Update")]
    [DisplayName("This Update")]
    [Description("The issue date of this CRL.")]
    [Throws(typeof(CryptographicException))]
    DateTime ThisUpdate { get; }
}
