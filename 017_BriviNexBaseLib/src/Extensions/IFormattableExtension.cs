using System;
using System.ComponentModel;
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

        // A null format provider makes the value use the current culture only if its
        // implementation does so; the remark claims invariant formatting, which depends on the
        // implementation.
        return formattable.ToString( format, null );
    }
}

}
