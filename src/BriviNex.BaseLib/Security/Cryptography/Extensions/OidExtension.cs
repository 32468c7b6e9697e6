using System.Runtime.InteropServices;
using System.Security.Cryptography;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Security.Cryptography.Extensions
{
    /// <summary>
    ///   Provides extensions for <see cref="Oid">Oid</see>.
    /// </summary>
    [PublicAPI]
    [ComVisible(false)]
    public static class OidExtension
    {
        /// <summary>
        ///   Gets the string which is suitable for display purpose of the current instance.
        /// </summary>
        ///
        /// <returns>
        ///   The <see cref="Oid.FriendlyName"/> if it is set or, otherwise, the <see cref="Oid.Value"/>.
        ///   If both of these values are <see langword="null"/>, an empty string is returned.
        /// </returns>
        ///
        [NotNull]
        public static string GetDisplayString([NotNull] this Oid oid)
        {
            // The null check comes before any property read, so a null receiver fails here and not
            // inside the Oid.
            Always.RequiresNotNull(oid, nameof(oid));

            var friendlyName = oid.FriendlyName;
            // An empty FriendlyName counts as unset, so "" falls through to Value; a null Value
            // becomes "" and never null.
            return !string.IsNullOrEmpty(friendlyName) ? friendlyName : oid.Value ?? "";
        }

        /// <summary>
        ///   Gets a flag indicating whether the OID represents an ECDSA signature algorithm.
        /// </summary>
        public static bool IsEcdsaSignatureAlgorithm([NotNull] this Oid oid)
        {
            Always.RequiresNotNull(oid, nameof(oid));

            var value = oid.Value;
            // Only these four exact dotted strings match; a null Value or an OID known only by
            // friendly name gives false.
            switch (value)
            {
                case "1.2.840.10045.4.1": // ecdsa-with-SHA1 (ANSI X9.62 ECDSA algorithm with SHA1)
                case "1.2.840.10045.4.3.2": // ecdsa-with-SHA256 (ANSI X9.62 ECDSA algorithm with SHA256),
                case "1.2.840.10045.4.3.3": // ecdsa-with-SHA384 (ANSI X9.62 ECDSA algorithm with SHA384),
                case "1.2.840.10045.4.3.4": // ecdsa-with-SHA512 (ANSI X9.62 ECDSA algorithm with SHA512)
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        ///   Gets a flag indicating whether the OID is one of the weak SHA1 signature algorithms.
        /// </summary>
        public static bool IsSha1SignatureAlgorithm([NotNull] this Oid oid)
        {
            // Only the six dotted values below count as weak; comparison is exact and ordinal, so
            // a null Value gives false.
            Always.RequiresNotNull(oid, nameof(oid));

            // Original list of all weak algorithms, obtained from here:
            // http://support.microsoft.com/kb/970917
            // {  1.3.14.3.2.29, "sha1RSA"  },
            // {  1.2.840.10040.4.3, "id-dsa-with-sha1"  },
            // {  1.2.840.10045.4.1, "SHA1 with ECDSA"  },
            // {  1.2.840.113549.1.1.5, "sha-1WithRSAEncryption"  },
            // {  1.3.14.3.2.13, "shaDSA"  },
            // {  1.3.14.3.2.27, "dsaSHA1"  }

            // Check against the list above.
            return (oid.Value == "1.3.14.3.2.29") ||
                   (oid.Value == "1.2.840.10040.4.3") ||
                   (oid.Value == "1.2.840.10045.4.1") ||
                   (oid.Value == "1.2.840.113549.1.1.5") ||
                   (oid.Value == "1.3.14.3.2.13") ||
                   (oid.Value == "1.3.14.3.2.27");
        }
    }
}
