using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions;
using BriviNex.BaseLib.Security.Cryptography.X509Certificates.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Collections.Generic.Utilities;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Utilities;

/// <summary>
/// PKI certificate utilities.
/// </summary>
[ComVisible(false)]
public static class IPkiCertificateUtilities
{
    /// <summary>
    /// Imports PKI certificate from a file specified by its path.
    /// </summary>
    /// <param name="path">Path.</param>
    /// <param name="pkiFileFormat">File format.</param>
    /// <param name="password">Password.</param>
    /// <param name="pkiCertificate">Resulting PKI certificate.</param>
    /// <returns>Exception. <b>null</b> if no error occurs.</returns>
    [CanBeNull]
    public static Exception ImportFromFile([NotNull] string path, PkiFileFormat pkiFileFormat,
        [NotNull] string password, [CanBeNull] out IPkiCertificate pkiCertificate)
    {
        Always.RequiresNotNull(path, nameof(path));
        Always.RequiresNotNull(password, nameof(password));

        // Cleared first so the out value is null on every error return.
        pkiCertificate = null;

        // Failures come back as a returned exception rather than being thrown. The caller decides
        // how to report them.
        var exception = X509Certificate2Utilities.ImportFromFile(path, pkiFileFormat,
            password, out var x509Certificate2);

        if (exception != null)
        {
            return exception;
        }

        // The wrapper is built only after the import succeeded.
        pkiCertificate = new PkiCertificate(x509Certificate2);
        return null;
    }

    /// <summary>
    /// Returns <b>true</b> if the raw certificate data in the two PKI certificate objects are equal.
    /// </summary>
    /// <param name="first">First PKI certificate object.</param>
    /// <param name="second">Second PKI certificate object.</param>
    /// <returns>Result of comparison.</returns>
    public static bool RawCertDataEqual([NotNull] IPkiCertificate first, [NotNull] IPkiCertificate second)
    {
        Always.RequiresNotNull(first, nameof(first));
        Always.RequiresNotNull(second, nameof(second));

        // Compares the encoded bytes element by element, so two different instances holding the
        // same certificate compare equal.
        return EnumerableUtilities.SequenceEqual<byte>(first.SafeGetRawCertData(), second.SafeGetRawCertData());
    }

    /// <summary>
    /// If the data is valid PKI certificate data, creates and returns the object representing
    /// the PKI certificate; otherwise returns <b>null</b>.
    /// </summary>
    /// <param name="rawData">Raw certificate data.</param>
    /// <returns>PKI certificate object, or <b>null</b> if <paramref name="rawData" /> is <b>null</b> or
    /// represents invalid data.</returns>
    [CanBeNull]
    [ThrowsNothing]
    public static IPkiCertificate SafeCreatePkiCertificate([CanBeNull] byte[] rawData)
    {
        // The exception detail is discarded. Callers that need the reason should use
        // TryCreatePkiCertificate.
        return TryCreatePkiCertificate(rawData, out var pkiCertificate) == null ? pkiCertificate : null;
    }

    /// <summary>
    /// Converts a sequence of PKI certificate data into a sequence of PKI certificate objects, silently ignoring
    /// any invalid data.
    /// </summary>
    /// <param name="rawDataSequence">Sequence of raw certificate data.</param>
    /// <returns>Sequence of PKI certificate objects.</returns>
    [NotNull]
    [ThrowsNothing]
    public static IEnumerable<IPkiCertificate> SafeCreatePkiCertificates(
        [NotNull] IEnumerable<byte[]> rawDataSequence)
    {
        Always.RequiresNotNull(rawDataSequence, nameof(rawDataSequence));

        // Evaluated lazily, so the data is parsed again each time the result is enumerated.
        // Entries that give no certificate are dropped, not reported.
        return rawDataSequence
            .Select(SafeCreatePkiCertificate)
            .Where(certificate2 => certificate2 != null);
    }

    /// <summary>
    /// Tries to create PKI certificate object from raw data.
    /// </summary>
    /// <param name="rawData">Raw certificate data.</param>
    /// <param name="pkiCertificate">Resulting PKI certificate object.</param>
    /// <returns>Exception. <b>null</b> if no error occurs.</returns>
    [CanBeNull]
    [ThrowsNothing]
    public static Exception TryCreatePkiCertificate(
        [CanBeNull] byte[] rawData, [CanBeNull] out IPkiCertificate pkiCertificate)
    {
        // Set before anything can fail, so the out value is null whenever an exception is
        // returned.
        pkiCertificate = null;

        var exception = X509Certificate2Utilities.TryNew(rawData, out var x509Certificate2);
        if (exception != null)
        {
            return exception;
        }

        pkiCertificate = new PkiCertificate(x509Certificate2);
        return null;
    }

    /// <summary>
    /// Tries to create PKI certificate object from raw data.
    /// </summary>
    /// <param name="rawData">Raw certificate data.</param>
    /// <param name="password">Password.</param>
    /// <param name="keyStorageFlags">Key storage flags.</param>
    /// <param name="pkiCertificate">Resulting PKI certificate object.</param>
    /// <returns>Exception. <b>null</b> if no error occurs.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="rawData"/> is <b>null</b>.</exception>
    /// <exception cref="ArgumentException"><paramref name="rawData"/> is empty.</exception>
    [CanBeNull]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    public static Exception TryCreatePkiCertificate([NotNull] byte[] rawData, [CanBeNull] string password,
        System.Security.Cryptography.X509Certificates.X509KeyStorageFlags keyStorageFlags,
        [CanBeNull] out IPkiCertificate pkiCertificate)
    {
        // Unlike the overload above, bad arguments here throw instead of being returned as an
        // exception.
        Always.RequiresNotNull(rawData, nameof(rawData));
        // An empty array is refused up front. For example, new byte[0] throws ArgumentException
        // before any parsing is tried.
        Always.Requires(rawData.Length != 0, nameof(rawData));

        pkiCertificate = null;

        // The password may be null. It and the storage flags are passed on unchanged.
        var exception = X509Certificate2Utilities.TryNew(rawData, password,
            keyStorageFlags, out var x509Certificate2);

        if (exception != null)
        {
            return exception;
        }

        pkiCertificate = new PkiCertificate(x509Certificate2);
        return null;
    }
}
