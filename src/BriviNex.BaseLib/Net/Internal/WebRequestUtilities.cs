using System;
using System.Net;
using System.Runtime.InteropServices;
using System.Security;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Net.Internal
{
    /// <summary>
    /// Contains static members for classes derived from <see cref="System.Net.WebRequest"/>.
    /// </summary>
    [ComVisible(false)]
    internal static class WebRequestUtilities
    {
        #region Public Methods

        /// <summary>
        /// Safely creates a new instance of <see cref="WebRequest"/>
        /// for a specified URI string.
        /// </summary>
        /// <param name="requestUriString">The URI string.</param>
        /// <returns>
        /// An instance of a class descended from <see cref="WebRequest"/>.
        /// If the request cannot be created, returns null.
        /// </returns>
        [CanBeNull]
        public static WebRequest SafeCreate([NotNull] string requestUriString)
        {
            // Any error is dropped here; use TryCreate to find out why creation failed.
            return TryCreate(requestUriString, out WebRequest webRequest) == null ? webRequest : null;
        }

        /// <summary>
        /// Safely creates a new instance of <see cref="WebRequest"/>
        /// for a specified URI.
        /// </summary>
        /// <param name="requestUri">The URI.</param>
        /// <returns>
        /// An instance of a class descended from <see cref="WebRequest"/>.
        /// If the request cannot be created, returns null.
        /// </returns>
        [CanBeNull]
        public static WebRequest SafeCreate([NotNull] Uri requestUri)
        {
            return TryCreate(requestUri, out WebRequest webRequest) == null ? webRequest : null;
        }

        /// <summary>
        /// Tries to create a new instance of <see cref="WebRequest"/>
        /// for a specified URI string.
        /// </summary>
        /// <param name="requestUriString">The URI string.</param>
        /// <param name="webRequest">Receives an instance of a class descended from <see cref="WebRequest"/>.</param>
        /// <returns>
        /// The error that occurred when this method was invoked;
        /// or null if this method completed successfully.
        /// </returns>
        /// <seealso cref="SafeCreate(string)"/>
        [CanBeNull]
        public static Exception TryCreate([NotNull] string requestUriString, [CanBeNull] out WebRequest webRequest)
        {
            // Cleared first so callers never see a stale request when an error is returned.
            webRequest = null;
            try
            {
                // Only the three listed exception types are turned into return values; any other
                // exception from Create still propagates to the caller.
                webRequest = WebRequest.Create(requestUriString);
            }
            catch (NotSupportedException exception)
            {
                return exception;
            }
            catch (SecurityException exception)
            {
                return exception;
            }
            catch (UriFormatException exception)
            {
                return exception;
            }

            return null;
        }

        /// <summary>
        /// Tries to create a new instance of <see cref="WebRequest"/>
        /// for a specified URI.
        /// </summary>
        /// <param name="requestUri">The URI.</param>
        /// <param name="webRequest">Receives an instance of a class descended from <see cref="WebRequest"/>.</param>
        /// <returns>
        /// The error that occurred when this method was invoked;
        /// or null if this method completed successfully.
        /// </returns>
        /// <seealso cref="SafeCreate(Uri)"/>
        [CanBeNull]
        public static Exception TryCreate([NotNull] Uri requestUri, [CanBeNull] out WebRequest webRequest)
        {
            webRequest = null;
            try
            {
                // Unlike the string overload, no UriFormatException is caught, because the Uri has
                // already been parsed.
                webRequest = WebRequest.Create(requestUri);
            }
            catch (NotSupportedException exception)
            {
                return exception;
            }
            catch (SecurityException exception)
            {
                return exception;
            }
            return null;
        }

        #endregion
    }
}
