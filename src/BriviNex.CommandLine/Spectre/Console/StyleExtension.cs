using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics;
using Spectre.Console;

namespace BriviNex.CommandLine.Spectre.Console;

/// <summary>
/// Extension method for the <see cref="Style"/> class.
/// </summary>
public static class StyleExtension
{
    /// <summary>
    /// Creates a clone of this <see cref="Style"/> with all the same values, including a copy of its decorations (i.e. does not affect the original object).
    /// </summary>
    [Pure]
    public static Style DeepClone(this Style style)
    {
        Always.RequiresNotNull(style);

        // Builds a new Style from the same four values, so the result is a separate object from
        // the original.
        return new Style(style.Foreground, style.Background, style.Decoration, style.Link);
    }
}
