using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Extensions.Internal;

/// <summary>
/// Extension methods for <see cref="System.UriBuilder"/> class.
/// </summary>
[ComVisible(false)]
public static class UriBuilderExtension
{
    #region Public Methods

    /// <summary>
    /// Gets the <see cref="Uri"/> object if no exception occurs.
    /// </summary>
    /// <param name="uriBuilder">
    /// The builder.
    /// </param>
    /// <returns>
    /// The <see cref="Uri"/> object if the operation is successful, or <b>null</b> otherwise.
    /// </returns>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    public static Uri SafeGetUri([NotNull] this UriBuilder uriBuilder)
    {
        Always.RequiresNotNull(uriBuilder, nameof(uriBuilder));

        try
        {
            // Only UriFormatException is turned into null; any other exception thrown while
            // building still reaches the caller.
            return uriBuilder.Uri;
        }
        catch (UriFormatException)
        {
            return null;
        }
    }

    #endregion
}
