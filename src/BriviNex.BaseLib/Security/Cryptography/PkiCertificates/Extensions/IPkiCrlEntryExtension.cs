using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security.Cryptography.Utilities;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions;

/// <summary>
/// <see cref="IPkiCrlEntry"/> extensions.
/// </summary>
/// <completionlist cref="IPkiCrlEntryExtension"/>
[ComVisible(false)]
public static class IPkiCrlEntryExtension
{
    /// <summary>
    /// Safely gets the <see cref="IPkiCrlEntry.CertificateIssuer"/> property.
    /// </summary>
    /// <param name="pkiCrlEntry">The PKI CRL entry.</param>
    /// <returns>
    /// The value of the <see cref="IPkiCrlEntry.CertificateIssuer"/> property.
    /// </returns>
    /// <remarks>
    /// <para>
    /// This method reports any cryptographic error by deferring the handling to a IApplicationErrorHandler instance.
    /// </para>
    /// </remarks>
    [CanBeNull]
    public static string? SafeGetCertificateIssuer([NotNull] this IPkiCrlEntry pkiCrlEntry)
    {
        // The debug assert and the Always check guard the same rule; only the second one runs in
        // release builds.
        Debug.Assert(pkiCrlEntry is not null);

        Always.RequiresNotNull(pkiCrlEntry);

        // The cast to string? selects the nullable instantiation of the generic helper, so the
        // result type stays string? to match the CanBeNull contract.
        return CryptographyUtilities.SafeCryptographicFunction(
            () => (string?)pkiCrlEntry.CertificateIssuer);
    }

    /// <summary>
    /// Safely gets the <see cref="IPkiCrlEntry.RevocationDate"/> property.
    /// </summary>
    /// <param name="pkiCrlEntry">The PKI CRL entry.</param>
    /// <returns>
    /// The value of the <see cref="IPkiCrlEntry.RevocationDate"/> property.
    /// </returns>
    /// <remarks>
    /// <para>
    /// This method reports any cryptographic error by deferring the handling to a IApplicationErrorHandler instance.
    /// </para>
    /// </remarks>
    public static DateTime SafeGetRevocationDate([NotNull] this IPkiCrlEntry pkiCrlEntry)
    {
        Debug.Assert(pkiCrlEntry is not null);

        Always.RequiresNotNull(pkiCrlEntry);

        // Only the read runs inside the helper. The null check above is outside it, so a null
        // argument still throws to the caller rather than going to the error handler.
        return CryptographyUtilities.SafeCryptographicFunction(
            () => pkiCrlEntry.RevocationDate);
    }

    /// <summary>
    /// Safely gets the <see cref="IPkiCrlEntry.SerialNumber"/> property.
    /// </summary>
    /// <param name="pkiCrlEntry">The PKI CRL entry.</param>
    /// <returns>
    /// The value of the <see cref="IPkiCrlEntry.SerialNumber"/> property.
    /// </returns>
    /// <remarks>
    /// <para>
    /// This method reports any cryptographic error by deferring the handling to a IApplicationErrorHandler instance.
    /// </para>
    /// </remarks>
    [CanBeNull]
    public static string? SafeGetSerialNumber([NotNull] this IPkiCrlEntry pkiCrlEntry)
    {
        Debug.Assert(pkiCrlEntry is not null);

        Always.RequiresNotNull(pkiCrlEntry);

        // The cast to string? keeps the generic result nullable, the same as for
        // CertificateIssuer.
        return CryptographyUtilities.SafeCryptographicFunction(
            () => (string?)pkiCrlEntry.SerialNumber);
    }
}
