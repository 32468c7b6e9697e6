using System.Runtime.InteropServices;
using System.Security.Cryptography;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Security.Cryptography.Extensions
{
    /// <summary>
    ///   Provides extensions for <see cref="CryptographicException"/>.
    /// </summary>
    [PublicAPI]
    [ComVisible(false)]
    public static class CryptographicExceptionExtension
    {
        /// <summary>
        ///   Determines whether the cryptographic error is the result of a password not being accepted when trying to
        ///   access an encrypted file.
        /// </summary>
        /// <param name="cryptographicException">
        ///   Cryptographic exception.
        /// </param>
        /// <returns>
        ///   <c>True</c> if the exception is an invalid password error.
        /// </returns>
        public static bool IsInvalidPasswordError([NotNull] this CryptographicException cryptographicException)
        {
            Always.RequiresNotNull(cryptographicException, nameof(cryptographicException));

            // Only this one HResult counts as a wrong password; other decryption failures give
            // false.
            return cryptographicException.HResult == unchecked((int) 0x80070056);
        }
    }
}
