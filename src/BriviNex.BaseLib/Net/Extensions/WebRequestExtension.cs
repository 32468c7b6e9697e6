using System;
using System.Net;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Net.Extensions
{
    /// <summary>
    /// Contains extension methods for <see cref="System.Net.WebRequest"/>.
    /// </summary>
    internal static class WebRequestExtension
    {
        #region Public Extension Methods

        /// <summary>
        /// Safely gets the response to the given WEB request.
        /// </summary>
        /// <returns>The response, or null.</returns>
        [CanBeNull]
        public static WebResponse SafeGetResponse([NotNull] this WebRequest webRequest)
        {
            Exception error = TryGetResponse(webRequest, out WebResponse webResponse);
            if (error == null)
            {
                return webResponse;
            }
            (error as WebException)?.Response?.Close();
            return null;
        }

        /// <summary>
        /// Gets the response to the given WEB request.
        /// </summary>
        /// <param name="webRequest">The WEB request.</param>
        /// <param name="webResponse">Receives the WEB response.</param>
        /// <returns>
        ///     The error that occurred when this method was invoked;
        ///     or null if this method completed successfully.
        /// </returns>
        [CanBeNull]
        public static Exception TryGetResponse([NotNull] this WebRequest webRequest, [CanBeNull] out WebResponse webResponse)
        {
            webResponse = null;
            try
            {
                // Every exception is caught, including for 4xx and 5xx statuses, which GetResponse
                // reports by throwing WebException.
                webResponse = webRequest.GetResponse();
            }
            catch (Exception exception)
            {
                return exception;
            }
            return null;
        }

        #endregion
    }
}
