/*
 * Checks whether a string is usable as a certificate common name: it must be non-null, non-empty
 * and at most 64 characters.
 */
namespace BriviNex.BaseLib.Security.Cryptography
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class X509CertificatesUtilities
    {
        /// <summary>
        /// Inclusive upper bound: a 64-character value passes, a 65-character one fails.
        /// </summary>
        private const int UbCommonName = 64;

        [JetBrains.Annotations.Pure]
        public static bool IsValidCommonName([JetBrains.Annotations.CanBeNull] string value)
        {
            return!string.IsNullOrEmpty(value) && !(value.Length > UbCommonName);
        }
    }
}
