using System;
using System.Collections;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Extensions.Internal;

/// <summary>
/// Extension methods for the double value type.
/// </summary>
[ComVisible(false)]
public static class DoubleExtension
{
    /// <summary>
    /// Returns true if the value can be precisely represented by <see cref="float"/>; false otherwise.
    /// </summary>
    /// <returns>
    /// true if it determinate fits to <see cref="Single"/>, or it is infinite value or number;
    /// or if it indeterminate can fit to <see cref="Single"/>; false otherwise.
    /// </returns>
    public static bool FitsToSingle(this double value)
    {
        // Zero, NaN and infinities all have exact float counterparts, so they count as fitting.
        if (value.Equals(0.0)
            || double.IsInfinity(value)
            || double.IsNaN(value)
            || DoubleUtilities.SafeIsNegativeInfinity(value)
            || DoubleUtilities.SafeIsPositiveInfinity(value))
        {
            return true;
        }

        // Only range is checked, not precision: 0.1 passes although float cannot hold it exactly,
        // and magnitudes below float.Epsilon are rejected because they would underflow.
        return ((value >= float.MinValue && value <= -float.Epsilon)
            || (value >= float.Epsilon && value <= float.MaxValue));
    }

    /// <summary>
    /// Determines whether this value is positive infinity (see <see cref="DoubleUtilities.SafeIsPositiveInfinity"/>).
    /// </summary>
    public static bool SafeIsPositiveInfinity(this double value) => DoubleUtilities.SafeIsPositiveInfinity(value);

    /// <summary>
    /// Determines whether this value is exactly equal to another number.
    /// </summary>
    public static bool PreciseEquals(this double value, double other)
    {
        // A direct comparison; NaN never equals NaN, and 0.0 equals -0.0.
        return other == value;
    }

    /// <summary>
    /// Converts this double value to a <see cref="BitArray"/>.
    /// </summary>
    /// <returns>
    /// A <see cref="BitArray"/>.
    /// </returns>
    [NotNull]
    public static BitArray ToBitArray(this double value)
    {
        // Always 64 bits in machine byte order; on little-endian hosts index 63 is the sign bit.
        return new BitArray(BitConverter.GetBytes(value));
    }
}
