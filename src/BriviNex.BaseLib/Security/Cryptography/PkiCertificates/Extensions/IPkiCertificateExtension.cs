using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Security.Cryptography.Extensions;
using BriviNex.BaseLib.Security.Cryptography.Utilities;
using BriviNex.BaseLib.Security.Cryptography.X509Certificates.Extensions;
using BriviNex.BaseLib.Text.Extensions;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions;

[ComVisible(false)]
public static class IPkiCertificateExtension
{
    /// <summary>
    ///     Exports this PKI certificate to a file.
    /// </summary>
    /// <param name="pkiCertificate">
    ///     The PKI certificate. Must not be null.
    /// </param>
    /// <param name="path">
    ///     The file path.
    /// </param>
    /// <param name="pkiFileFormat">
    ///     Determines whether the exported file shall include the private key too. For legacy reasons, its name is
    ///     <c>PkiFileFormat</c> instead of the official <c>PkiArtifactFormat</c>.
    /// </param>
    /// <param name="password">
    ///     The password. If <c>null</c> or empty, no protection (encryption/password) is applied.
    /// </param>
    /// <returns>
    ///     If successful, returns <c>null</c>. Otherwise, returns a description of the failure (an exception).
    /// </returns>
    [CanBeNull]
    public static Exception? ExportToFile([NotNull] this IPkiCertificate pkiCertificate, [NotNull] string path,
        PkiFileFormat pkiFileFormat, [NotNull] string password)
    {
        Always.RequiresNotNull(pkiCertificate);
        Always.RequiresNotNull(path);
        Always.RequiresNotNull(password);

        // Export works only on X509Certificate instances; any other IPkiCertificate implementation
        // gets an error returned instead of a thrown exception.
        if (pkiCertificate is not X509Certificate x509Certificate)
        {
            // Cannot export X509 certificate...
            var customException = new CustomException("Cannot export PKI certificate to file, it is not an X509 certificate.");
            // Failures are reported through the return value, so callers must check for a non-null
            // result rather than catch.
            return customException.SetErrorId("BriviNex.{3B621144}");
        }

        // Any failure from the X509 export is passed back unchanged as the return value; null
        // means the file was written.
        Exception? exception = x509Certificate.ExportToFile(path, pkiFileFormat, password);
        return exception;
    }

