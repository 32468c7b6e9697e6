using System;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Security.Cryptography.Utilities
{
    /// <summary>
    /// Provides utility methods for cryptography.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class CryptographyUtilities
    {
        /// <summary>
        /// Section name for PEM private key file.
        /// </summary>
        public const string RsaPrivateKeyPemSection = "RSA PRIVATE KEY";

        /// <summary>
        /// From a PEM string, finds bytes of the specified section.
        /// </summary>
        /// <param name="pemString">String containing PEM data.</param>
        /// <param name="section">Section to find.</param>
        /// <exception cref="ArgumentNullException"><paramref name="pemString"/> is <c>null</c>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="section"/> is <c>null</c>.</exception>
        /// <exception cref="FormatException">Section exists, but there was a problem converting its bytes from BASE64 text to binary.</exception>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(FormatException))]
        // ReSharper disable once UnusedMember.Global
        public static byte[] FindBytesFromPem([NotNull] string pemString, [NotNull] string section)
        {
            // Argument check
            Always.RequiresNotNull(pemString, nameof(pemString));
            // Both markers are built from the section name, so it must match the PEM label
            // exactly, for example "RSA PRIVATE KEY".
            Always.RequiresNotNull(section, nameof(section));

            // Construct the expected text surrounding the section
            string begin = System.FormattableString.Invariant($"-----BEGIN {section}-----");
            string end = System.FormattableString.Invariant($"-----END {section}-----");

            // Find the position of the begin section
            int beginPos = pemString.IndexOf(begin, System.StringComparison.Ordinal);
            // A missing begin marker is not an error here: null tells the caller the section is
            // absent.
            if (beginPos < 0)
            {
                return null;
            }
            // Moves past the begin marker so the substring starts at the Base64 body.
            beginPos += begin.Length;

            // Find the end position
            int endPos = pemString.IndexOf(end, beginPos, System.StringComparison.Ordinal) - beginPos;
            // The end search starts after the begin marker; if it is not found, IndexOf gives -1
            // and subtracting beginPos keeps the length negative. For example, with the marker
            // ending at 30, the length is -31, so null is returned.
            if (endPos < 0)
            {
                return null;
            }

            // Convert the base64 string to binary
            byte[] result = System.Convert.FromBase64String(pemString.Substring(beginPos, endPos));

            // Return the result
            return result;
        }

        /// <summary>
        /// Invokes a function where any cryptographic exceptions are swallowed.
        /// </summary>
        /// <param name="cryptographicFunction">Function to invoke.</param>
        /// <typeparam name="TResult">Return type of the function.</typeparam>
        /// <returns>'Default' value if the called function returned <c>null</c> or if a cryptographic exception was thrown.</returns>
        [CanBeNull]
        public static TResult SafeCryptographicFunction<TResult>([NotNull] System.Func<TResult> cryptographicFunction)
        {
            // Argument check
            Always.RequiresNotNull(cryptographicFunction, nameof(cryptographicFunction));

            // Simply call the overload with 'default' result
            return SafeCryptographicFunction(cryptographicFunction, default(TResult));
        }

        /// <summary>
        /// Invokes a function where any cryptographic exceptions are swallowed.
        /// </summary>
        /// <param name="cryptographicFunction">Function to invoke.</param>
        /// <param name="defaultResult">Result to return if the called function returned <c>null</c> or if a cryptographic exception was thrown.</param>
        /// <typeparam name="TResult">Return type of the function.</typeparam>
        /// <returns>'Default' value if the called function returned <c>null</c> or if a cryptographic exception was thrown.</returns>
        [CanBeNull]
        public static TResult SafeCryptographicFunction<TResult>([NotNull] System.Func<TResult> cryptographicFunction,
            [CanBeNull] TResult defaultResult)
        {
            // Argument check
            Always.RequiresNotNull(cryptographicFunction, nameof(cryptographicFunction));

            // Call the function, returning the default value if an exception was thrown
            try
            {
                // Only CryptographicException and NotSupportedException are swallowed; every other
                // exception reaches the caller. A null returned by the function is passed through
                // as it is.
                return cryptographicFunction();
            }
            catch (System.Security.Cryptography.CryptographicException)
            {
                return defaultResult;
            }
            catch (NotSupportedException)
            {
                return defaultResult;
            }
        }

        /// <summary>
        /// Tries to invoke a cryptographic action.
        /// </summary>
        /// <param name="cryptographicAction">Action to invoke.</param>
        /// <returns>Exception object if there was a failure; <c>null</c> is returned on success.</returns>
        [CanBeNull]
        public static Exception TryCryptographicAction([NotNull] System.Action cryptographicAction)
        {
            // Argument check
            Always.RequiresNotNull(cryptographicAction, nameof(cryptographicAction));

            // Call the function, returning a proper exception if one is thrown
            try
            {
                // ArgumentNullException is excluded by the filter so that null arguments still
                // throw as programming errors, while other argument problems come back as a value.
                cryptographicAction();
            }
            catch (ArgumentException exception)
                when (!(exception is ArgumentNullException))
            {
                return exception;
            }
            catch (System.Security.Cryptography.CryptographicException exception)
            {
                return exception;
            }

            // Success
            return null;
        }

        /// <summary>
        /// Tries to find bytes in a (PEM) string. Returns an exception object if failed.
        /// </summary>
        /// <param name="pemString">String containing PEM data.</param>
        /// <param name="section">Section to find.</param>
        /// <param name="bytes">Found bytes if successful; <c>null</c> otherwise.</param>
        /// <returns>Exception object if the function failed; <c>null</c> otherwise.</returns>
        [CanBeNull]
        public static Exception TryFindBytesFromPem([NotNull] string pemString, [NotNull] string section, [CanBeNull] out byte[] bytes)
        {
            // Check arguments
            Always.RequiresNotNull(pemString, nameof(pemString));
            Always.RequiresNotNull(section, nameof(section));

            // Assigned before the try so the out parameter is set on the FormatException path too.
            bytes = null;
            try
            {
                // An absent section yields null bytes with a null exception; TryGetBytesFromPem is
                // the variant that treats absence as an error.
                bytes = FindBytesFromPem(pemString, section);
            }
            catch (FormatException exception)
            {
                return exception;
            }

            return null;
        }

        /// <summary>
        /// Tries to get bytes from a (PEM) string. Returns an exception object if failed.
        /// </summary>
        /// <param name="pemString">String containing PEM data.</param>
        /// <param name="section">Section to get.</param>
        /// <param name="bytes">Got bytes if successful; <c>null</c> otherwise.</param>
        /// <returns>Exception object if the function failed; <c>null</c> otherwise.</returns>
        [CanBeNull]
        public static Exception TryGetBytesFromPem([NotNull] string pemString, [NotNull] string section, [CanBeNull] out byte[] bytes)
        {
            // Check arguments
            Always.RequiresNotNull(pemString, nameof(pemString));
            Always.RequiresNotNull(section, nameof(section));

            var exception = TryFindBytesFromPem(pemString, section, out bytes);
            // Base64 decoding failures come back from here unchanged.
            if (exception != null)
            {
                return exception;
            }

            // A missing section is turned into a FormatException, so on success the bytes are
            // never null.
            if (bytes == null)
            {
                return new FormatException("Section \"" + section + "\" not found in the PEM string.").SetErrorId("BriviNex.{926A1AA1}");
            }
            return null;
        }
    }
}
