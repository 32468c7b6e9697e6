using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using JetBrains.Annotations;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions
{
    /// <summary>
    ///   Provides extensions for <see cref="PkiFileFormat">PkiFileFormat</see>.
    /// </summary>
    [PublicAPI]
    [ComVisible(false)]
    public static class PkiFileFormatExtension
    {
        /// <summary>
        ///   Returns the default extension for a file storing certificates in this
        ///   <see cref="PkiFileFormat">PkiFileFormat</see> value, including the leading dot.
        /// </summary>
        /// <param name="pkiFileFormat">
        ///   Certificate file content format.
        /// </param>
        /// <returns>
        ///   Filename extension, which could be an empty string (<see cref="String.Empty"/>).
        /// </returns>
        [NotNull]
        public static string DefaultExtension(this PkiFileFormat pkiFileFormat)
        {
            // Values without a case, including SerializedCert, give an empty string and never
            // throw, so callers must handle "".
            return pkiFileFormat switch
            {
                PkiFileFormat.Cert => ".cer", // Abbreviation "cer" is prevalent, although "crt" is not uncommon.
                PkiFileFormat.Der => ".der",
                PkiFileFormat.Pem => ".pem",
                PkiFileFormat.Pfx => ".pfx", // Abbreviation "pfx" is more popular than "p12"
                PkiFileFormat.Pkcs12 => ".p12", // Abbreviation ".p12" is just as popular as ".pfx"
                PkiFileFormat.Pkcs7 => ".p7b", // Could be: .p7b, .p7c, .p7s; some say ".spc"
                _ => String.Empty
            };
        }

        /// <summary>
        ///   Gets the file type description of the file name filter for the given <see cref="PkiFileFormat"/> value.
        /// </summary>
        /// <param name="pkiFileFormat">
        ///   Certificate file content format.
        /// </param>
        /// <returns>
        ///   File type description of the file name filter for the given <see cref="PkiFileFormat"/> value.
        /// </returns>
        [NotNull]
        public static string FileNameFilterDescription(this PkiFileFormat pkiFileFormat)
        {
            // Unmapped values give an empty description, which keeps the filter from being built
            // with a stale label.
            return pkiFileFormat switch
            {
                PkiFileFormat.Cert => "CER files",
                PkiFileFormat.Der => "DER files",
                PkiFileFormat.Pem => "PEM files",
                PkiFileFormat.Pfx => "PFX files",
                PkiFileFormat.Pkcs12 => "PKCS #12 files",
                PkiFileFormat.Pkcs7 => "PKCS #7 files",
                _ => String.Empty
            };
        }

        /// <summary>
        ///   Gets a pattern in the form "<c>*.ext1;*.ext2</c>" or similar, of the file name filter for the given
        ///   <see cref="PkiFileFormat"/> value.
        /// </summary>
        /// <param name="pkiFileFormat">
        ///   Certificate file content format.
        /// </param>
        /// <returns>
        ///   Pattern for the given <see cref="PkiFileFormat"/> value.
        /// </returns>
        [NotNull]
        public static string FileNameFilterPattern(this PkiFileFormat pkiFileFormat)
        {
            // Pem lists several extensions because PEM text is stored under many names; entries
            // are joined with ";" and no spaces.
            return pkiFileFormat switch
            {
                PkiFileFormat.Cert => "*.cer",
                PkiFileFormat.Der => "*.der",
                PkiFileFormat.Pem => "*.ca-bundle;*.cer;*.crt;*.key;*.pem",
                PkiFileFormat.Pfx => "*.pfx",
                PkiFileFormat.Pkcs12 => "*.p12",
                PkiFileFormat.Pkcs7 => "*.p7b;*.p7c;*.p7s",
                _ => String.Empty
            };
        }

        /// <summary>
        ///   Determines whether the specified <see cref="PkiFileFormat">PkiFileFormat</see> supports export.
        /// </summary>
        /// <seealso cref="PkiFileFormatExtension.ToX509ContentType"></seealso>
        public static bool IsExportSupported(this PkiFileFormat pkiFileFormat)
        {
            // Pkcs7 maps to a defined content type but is still excluded, so a known content type
            // alone does not mean export is allowed.
            return pkiFileFormat.ToX509ContentType() != X509ContentType.Unknown
                   && pkiFileFormat != PkiFileFormat.Pkcs7;
        }

        /// <summary>
        ///   Determines whether the specified <see cref="PkiFileFormat">PkiFileFormat</see> supports private key.
        /// </summary>
        public static bool SupportsPrivateKey(this PkiFileFormat pkiFileFormat)
        {
            // Only these three formats can carry a private key; every other value, including
            // unmapped ones, gives false.
            return pkiFileFormat switch
            {
                PkiFileFormat.Pfx or PkiFileFormat.Pkcs12 or PkiFileFormat.SerializedCert => true,
                _ => false
            };
        }

        /// <summary>
        ///   Returns an <see cref="X509ContentType"/> corresponding to the <see cref="PkiFileFormat"/> value.
        /// </summary>
        /// <remarks>
        /// To be resistant against renumbering in future releases of the .NET Framework, the mapping from enumerated
        /// values to constant names is, explicitly, not inline, and uses enumeration name parsing. The performance is bad.
        /// </remarks>
        public static X509ContentType ToX509ContentType(this PkiFileFormat pkiFileFormat)
        {
            // Note: This method is foreseen to be called in scenarios involving file I/O and cryptography,
            // so caching the data, to improve performance, does not gain much.

            // Exceptional, needed compatibility content type for X509 initialization from file
            if (pkiFileFormat == PkiFileFormat.Der)
                return X509ContentType.Cert;

            // Matching is by case-insensitive name, so a PkiFileFormat value maps only when an
            // X509ContentType member has the same name; the IsDefined check rejects numeric
            // strings such as "7" that TryParse would accept for an unnamed value.
            if (Enum.TryParse(pkiFileFormat.ToString(), true, out X509ContentType result)
                && EnumUtilities.IsDefined(result))
                return result;

            // Reached for any format without a same-named content type; IsExportSupported relies
            // on this Unknown result.
            return X509ContentType.Unknown;
        }
    }
}