    /// <summary>
    ///     Gets a list of OID's that indicate to what this certificate can be used; good for informational display.
    /// </summary>
    /// <returns>
    ///     List of OID's.
    /// </returns>
    /// <exception cref="ArgumentNullException">
    ///     <paramref name="pkiCertificate"/> is <c>null</c>.
    /// </exception>
    /// <exception cref="CryptographicException">
    ///     Could not decode some of the extensions.
    /// </exception>
    [ElementsNotNull, NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(CryptographicException))]
    public static OidCollection GetEnhancedKeyUsages([NotNull] this IPkiCertificate pkiCertificate)
    {
        // PassThroughNonNull performs the null check inline, so ArgumentNullException is thrown
        // before Extensions is touched.
        var x509EnhancedKeyUsageExtensions =
            Always.PassThroughNonNull(pkiCertificate).Extensions.OfType<X509EnhancedKeyUsageExtension>();

        // Collects OIDs from every enhanced key usage extension in order, skipping null entries;
        // duplicates across extensions are kept.
        IEnumerable<Oid> items = x509EnhancedKeyUsageExtensions.SelectMany(
            extension => extension.EnhancedKeyUsages.Cast<Oid>().Where(oid => oid != null));

        // With no such extension the result is an empty collection, never null.
        return OidCollectionUtilities.Create(items);
    }

    /// <summary>
    ///     Gets key usage flag(s) in this PKI certificate.
    /// </summary>
    /// <returns>
    ///     A zero, one, or more values bitwise ORed, from the <c>X509KeyUsageFlags</c> flag enum. If the collection
    ///     does not contain any <c>X509KeyUsageExtension</c> extension, <c>X509KeyUsageFlags.None</c> (0) is returned.
    /// </returns>
    /// <exception cref="ArgumentNullException">
    ///     <paramref name="pkiCertificate"/> is <c>null</c>.
    /// </exception>
    /// <exception cref="CryptographicException">
    ///     The <b>X509KeyUsageExtension</b> extension was not valid.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(CryptographicException))]
    public static X509KeyUsageFlags GetKeyUsages([NotNull] this IPkiCertificate pkiCertificate)
    {
        var x509KeyUsageExtensions =
            Always.PassThroughNonNull(pkiCertificate).Extensions.OfType<X509KeyUsageExtension>();

        // Flags from all key usage extensions are ORed together, starting from None, so a
        // certificate without the extension yields 0.
        return x509KeyUsageExtensions.Aggregate(X509KeyUsageFlags.None,
            (current, extension) => current | extension.KeyUsages);
    }

    /// <summary>
    ///     Gets a well-formatted string containing the overview information about this PKI certificate.
    /// </summary>
    /// <param name="pkiCertificate">
    ///     The PKI certificate. Must not be null.
    /// </param>
    /// <returns>
    ///     The information string.
    /// </returns>
    /// <exception cref="ArgumentNullException">
    ///     <paramref name="pkiCertificate"/> is <c>null</c>.
    /// </exception>
    /// <exception cref="CryptographicException">
    ///     Certificate information could not read properly.
    /// </exception>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(CryptographicException))]
    public static string GetOverviewString([NotNull] this IPkiCertificate pkiCertificate)
    {
        // Unlike the Safe getters, this reads properties directly, so any CryptographicException
        // from the certificate reaches the caller.
        Always.RequiresNotNull(pkiCertificate);

        // Each field is written on its own line, and dates use the current culture's default
        // formatting.
        var stringBuilder =
            new StringBuilder()
            .AppendFormatLine("Subject: {0}", pkiCertificate.Subject)
            .AppendFormatLine("Issuer: {0}", (pkiCertificate.Subject == pkiCertificate.Issuer) ? "(Self-signed)" : pkiCertificate.Issuer)
            .AppendFormatLine("Valid from: {0}", pkiCertificate.NotBefore)
            .AppendFormatLine("Valid to: {0}", pkiCertificate.NotAfter)
            .AppendFormatLine("Public key type: {0}", GetPublicKeyTypeString(pkiCertificate))
            .AppendFormatLine("Thumbprint: {0}", pkiCertificate.Thumbprint);

        return stringBuilder.ToString();
    }

    /// <summary>
    ///     Returns a string describing the public key type.
    /// </summary>
    /// <returns>
    ///     Public key type description.
    /// </returns>
    /// <exception cref="ArgumentNullException">
    ///     <paramref name="pkiCertificate"/> is <c>null</c>.
    /// </exception>
    /// <exception cref="CryptographicException">
    ///     Key information could not be obtained.
    /// </exception>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(CryptographicException))]
    public static string GetPublicKeyTypeString([NotNull] this IPkiCertificate pkiCertificate)
    {
        Always.RequiresNotNull(pkiCertificate);

        PublicKey publicKey = pkiCertificate.PublicKey;

        // Only ECDSA is recognized here; every other signature algorithm, including non-RSA ones,
        // falls through to the RSA branch below.
        if (pkiCertificate.SignatureAlgorithm.IsEcdsaSignatureAlgorithm())
        {
            // The curve name may be missing; the label then drops the parenthesized part.
            string? parametersName = publicKey.GetParametersName();
            if (!string.IsNullOrEmpty(parametersName))
            {
                return FormattableString.Invariant($"ECDSA ({parametersName})");
            }

            return "ECDSA";
        }

        // Reads the key size through PublicKey.Key, so this can throw CryptographicException for
        // key types that Key cannot materialize.
        return $"RSA ({publicKey.Key.KeySize} bits)";
    }

    /// <summary>
    ///     Safely reads the underlying <see cref="IPkiCertificate.Archived" /> property.
    /// </summary>
    /// <param name="pkiCertificate">
    ///     The PKI certificate. Must not be null.
    /// </param>
    /// <returns>
    ///     The resulting value.
    /// </returns>
    public static bool SafeGetArchived([NotNull] this IPkiCertificate pkiCertificate)
    {
        Always.RequiresNotNull(pkiCertificate);

        // The Safe getters wrap the read so cryptographic failures do not escape; what a failed
        // read returns is decided by SafeCryptographicFunction.
        return CryptographyUtilities.SafeCryptographicFunction(() => pkiCertificate.Archived);
    }

    /// <summary>
    ///     Safely calls the underlying <see cref="IPkiCertificate.GetCertHash" /> method.
    /// </summary>
    /// <param name="pkiCertificate">
    ///     The PKI certificate. Must not be null.
    /// </param>
    /// <returns>
    ///     The resulting value.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    ///     <paramref name="pkiCertificate" /> is <c>null</c>.
    /// </exception>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    public static byte[]? SafeGetCertHash([NotNull] this IPkiCertificate pkiCertificate)
    {
        Always.RequiresNotNull(pkiCertificate);

        // The method group is passed directly, so the hash is computed inside the guarded call.
        return CryptographyUtilities.SafeCryptographicFunction<byte[]>(pkiCertificate.GetCertHash);
    }

    /// <summary>
    ///     Safely reads the underlying <see cref="IPkiCertificate.Extensions" /> property.
    /// </summary>
    /// <param name="pkiCertificate">
    ///     The PKI certificate. Must not be null.
    /// </param>
    /// <returns>
    ///     The resulting value.
    /// </returns>
    [CanBeNull, ItemNotNull]
    public static X509ExtensionCollection? SafeGetExtensions([NotNull] this IPkiCertificate pkiCertificate)
    {
        Always.RequiresNotNull(pkiCertificate);

        return CryptographyUtilities.SafeCryptographicFunction(() => pkiCertificate.Extensions);
    }

    /// <summary>
    ///     Safely gets a well-formatted string containing the overview information about this PKI certificate
    ///     (see <see cref="GetOverviewString"/>).
    /// </summary>
    /// <param name="pkiCertificate">
    ///     The PKI certificate. Must not be null.
    /// </param>
    /// <returns>
    ///     The information string; an empty string if the certificate information could not be read.
    /// </returns>
    [NotNull]
    public static string SafeGetOverviewString([NotNull] this IPkiCertificate pkiCertificate)
    {
        Always.RequiresNotNull(pkiCertificate);

        return CryptographyUtilities.SafeCryptographicFunction(() => GetOverviewString(pkiCertificate), "");
    }

    /// <summary>
    ///     Safely returns a string describing the public key type (see <see cref="GetPublicKeyTypeString"/>).
    /// </summary>
    /// <param name="pkiCertificate">
    ///     The PKI certificate. Must not be null.
    /// </param>
    /// <returns>
    ///     Public key type description; an empty string if the key information could not be obtained.
    /// </returns>
    [NotNull]
    public static string SafeGetPublicKeyTypeString([NotNull] this IPkiCertificate pkiCertificate)
    {
        Always.RequiresNotNull(pkiCertificate);

        return CryptographyUtilities.SafeCryptographicFunction(() => GetPublicKeyTypeString(pkiCertificate), "");
    }

    /// <summary>
    ///     Safely reads the underlying <see cref="IPkiCertificate.FriendlyName" /> property.
    /// </summary>
    /// <param name="pkiCertificate">
    ///     The PKI certificate. Must not be null.
    /// </param>
    /// <returns>
    ///     The resulting value.
    /// </returns>
    [CanBeNull]
    public static string? SafeGetFriendlyName([NotNull] this IPkiCertificate pkiCertificate)
    {
        Always.RequiresNotNull(pkiCertificate);

        return CryptographyUtilities.SafeCryptographicFunction(() => pkiCertificate.FriendlyName);
    }

    /// <summary>
    ///     Safely reads the underlying <see cref="IPkiCertificate.HasPrivateKey" /> property.
    /// </summary>
    /// <param name="pkiCertificate">
    ///     The PKI certificate. Must not be null.
    /// </param>
    /// <returns>
    ///     The resulting value.
    /// </returns>
    public static bool SafeGetHasPrivateKey([NotNull] this IPkiCertificate pkiCertificate)
    {
        Always.RequiresNotNull(pkiCertificate);

        return CryptographyUtilities.SafeCryptographicFunction(() => pkiCertificate.HasPrivateKey);
    }

    /// <summary>
    ///     Safely reads the underlying <see cref="IPkiCertificate.Issuer" /> property.
    /// </summary>
    /// <param name="pkiCertificate">
    ///     The PKI certificate. Must not be null.
    /// </param>
    /// <returns>
    ///     The resulting value.
    /// </returns>
    [CanBeNull]
    public static string? SafeGetIssuer([NotNull] this IPkiCertificate pkiCertificate)
    {
        Always.RequiresNotNull(pkiCertificate);

        return CryptographyUtilities.SafeCryptographicFunction(() => pkiCertificate.Issuer);
    }

    /// <summary>
    ///     Safely calls the underlying <see cref="IPkiCertificate.GetNameInfo" /> method.
    /// </summary>
    /// <param name="pkiCertificate">
    ///     The PKI certificate. Must not be null.
    /// </param>
    /// <param name="nameType">
    ///     Type of the name.
    /// </param>
    /// <param name="forIssuer">
    ///     if set to <c>true</c>, returns issuer name, otherwise returns subject name.
    /// </param>
    /// <returns>
    ///     The resulting value.
    /// </returns>
    [CanBeNull]
    public static string? SafeGetNameInfo([NotNull] this IPkiCertificate pkiCertificate,
        X509NameType nameType, bool forIssuer = false)
    {
        Always.RequiresNotNull(pkiCertificate);

        // A zero handle means no underlying certificate, so null is returned without calling
        // GetNameInfo.
        if (pkiCertificate.Handle == IntPtr.Zero)
        {
            return null;
        }

        return CryptographyUtilities.SafeCryptographicFunction(() => pkiCertificate.GetNameInfo(nameType, forIssuer));
    }

    /// <summary>
    ///     Safely reads the underlying <see cref="IPkiCertificate.NotAfter" /> property.
    /// </summary>
    /// <param name="pkiCertificate">
    ///     The PKI certificate. Must not be null.
    /// </param>
    /// <returns>
    ///     The resulting value.
    /// </returns>
    public static DateTime SafeGetNotAfter([NotNull] this IPkiCertificate pkiCertificate)
    {
        Always.RequiresNotNull(pkiCertificate);

        return CryptographyUtilities.SafeCryptographicFunction(() => pkiCertificate.NotAfter);
    }

    /// <summary>
    ///     Safely reads the underlying <see cref="IPkiCertificate.NotBefore" /> property.
    /// </summary>
    /// <param name="pkiCertificate">
    ///     The PKI certificate. Must not be null.
    /// </param>
    /// <returns>
    ///     The resulting value.
    /// </returns>
    public static DateTime SafeGetNotBefore([NotNull] this IPkiCertificate pkiCertificate)
    {
        Always.RequiresNotNull(pkiCertificate);

        return CryptographyUtilities.SafeCryptographicFunction(() => pkiCertificate.NotBefore);
    }

    /// <summary>
    ///     Safely reads the underlying <see cref="IPkiCertificate.PublicKey" /> property.
    /// </summary>
    /// <param name="pkiCertificate">
    ///     The PKI certificate. Must not be null.
    /// </param>
    /// <returns>
    ///     The resulting value.
    /// </returns>
    [CanBeNull]
    public static PublicKey? SafeGetPublicKey([NotNull] this IPkiCertificate pkiCertificate)
    {
        Always.RequiresNotNull(pkiCertificate);

        return CryptographyUtilities.SafeCryptographicFunction(() => pkiCertificate.PublicKey);
    }

    /// <summary>
    ///     Safely calls the underlying <see cref="IPkiCertificate.GetRawCertData" /> method.
    /// </summary>
    /// <param name="pkiCertificate">
    ///     The PKI certificate. Must not be null.
    /// </param>
    /// <returns>
    ///     The resulting value.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    ///     <paramref name="pkiCertificate" /> is <c>null</c>.
    /// </exception>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    public static byte[]? SafeGetRawCertData([NotNull] this IPkiCertificate pkiCertificate)
    {
        Always.RequiresNotNull(pkiCertificate);

        // Like SafeGetCertHash, the method group is invoked inside the guarded call.
        return CryptographyUtilities.SafeCryptographicFunction<byte[]>(pkiCertificate.GetRawCertData);
    }

    /// <summary>
    ///     Safely reads the underlying <see cref="IPkiCertificate.RawData" /> property.
    /// </summary>
    /// <param name="pkiCertificate">
    ///     The PKI certificate. Must not be null.
    /// </param>
    /// <returns>
    ///     The resulting value.
    /// </returns>
    [CanBeNull]
    public static byte[]? SafeGetRawData([NotNull] this IPkiCertificate pkiCertificate)
    {
        Always.RequiresNotNull(pkiCertificate);

        return CryptographyUtilities.SafeCryptographicFunction(() => pkiCertificate.RawData);
    }

    /// <summary>
    ///     Safely reads the underlying <see cref="IPkiCertificate.SerialNumber" /> property.
    /// </summary>
    /// <param name="pkiCertificate">
    ///     The PKI certificate. Must not be null.
    /// </param>
    /// <returns>
    ///     The resulting value.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    ///     <paramref name="pkiCertificate" /> is <c>null</c>.
    /// </exception>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    public static string? SafeGetSerialNumber([NotNull] this IPkiCertificate pkiCertificate)
    {
        Always.RequiresNotNull(pkiCertificate);

        return CryptographyUtilities.SafeCryptographicFunction(() => pkiCertificate.SerialNumber);
    }

    /// <summary>
    ///     Safely reads the underlying <see cref="IPkiCertificate.SignatureAlgorithm" /> property.
    /// </summary>
    /// <param name="pkiCertificate">
    ///     The PKI certificate. Must not be null.
    /// </param>
    /// <returns>
    ///     The resulting value.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    ///     <paramref name="pkiCertificate" /> is <c>null</c>.
    /// </exception>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    public static Oid? SafeGetSignatureAlgorithm([NotNull] this IPkiCertificate pkiCertificate)
    {
        Always.RequiresNotNull(pkiCertificate);

        return CryptographyUtilities.SafeCryptographicFunction(() => pkiCertificate.SignatureAlgorithm);
    }

    /// <summary>
    ///     Safely reads the underlying <see cref="IPkiCertificate.Subject" /> property.
    /// </summary>
    /// <param name="pkiCertificate">
    ///     The PKI certificate. Must not be null.
    /// </param>
    /// <returns>
    ///     The resulting value.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    ///     <paramref name="pkiCertificate" /> is <c>null</c>.
    /// </exception>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    public static string? SafeGetSubject([NotNull] this IPkiCertificate pkiCertificate)
    {
        Always.RequiresNotNull(pkiCertificate);

        return CryptographyUtilities.SafeCryptographicFunction(() => pkiCertificate.Subject);
    }

    /// <summary>
    ///     Safely reads the underlying <see cref="IPkiCertificate.Thumbprint" /> property.
    /// </summary>
    /// <param name="pkiCertificate">
    ///     The PKI certificate. Must not be null.
    /// </param>
    /// <returns>
    ///     The resulting value.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    ///     <paramref name="pkiCertificate" /> is <c>null</c>.
    /// </exception>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    public static string? SafeGetThumbprint([NotNull] this IPkiCertificate pkiCertificate)
    {
        Always.RequiresNotNull(pkiCertificate);

        return CryptographyUtilities.SafeCryptographicFunction(() => pkiCertificate.Thumbprint);
    }

    /// <summary>
    ///     Safely calls the underlying <see cref="IPkiCertificate.ToString" /> method.
    /// </summary>
    /// <param name="pkiCertificate">
    ///     The PKI certificate. Must not be null.
    /// </param>
    /// <param name="verbose">
    ///     If set to <c>true</c>, multi-line information is displayed; otherwise, an one-line description is
    ///     returned.
    /// </param>
    /// <returns>
    ///     The resulting value.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    ///     <paramref name="pkiCertificate" /> is <c>null</c>.
    /// </exception>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    public static string? SafeToString([NotNull] this IPkiCertificate pkiCertificate, bool verbose)
    {
        Always.RequiresNotNull(pkiCertificate);

        return CryptographyUtilities.SafeCryptographicFunction(() => pkiCertificate.ToString(verbose));
    }

    /// <summary>
    ///     Returns a PKI certificate without private key.
    /// </summary>
    /// <param name="pkiCertificate">
    ///     The PKI certificate. Must not be null.
    /// </param>
    /// <returns>
    ///     The resulting PKI certificate (as a new object).
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    ///     <paramref name="pkiCertificate" /> is <c>null</c>.
    /// </exception>
    /// <exception cref="CryptographicException">
    ///     <paramref name="pkiCertificate" /> is not an X509 certificate.
    /// </exception>
    [NotNull]
    public static PkiCertificate WithoutPrivateKey([NotNull] this IPkiCertificate pkiCertificate)
    {
        Always.RequiresNotNull(pkiCertificate);

        // Unlike ExportToFile, this method throws rather than returning the error.
        if (pkiCertificate is not X509Certificate x509Certificate)
        {
            // Cannot drop private key X509 certificate...
            var cryptographicException = new CryptographicException("Cannot drop private key from the PKI certificate, because it is not an X509 certificate.");
            throw cryptographicException.SetErrorId("BriviNex.{A3382289}");
        }

        X509Certificate dropped = x509Certificate.WithoutPrivateKey();
        // Wraps the stripped copy in a new PkiCertificate; the input certificate is left as it
        // was.
        return new PkiCertificate(dropped);
    }
}
