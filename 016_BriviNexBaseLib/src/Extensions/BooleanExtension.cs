using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Extensions
{

/// <summary>
/// Extension methods for the <see cref="bool"/> type.
/// </summary>

[ComVisible(false)]
public static class BooleanExtension
{
    #region Conversion
    // ------------------------------------------------------------------------

    /// <summary>
    /// Converts a value of <see cref="bool"/> to a value of the <see cref="Sign"/> enumeration type.
    /// </summary>

    public static Sign ToSign(
        this bool value)
    {
        // There is no zero result: false always maps to Negative.
        return value ? Sign.Positive : Sign.Negative;
    }
    #endregion

    #region ToString()
    // ------------------------------------------------------------------------

    /// <summary>
    /// Returns a string containing the text representation of the value.
    /// </summary>

    [NotNull]
    public static string ToString(
        this bool value, [CanBeNull] IFormatProvider provider)
    {
        // Boolean text is "True" or "False" whatever the culture.
        return value.ToString();
    }

    /// <summary>
    /// Gets the representation of this instance as a Yes/No string.
    /// </summary>

    [NotNull]
    public static string ToYesNoString(
        this bool value)
    {
        // The words are fixed lowercase English and are not localized.
        return value ? "yes" : "no";
    }

    /// <summary>
    /// Gets the representation of this instance as a Yes/No string (with initial letter capitalized).
    /// </summary>

    [NotNull]
    public static string ToYesNoStringCapitalized(
        this bool value)
    {
        return value ? "Yes" : "No";
    }

    #endregion
}

}
