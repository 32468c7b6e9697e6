using System;
using System.Collections;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Extensions.Internal;

/// <summary>
/// Extension methods for the boolean value type.
/// </summary>
[ComVisible(false)]
public static class BooleanExtension
{
    /// <summary>
    /// Returns whether <i>x</i> (the first operand) implies <i>y</i> (the second operand), in the context of two-valued logic.
    /// </summary>
    /// <remarks>
    /// This extension method always returns <c>true</c>, except when <i>x</i> (the first operand) is <i>true</i>
    /// and <i>y</i> (the second operand) is <i>false</i> when it returns <c>false</c>.
    /// </remarks>
    public static bool Implies(this bool x, bool y)
    {
        // Non-short-circuit OR is used deliberately; both operands are already evaluated bools, so
        // the result equals the truth table of material implication: only true implies false
        // yields false.
        return !x | y;
    }

    /// <summary>
    /// Returns the string representation of the boolean value (either <c>"1"</c> or <c>"0"</c>).
    /// </summary>
    [NotNull]
    public static string To0Or1String(this bool value)
    {
        // The result is independent of culture, so it is suitable for wire formats and protocol
        // texts.
        return value ? "1" : "0";
    }

    /// <summary>
    /// Returns a string that represents the boolean value as a ballot box with or without a check mark.
    /// </summary>
    [NotNull]
    public static string ToBallotBoxWithCheck(this bool value)
    {
        // These are the Unicode ballot box characters; a font or console without them shows
        // replacement glyphs.
        return value ? "☑" : "☐";
    }

    /// <summary>
    /// Converts this boolean value to a <see cref="BitArray"/> with a single bit.
    /// </summary>
    /// <returns>
    /// A <see cref="BitArray"/> with a single bit.
    /// </returns>
    [NotNull]
    public static BitArray ToBitArray(this bool value)
    {
        // A single bit holding the value, so bit 0 equals the boolean.
        return ToBitArray(value, 1);
    }

    /// <summary>
    /// Converts this boolean value to a <see cref="BitArray"/> that has the specified number of bits.
    /// </summary>
    /// <param name="bitCount">
    /// Number of bits to be in the resulting bit array.
    /// </param>
    /// <returns>
    /// A <see cref="BitArray"/> with the specified number of bits.
    /// </returns>
    [NotNull]
    public static BitArray ToBitArray(this bool value, int bitCount)
    {
        // A negative bitCount makes the BitArray constructor throw ArgumentOutOfRangeException;
        // zero yields an empty array regardless of the value.
        BitArray bitArray = new BitArray(bitCount);

        if (value)
        {
            // All bits are set for true; for false the array keeps the constructor default of all
            // zeros.
            bitArray.SetAll(true);
        }

        return bitArray;
    }

    /// <summary>
    /// Returns the integer representation of the boolean value (either <c>1</c> or <c>0</c>).
    /// </summary>
    public static int To0Or1Integer(this bool value)
    {
        return value ? 1 : 0;
    }

    /// <summary>
    /// Returns the string representation of the boolean value.
    /// </summary>
    /// <returns>
    /// "on" if the value is true, "off" if the value is false.
    /// </returns>
    [NotNull]
    public static string ToOnOrOffString(this bool value)
    {
        return value ? "on" : "off";
    }

    /// <summary>
    /// Converts a value that represents a boolean value (true or false) into a <see cref="Sign"/> representation.
    /// </summary>
    public static Sign ToSign(this bool value)
    {
        // False maps to Negative, never to a zero or neutral sign.
        return value ? Sign.Positive : Sign.Negative;
    }

    /// <summary>
    /// Returns the string representation of the boolean value.
    /// </summary>
    /// <param name="provider">
    /// An object that supplies culture-specific formatting information.
    /// </param>
    /// <remarks>
    /// <para>
    /// The .NET Framework supplies a boolean type that provides formatting for only the two strings: "true" and "false".
    /// Much of the time, however, applications must present Boolean data in other ways. For example, a Web application that
    /// collects information from users might use extension methods <see cref="ToYesOrNoString">ToYesOrNoString</see>
    /// and <see cref="ToOnOrOffString">ToOnOrOffString</see>
    /// to present Boolean data as the words "yes" or "no" or as the words "on" and "off", depending on the context.
    /// Depending on the situation, you might want Boolean data to be represented by "true" or "false",  "on" or "off" or "open"
    /// or "closed", "enable" or "disable", "1" or "0", or "yes" or "no". Because the same application might use many of these
    /// representations, simply writing value.ToString() for each value won't always produce the correct output.
    /// </para>
    /// </remarks>
    [NotNull]
    public static string ToString(
        this bool value,
        [CanBeNull] IFormatProvider provider)
    {
        // The provider is accepted but not consulted, so the result is always the invariant "True"
        // or "False" whatever culture is passed.
        return value.ToString();
    }

    /// <summary>
    /// Returns the string representation of the boolean value.
    /// </summary>
    /// <returns>
    /// "yes" if the value is true, "no" if the value is false.
    /// </returns>
    [NotNull]
    public static string ToYesOrNoString(this bool value)
    {
        return value ? "yes" : "no";
    }

    /// <summary>
    /// Returns the string representation of the boolean value.
    /// </summary>
    /// <returns>
    /// "Yes" if the value is true, "No" if the value is false.
    /// </returns>
    [NotNull]
    public static string ToYesOrNoStringCapitalized(this bool value)
    {
        return value ? "Yes" : "No";
    }
}
