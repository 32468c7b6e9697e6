using System;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Utilities
{
    /// <summary>
    /// Provides <i>Uri</i> utilities and extensions methods.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class UriBuilderUtilities
    {
        /// <summary>
        /// Safe version of the <b>UriBuilder</b> constructor that takes a string.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <returns>
        /// <b>UriBuilder</b> constructed from the <paramref name="uri"/>; <c>null</c> if a format exception occurs.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This method is an easy way to decrease the clutter in the code from the custom code exception handling
        /// presence.
        /// </para>
        /// </remarks>
        [CanBeNull, Annotations.Throws(typeof(ArgumentNullException))]
        public static UriBuilder SafeNew([NotNull] string uri)
        {
            UriBuilder uriBuilder;
            // The argument is checked here as well as inside TryNew, so a null still throws
            // ArgumentNullException rather than returning null.
            var format_exception = TryNew(Diagnostics.Always.PassThroughNonNull(uri, nameof(uri)), out uriBuilder);
            // A non-null exception means failure; the builder is then null anyway, and null is
            // returned.
            return (format_exception != null ? null : uriBuilder);
        }

        /// <summary>
        /// Attempts to make an <b>UriBuilder</b> object from the specified string.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="uriBuilder">Resulting <b>UriBuilder</b> object on success; <c>null</c> on failure.</param>
        /// <returns>
        /// A system exception object on failure; <c>null</c> on success.
        /// </returns>
        [CanBeNull, Annotations.Throws(typeof(ArgumentNullException))]
        public static Exception TryNew([NotNull] string uri, [CanBeNull] out UriBuilder uriBuilder)
        {
            #region Argument Validation

            Diagnostics.Always.RequiresNotNull(uri, nameof(uri));

            #endregion

            // Assigned before the try so the out value is null on every failure path.
            uriBuilder = null;

            try
            {
                // Only UriFormatException is caught; any other exception from the constructor
                // still propagates to the caller.
                uriBuilder = new UriBuilder(uri);
            }
            catch (UriFormatException exc)
            {
                // The exception is returned rather than thrown, so callers test the result for
                // null instead of catching.
                return exc;
            }

            return null;
        }
    }
}
