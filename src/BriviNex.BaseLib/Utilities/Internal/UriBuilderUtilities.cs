using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Utilities.Internal;

/// <summary>
/// Utility methods applicable to <see cref="UriBuilder"/> class.
/// </summary>
[ComVisible(false)]
public static class UriBuilderUtilities
{
    /// <summary>
    /// Safe version of <see cref="UriBuilder(string)">UriBuilder</see>, which does not throw on errors.
    /// </summary>
    /// <param name="uri">The uri.</param>
    /// <returns>The UriBuilder if successful, <c>null</c> otherwise.</returns>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    public static UriBuilder SafeNew([NotNull] string uri)
    {
        // A null uri throws here, before TryNew, so only format errors turn into a null result.
        return TryNew(
                Always.PassThroughNonNull(uri), out var uriBuilder) == null
                        ? uriBuilder
                        : null;
    }

    /// <summary>
    /// Safe version of <see cref="UriBuilder(string)">UriBuilder</see>, which does not throw on errors.
    /// </summary>
    /// <param name="uri">The url.</param>
    /// <param name="uriBuilder">Where to store the result.</param>
    /// <returns>Either <c>null</c> if the operation was successful, otherwise an exception object
    /// that describes the reason for the failure.</returns>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    public static Exception TryNew([NotNull] string uri, [CanBeNull] out UriBuilder uriBuilder)
    {
        Always.RequiresNotNull(uri);

        uriBuilder = null;
        try
        {
            uriBuilder = new UriBuilder(uri);
        }
        catch (UriFormatException exception) { return exception; }
        return null;
    }
}
