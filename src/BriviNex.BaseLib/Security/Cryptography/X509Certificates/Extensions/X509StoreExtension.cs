using System;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Security.Cryptography.X509Certificates.Extensions
{
    /// <summary>
    /// Provides extension methods for <see cref="X509Store"/>.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class X509StoreExtension
    {
        /// <summary>
        /// Opens the X509 certificate store with the specified flags.
        /// </summary>
        /// <param name="x509Store">X509 certificate store object.</param>
        /// <param name="openFlags">Store open flag.</param>
        /// <returns>Exception if it happened; <c>null</c> otherwise.</returns>
        [CanBeNull]
        public static Exception TryOpen([NotNull] this X509Store x509Store, OpenFlags openFlags)
        {
            // Check arguments
            Always.RequiresNotNull(x509Store, nameof(x509Store));

            // Try calling the function
            try
            {
                // Only argument, cryptographic and security failures are turned into return
                // values; any other exception type still propagates to the caller.
                x509Store.Open(openFlags);
            }
            catch (ArgumentException exception)
            {
                return exception;
            }
            catch (CryptographicException exception)
            {
                return exception;
            }
            catch (SecurityException exception)
            {
                return exception;
            }

            // Return success
            return null;
        }
    }
}
