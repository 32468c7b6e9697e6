using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.Utilities;
using BriviNex.BaseLib.Security.Cryptography.X509Certificates;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions;

/// <summary>
/// Contains Extension Methods for <see cref="IPkiCertificate"/> interface.
/// </summary>
[ComVisible(false)]
public static class IPkiCertificateExtension2
{
    /// <summary>
    /// Gets the list of Domain Name Server (DNS) entries included in the Subject Alternative Name extension.
    /// </summary>
    /// <param name="pkiCertificate">The <see cref="IPkiCertificate"/> instance to query.</param>
    [CanBeNull]
    [ItemNotNull]
    public static StringCollection? GetDnsNames([NotNull] this IPkiCertificate pkiCertificate)
    {
        Always.RequiresNotNull(pkiCertificate, nameof(pkiCertificate));

        // A certificate without a Subject Alternative Name extension gives null, not an empty
        // collection, so callers can tell "no extension" from "extension with no DNS entries".
        X509SubjectAltNameExtension? subjectAltNameExtension = X509SubjectAltNameExtension.FindInExtensionCollection(
            pkiCertificate.Extensions);
        if (subjectAltNameExtension is null)
            return null;
        // The entries are copied into a new collection, so changing the result does not touch the
        // extension object.
        return new StringCollection(subjectAltNameExtension.DnsNameList);
    }

    /// <summary>
    /// Gets the list of I.P. Address entries included in the Subject Alternative Name extension.
    /// </summary>
    /// <param name="pkiCertificate">The <see cref="IPkiCertificate"/> instance to query.</param>
    [CanBeNull]
    [ItemNotNull]
    public static StringCollection? GetIPAddresses([NotNull] this IPkiCertificate pkiCertificate)
    {
        Always.RequiresNotNull(pkiCertificate, nameof(pkiCertificate));

        // Null means the extension is absent; an extension holding only DNS or URI entries yields
        // an empty collection.
        X509SubjectAltNameExtension? subjectAltNameExtension = X509SubjectAltNameExtension.FindInExtensionCollection(
            pkiCertificate.Extensions);
        if (subjectAltNameExtension is null)
            return null;
        return new StringCollection(subjectAltNameExtension.IPAddressList);
    }

    /// <summary>
    /// Gets the list of Uniform Resource Identifier (URI) entries included in the Subject Alternative Name extension.
    /// </summary>
    /// <param name="pkiCertificate">The <see cref="IPkiCertificate"/> instance to query.</param>
    [CanBeNull]
    [ItemNotNull]
    public static StringCollection? GetUniformResourceIdentifiers([NotNull] this IPkiCertificate pkiCertificate)
    {
        Always.RequiresNotNull(pkiCertificate, nameof(pkiCertificate));

        // The extension is looked up again on every call; callers that need several entry kinds
        // pay for the search each time.
        X509SubjectAltNameExtension? subjectAltNameExtension = X509SubjectAltNameExtension.FindInExtensionCollection(
            pkiCertificate.Extensions);
        if (subjectAltNameExtension is null)
            return null;
        return new StringCollection(subjectAltNameExtension.UniformResourceIdentifierList);
    }

    /// <summary>
    /// Safely gets the list of Domain Name Server (DNS) entries included in the Subject Alternative Name extension
    /// (see <see cref="GetDnsNames"/>).
    /// </summary>
    /// <param name="pkiCertificate">The <see cref="IPkiCertificate"/> instance to query.</param>
    /// <returns>The entries, or <b>null</b> if there is no such extension or it could not be read.</returns>
    [CanBeNull]
    [ItemNotNull]
    public static StringCollection? SafeGetDnsNames([NotNull] this IPkiCertificate pkiCertificate)
    {
        Always.RequiresNotNull(pkiCertificate, nameof(pkiCertificate));

        return CryptographyUtilities.SafeCryptographicFunction(() => GetDnsNames(pkiCertificate));
    }

    /// <summary>
    /// Safely gets the list of I.P. Address entries included in the Subject Alternative Name extension
    /// (see <see cref="GetIPAddresses"/>).
    /// </summary>
    /// <param name="pkiCertificate">The <see cref="IPkiCertificate"/> instance to query.</param>
    /// <returns>The entries, or <b>null</b> if there is no such extension or it could not be read.</returns>
    [CanBeNull]
    [ItemNotNull]
    public static StringCollection? SafeGetIPAddresses([NotNull] this IPkiCertificate pkiCertificate)
    {
        Always.RequiresNotNull(pkiCertificate, nameof(pkiCertificate));

        return CryptographyUtilities.SafeCryptographicFunction(() => GetIPAddresses(pkiCertificate));
    }

    /// <summary>
    /// Safely gets the list of Uniform Resource Identifier (URI) entries included in the Subject Alternative Name
    /// extension (see <see cref="GetUniformResourceIdentifiers"/>).
    /// </summary>
    /// <param name="pkiCertificate">The <see cref="IPkiCertificate"/> instance to query.</param>
    /// <returns>The entries, or <b>null</b> if there is no such extension or it could not be read.</returns>
    [CanBeNull]
    [ItemNotNull]
    public static StringCollection? SafeGetUniformResourceIdentifiers([NotNull] this IPkiCertificate pkiCertificate)
    {
        Always.RequiresNotNull(pkiCertificate, nameof(pkiCertificate));

        return CryptographyUtilities.SafeCryptographicFunction(() => GetUniformResourceIdentifiers(pkiCertificate));
    }
}
