using System.Collections;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Collections.Internal
{

/// <summary>
/// Consider two elements that are strings, compare them by logical order.
/// Please do not use <see cref="IComparer.Compare"/>, but the static <see cref="Compare(string,string)"/> method instead.
/// </summary>
/// <remarks>
/// <para>
/// Based on the Janus StringLogicalComparer class, made public.
/// </para>
/// <para>
/// This class is best used with the <b>BinaryInsert</b> method in an <b>ArrayList</b>.
/// </para>
/// <para>
/// For logical string comparison, use the <see cref="Compare(string, string)">Compare</see> static method.
/// For uniformity (binary search, etc.), use the <see cref="IComparer.Compare">Compare</see> inherited from <b>IComparer</b>.
/// </para>
/// </remarks>
[ComVisible(false)]
public class StringLogicalComparer : IComparer
{
    /// <inheritdoc/>
    public int Compare(object x, object y)
    {
        // Non-string objects are compared by their ToString text; null stays null and sorts first.
        var strX = x as string ?? x?.ToString();
        var strY = y as string ?? y?.ToString();

        return Compare(strX, strY);
    }

    /// <summary>
    /// Compare two strings, using logical comparison.
    /// </summary>
    public static int Compare([CanBeNull] string strX, [CanBeNull] string strY)
    {
        // Deal with null strings
        // Null is less than empty string.

        if (strX == null)
        {
            if (strY == null)
                return 0;
            else
                return -1;
        }
        else
        {
            if (strY == null)
                return 1;
        }

        var ix = 0;
        var iy = 0;

        var lx = strX.Length;
        var ly = strY.Length;

        // Parse both strings from left to right

        while (ix < lx && iy < ly)
        {
            var isHex = false;

            // Upper-casing with the invariant culture makes the comparison case-insensitive and
            // the same in every locale.
            var chx = char.ToUpper(strX[ix], CultureInfo.InvariantCulture);
            var chy = char.ToUpper(strY[iy], CultureInfo.InvariantCulture);

            // Hex runs are tried first, but only runs with the same number of digits are compared
            // by value; otherwise the code falls back to the decimal or character rules.
            if (Uri.IsHexDigit(chx) && Uri.IsHexDigit(chy))
            {
                var nextHexIndex = GetHex(strX, ix, out var hex, out var digits);
                var nextHexIndexY = GetHex(strY, iy, out var hexY, out var digitsY);

                // With "0A" against "FF" both runs have 2 digits, so 0x0A < 0xFF and the first
                // string sorts first.
                if (digits > 0 && digits == digitsY)
                {
                    isHex = true;

                    if (hex < hexY)
                        return -1;
                    else if (hex > hexY)
                        return 1;
                    else
                    {
                        ix = nextHexIndex;
                        iy = nextHexIndexY;
                    }
                }
            }

            // Digits are hex digits too, so this path is reached only when the hex run lengths
            // differ, for example "9" against "10".
            if (!isHex)
            {
                if (char.IsDigit(chx) && char.IsDigit(chy))
                {
                    // Both are digits

                    ix = GetInt(strX, ix, out var valX);
                    // Decimal runs compare by value, so "9" sorts before "10".
                    iy = GetInt(strY, iy, out var valY);

                    if (valX < valY)
                        return -1;
                    else if (valX > valY)
                        return 1;

                    // A value of -1 means the run could not be parsed and the index did not move,
                    // so both positions step one character to keep the loop going.
                    if (valX < 0)
                    {
                        // If 'long' numbers are ever required, a new method GetLong has to be introduced.
                        // This is supposed to be faster path for systems with native 'int' (32-bit) support.
                        ix++;
                        iy++;
                    }
                }
                else
                {
                    // Compare two characters

                    if (chx < chy)
                        return -1;
                    else if (chx > chy)
                        return 1;

                    // Both strings advance together; the first differing character decides the
                    // order.
                    ix++;
                    iy++;
                }
            }
        }

        // The parts of both strings are exhausted

        if (ix >= lx || iy >= ly)
        {
            // At least one string is exhausted

            if (ix >= lx && iy >= ly)
            {
                // Both strings are exhausted

                // We actually 'are' fully equal
                return 0;
            }
            else
            {
                // Only one of the strings is exhausted; the shorter one is sorted first

                if (ix >= lx)
                    return -1;
                else
                    return 1;
            }
        }
        else
        {
            // No string is exhausted, while the loop has ended ==> can never happen

            return 0;
        }
    }

    private static int GetInt([NotNull] string s, int index, out int value)
    {
        var count = 0;
        var i = index;

        // The scan stops after 10 digits, so a longer run is read in parts of at most 10 digits.
        while (count < 10 && i < s.Length && char.IsDigit(s[i]))
        {
            i++;
            count++;
        }

        // At least 'one' digit
        if (count > 0)
        {
            // A 10-digit run above int.MaxValue fails to parse; for example, 9999999999 returns -1
            // with the index unchanged.
            if (int.TryParse(s.Substring(index, count), out value))
                return i;
        }

        value = -1;
        return index;
    }

    private static int GetHex([NotNull] string s, int index, out long value, out int count)
    {
        count = 0;
        var i = index;

        // The run is capped at 8 hex digits, so its value always fits in a long.
        while (count < 8 && i < s.Length && Uri.IsHexDigit(s[i]))
        {
            i++;
            count++;
        }

        // At least 'one' digit
        if (count > 0)
        {
            if (long.TryParse(s.Substring(index, count), NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo, out value))
                return i;
        }

        // When nothing is read, the digit count is reset to zero, and the caller then treats the
        // run as not hex.
        count = 0;
        value = 0;
        return index;
    }
}

}
