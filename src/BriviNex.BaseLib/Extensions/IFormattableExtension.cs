using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Extensions
{

/// <summary>
/// Provides methods extending the <see cref="System.IFormattable"/> interface.
/// </summary>
[ComVisible(false)]
public static class IFormattableExtension
{

    /// <summary>
    /// Converts the value of the current object to its equivalent string representation using the specified format.
    /// </summary>
    /// <remarks>
    /// This is similar to the <see cref="IFormattable.ToString"/> method, except that the invariant culture is
    /// used to format the value. 
    /// </remarks>
    /// <param name="formattable">The current object to convert.</param>
    /// <param name="format">
    /// The format requested.
    /// </param>
    /// <returns>
    /// The string representation of the current object.
    /// </returns>
    [NotNull]
    [Description( "Converts the value of the current object to its equivalent string representation using the specified format." )]
    public static string ToString( [NotNull] this IFormattable formattable, [CanBeNull] string format )
    {
        Always.RequiresNotNull( formattable, nameof( formattable ) );

        // The invariant culture is passed as the format provider, so the value is formatted
        // independently of the current culture, as the remark states.
        return formattable.ToString( format, CultureInfo.InvariantCulture );
    }
}

}
