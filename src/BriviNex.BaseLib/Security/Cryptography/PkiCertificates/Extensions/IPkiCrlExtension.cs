using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security.Cryptography.Utilities;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions;

/// <summary>
/// <see cref="IPkiCrl"/> extensions.
/// </summary>
/// <completionlist cref="IPkiCrlExtension"/>
[ComVisible(false)]
public static class IPkiCrlExtension
{
    /// <summary>
    /// Safely gets the <see cref="IPkiCrl.Issuer"/> property.
    /// </summary>
    /// <param name="pkiCrl">The PKI CRL.</param>
    /// <returns>
    /// The value of the <see cref="IPkiCrl.Issuer"/> property.
    /// </returns>
    /// <remarks>
    /// <para>
    /// This method reports any cryptographic error by deferring the handling to a IApplicationErrorHandler instance.
    /// </para>
    /// </remarks>
    [CanBeNull]
    public static string? SafeGetIssuer([NotNull] this IPkiCrl pkiCrl)
    {
        // The Always check is what enforces non-null in release builds, because Debug.Assert is
        // removed there.
        Debug.Assert(pkiCrl is not null);

        Always.RequiresNotNull(pkiCrl);

        // The cast to string? makes the helper infer a nullable result, so a failed read can
        // surface as null under the CanBeNull contract.
        return CryptographyUtilities.SafeCryptographicFunction(
            () => (string?)pkiCrl.Issuer);
    }

    /// <summary>
    /// Safely gets the <see cref="IPkiCrl.NextUpdate"/> property.
    /// </summary>
    /// <param name="pkiCrl">The PKI CRL.</param>
    /// <returns>
    /// The value of the <see cref="IPkiCrl.NextUpdate"/> property.
    /// </returns>
    /// <remarks>
    /// <para>
    /// This method reports any cryptographic error by deferring the handling to a IApplicationErrorHandler instance.
    /// </para>
    /// </remarks>
    public static DateTime SafeGetNextUpdate([NotNull] this IPkiCrl pkiCrl)
    {
        Debug.Assert(pkiCrl is not null);

        Always.RequiresNotNull(pkiCrl);

        // DateTime is a value type, so on a handled error the result cannot be null; callers
        // cannot use null to tell a failed read from a real date.
        return CryptographyUtilities.SafeCryptographicFunction(
            () => pkiCrl.NextUpdate);
    }

    /// <summary>
    /// Safely gets the <see cref="IPkiCrl.RawData"/> property.
    /// </summary>
    /// <param name="pkiCrl">The PKI CRL.</param>
    /// <returns>
    /// The value of the <see cref="IPkiCrl.RawData"/> property.
    /// </returns>
    /// <remarks>
    /// <para>
    /// This method reports any cryptographic error by deferring the handling to a IApplicationErrorHandler instance.
    /// </para>
    /// </remarks>
    [CanBeNull]
    public static byte[]? SafeGetRawData([NotNull] this IPkiCrl pkiCrl)
    {
        Debug.Assert(pkiCrl is not null);

        Always.RequiresNotNull(pkiCrl);

        // The array comes straight from RawData, so whether it is shared or a fresh copy depends
        // on the IPkiCrl implementation; callers should not change it.
        return CryptographyUtilities.SafeCryptographicFunction(
            () => pkiCrl.RawData);
    }

    /// <summary>
    /// Safely gets the <see cref="IPkiCrl.RevokedCertificates"/> property.
    /// </summary>
    /// <param name="pkiCrl">The PKI CRL.</param>
    /// <returns>
    /// The value of the <see cref="IPkiCrl.RevokedCertificates"/> property.
    /// </returns>
    /// <remarks>
    /// <para>
    /// This method reports any cryptographic error by deferring the handling to a IApplicationErrorHandler instance.
    /// </para>
    /// </remarks>
    [CanBeNull, ItemNotNull]
    public static PkiCrlEntryCollection? SafeGetRevokedCertificates([NotNull] this IPkiCrl pkiCrl)
    {
        Debug.Assert(pkiCrl is not null);

        Always.RequiresNotNull(pkiCrl);
        
        // The CanBeNull and ItemNotNull attributes mean the collection itself may be null but its
        // entries may not.
        return CryptographyUtilities.SafeCryptographicFunction(
            () => pkiCrl.RevokedCertificates);
    }

    /// <summary>
    /// Safely gets the <see cref="IPkiCrl.ThisUpdate"/> property.
    /// </summary>
    /// <param name="pkiCrl">The PKI CRL.</param>
    /// <returns>
    /// The value of the <see cref="IPkiCrl.ThisUpdate"/> property.
    /// </returns>
    /// <remarks>
    /// <para>
    /// This method reports any cryptographic error by deferring the handling to a IApplicationErrorHandler instance.
    /// </para>
    /// </remarks>
    public static DateTime SafeGetThisUpdate([NotNull] this IPkiCrl pkiCrl)
    {
        Debug.Assert(pkiCrl is not null);

        Always.RequiresNotNull(pkiCrl);

        // As with NextUpdate, the DateTime result cannot be null, so a handled error is not
        // visible from the returned value alone.
        return CryptographyUtilities.SafeCryptographicFunction(
            () => pkiCrl.ThisUpdate);
    }
}
