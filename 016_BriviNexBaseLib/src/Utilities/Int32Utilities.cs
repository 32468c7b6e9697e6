using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Utilities;

/// <summary>
/// Utility methods for <see cref="Int32"/> struct.
/// </summary>
[ComVisible(false)]
public static class Int32Utilities
{
    /// <summary>
    ///   Adds two integers, applies clamping on overflow or underflow.
    ///   E.g. ClampedAdd(1, 2) = 3,  ClampedAdd(int.MaxValue, 1) = int.MaxValue.
    /// </summary>
    public static int ClampedAdd(int first, int second)
    {
        // Widening to long keeps the exact sum, e.g. int.MaxValue + 1 = 2147483648, which is then
        // clamped back to int.MaxValue.
        return (int)Math.Max(Int32.MinValue, Math.Min((long)first + (long)second, Int32.MaxValue));
    }

    /// <summary>
    ///   Converts a sequence of decimal digits to an integer number.
    /// </summary>
    /// <remarks>
    ///   The first (least significant) digit occurs first in the <paramref name="digits"/> parameter.
    /// </remarks>
    public static int FromDigits([NotNull] IEnumerable<int> digits)
    {
        Always.RequiresNotNull(digits, nameof(digits));
        // This pass enumerates digits once, and the overload enumerates it again, so the sequence
        // must yield the same items each time.
        Always.Requires<ArgumentOutOfRangeException>(digits.All(i => (0 <= i) && (i < 10)), nameof(digits));

        return FromDigits(digits, 10);
    }

    /// <summary>
    ///   Converts a sequence of digits in the given <paramref name="radix"/> to an integer number.
    /// </summary>
    /// <remarks>
    ///   The first (least significant) digit occurs first in the <paramref name="digits"/> parameter.
    /// </remarks>
    public static int FromDigits([NotNull] IEnumerable<int> digits, int radix)
    {
        Always.RequiresNotNull(digits, nameof(digits));
        Always.Requires<ArgumentOutOfRangeException>((radix > 1), nameof(radix));
        // A radix of 1 or less is rejected, so every digit lies in 0..radix-1.
        Always.Requires<ArgumentOutOfRangeException>(digits.All(i => (0 <= i) && (i < radix)), nameof(digits));

        int result = 0;
        int multiplier = 1;
        foreach (var digit in digits)
        {
            // Digits come least significant first, e.g. {3, 2, 1} in radix 10 gives 3 + 20 + 100 =
            // 123.
            result += multiplier * digit;
            // Unlike ClampedAdd, this arithmetic is not clamped and may overflow on long
            // sequences.
            multiplier *= radix;
        }

        return result;
    }
}
