using System;
using System.Collections;
using System.Globalization;
using JetBrains.Annotations;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Internal
{

/// <summary>
/// Compares two strings logically, which means numerical parts being compared as numbers, as opposed to character-by-character comparison.
/// </summary>
/// <remarks>
/// THIS FILE IS SHARED BETWEEN MANY LIBRARIES. UPDATE THE .PROJ FILE OF EACH PROJECT (.csproj or .vbproj)
/// TO CONTAIN &gt;Compile Include="..\..\BaseLib\Sa_Internal\StringLogicalComparer.cs" Link="Internal\...-->
/// </remarks>
[System.Runtime.InteropServices.ComVisible(false)]
public class StringLogicalComparer : IComparer
{

/// <summary>
/// Compares two objects and returns a value indicating whether one is less than, equal to, or greater than the other.
/// </summary>
/// <param name="x">The first comparand.</param>
/// <param name="y">The second comparand.</param>
/// <returns>
/// A signed integer that indicates the relative values of the comparison objects: less than zero means the first
/// object is less than the second. Zero means the two objects are equal. Greater than zero means the first object
/// is greater than the second.
/// </returns>
[MLA.Ignore]
public int Compare(object x, object y)
{
    // Arguments that are not strings are compared by their ToString text; a null argument stays
    // null.
    string strX = x as string ?? x?.ToString();
    string strY = y as string ?? y?.ToString();
    return Compare(strX, strY);
}

/// <summary>
/// Compares two strings logically, which means numerical parts being compared as numbers, as opposed to character-by-character comparison.
/// </summary>
/// <param name="strX">The first string.</param>
/// <param name="strY">The second string.</param>
public static int Compare([CanBeNull] string strX, [CanBeNull] string strY)
{
    // Null sorts before every string, and two nulls are equal.
    if (strX == null)
    {
        if (strY == null)
            return 0;
        return -1;
    }

    if (strY == null)
        return +1;

    int x = 0;
    int y = 0;

    int xLen = strX.Length;
    int yLen = strY.Length;

    while (x < xLen && y < yLen)
    {

        // Added after 3.1.553.1:
        bool skipCharacter = false;
        // Upper-casing with the invariant culture makes the comparison case-insensitive, whatever
        // the current culture is.
        char charX = char.ToUpper(strX[x], CultureInfo.InvariantCulture);
        char charY = char.ToUpper(strY[y], CultureInfo.InvariantCulture);
        // Runs of up to 8 hex digits are tried first, but they are compared as hex values only
        // when both runs have the same length. Runs of unequal length fall through to the decimal
        // or character comparison below.
        if (Uri.IsHexDigit(charX) && Uri.IsHexDigit(charY))
        {
            int xIncrement = GetHex(strX, x, out long xValue, out int xHexDigitCount);
            int yIncrement = GetHex(strY, y, out long yValue, out int yHexDigitCount);
            if (xHexDigitCount > 0 && xHexDigitCount == yHexDigitCount)
            {
                skipCharacter = true;
                if (xValue < yValue)
                    return -1;
                if (xValue > yValue)
                    return +1;
                x = xIncrement;
                y = yIncrement;
            }
        }
        if (!skipCharacter)
        {
            if ((char.IsDigit(charX)) && (char.IsDigit(charY)))
            {
                // Decimal runs are compared by value, so "file9" sorts before "file10" and "007"
                // equals "7".
                x = GetInt(strX, x, out int xInt);
                y = GetInt(strY, y, out int yInt);
                if (xInt < yInt)
                    return -1;
                if (xInt > yInt)
                    return +1;
                // When a run does not parse, GetInt reports -1 and leaves the index where it was.
                // Stepping both indexes by one character keeps the loop from stalling.
                if (xInt < 0)
                {
                    x++;
                    y++;
                }
            }
            else
            {
                if (charX < charY)
                    return -1;
                if (charX > charY)
                    return +1;
                x++;
                y++;
            }
        }
    }
    // When one string runs out first, the shorter one sorts first, so "ab" comes before "abc".
    if (x >= xLen && y >= yLen)
        return 0;
    if (x < xLen)
        return +1;
    return -1;
}

/// <summary>
/// Tries to get an integer value at a given position of a string.
/// </summary>
/// <param name="s">The string to get the value from.</param>
/// <param name="index">The index in the string to take the value from.</param>
/// <param name="value">The integer value found in the string.</param>
/// <returns>
/// The index to the first character after the integer found in the input string; or the original index if not found.
/// </returns>
private static int GetInt([NotNull] string s, int index, out int value)
{
    // Must not be more than Int32.MaxValue, and Int32.MaxValue has 10 places.
    int i;
    int k = index;
    // At most 10 digits are read, so a longer run of digits is split into separate numbers.
    for (i = 0; i < 10 && k < s.Length && char.IsDigit(s[k]); k++, i++)
    {

    }
    if (i > 0)
    {
        if (int.TryParse(s.Substring(index, i), out value))
            return k;
    }
    // -1 marks "no number" and is smaller than any value that parses.
    value = -1;
    return index;
}

/// <summary>
/// Tries to get a hexadecimal value at a given position of a string.
/// </summary>
/// <param name="s">The string to get the value from.</param>
/// <param name="index">The index in the string to take the value from.</param>
/// <param name="value">The hexadecimal value that was found.</param>
/// <param name="count">The count of hexadecimal digits.</param>
/// <returns>
/// The index to the first character after the hexadecimal digits found in the input string; or the original index if not found.
/// </returns>
private static int GetHex([NotNull] string s, int index, out long value, out int count)
{
    int i = index;
    count = 0;
    // Eight hex digits fit in 32 bits, so the long result is never negative and the parse cannot
    // overflow. Uri.IsHexDigit accepts only ASCII hex digits.
    while (count < 8 && i < s.Length && Uri.IsHexDigit(s[i]))
    {
        i++;
        count++;
    }
    if (count > 0)
    {
        if (long.TryParse(s.Substring(index, count), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
            return i;
    }
    count = 0;
    value = 0;
    return index;
}

}

} // namespace BriviNex.BaseLib.Internal
