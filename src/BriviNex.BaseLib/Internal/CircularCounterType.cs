using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNexBaseLibAnnotations = BriviNex.BaseLib.Annotations;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Internal
{

/// <summary>
/// Represents an integer counter type which counts in a circular fashion.
/// </summary>
// ReSharper disable once InconsistentNaming
// Must be public because of unblessed DelphiWrapper
[System.Runtime.InteropServices.ComVisible(false)]
public class CircularCounterType
{

/// <summary>
/// Initializes a new instance of the <see cref="CircularCounterType"/> class.
/// </summary>
/// <param name="minimumValue">The value used after the maximum value to restart the counting.</param>
/// <param name="maximumValue">The value used before the minimum value to restart the counting.</param>
public CircularCounterType(long minimumValue, long maximumValue)
{
    // Both bounds must be non-negative; whether the maximum lies below the minimum is checked
    // further down through the count.
    Always.Requires(minimumValue >= 0, nameof(minimumValue));
    Always.Requires(maximumValue >= 0, nameof(maximumValue));
    // This is the inclusive count of values. For 0..65535 it is 65536, for 1..65535 it is 65535,
    // and equal bounds give 1.
    long numberOfValues = maximumValue - minimumValue + 1;
    // A maximum below the minimum makes the count zero or negative, and that is rejected here.
    Always.Requires(numberOfValues >= 1);
    // The displacements reach half the range in each direction. For 65536 values they run from
    // -32768 to +32768; for 5 values, from -2 to +2.
    MaximumDisplacement = numberOfValues / 2;
    MaximumValue = maximumValue;
    MinimumDisplacement = -(numberOfValues / 2);
    MinimumValue = minimumValue;
    NumberOfValues = numberOfValues;

}

/// <summary>
/// Gets the maximum displacement.
/// </summary>
// ReSharper disable once InconsistentNaming
public long MaximumDisplacement { get; }

/// <summary>
/// Gets the minimum displacement.
/// </summary>
// ReSharper disable once InconsistentNaming
public long MinimumDisplacement { get; }

/// <summary>
/// Gets the circular counter's largest value.
/// </summary>
public long MaximumValue { get; }

/// <summary>
/// Gets the circular counter's smallest value.
/// </summary>
public long MinimumValue { get; }

/// <summary>
/// Gets the circular counter's number of different values.
/// </summary>
public long NumberOfValues { get; }

/// <summary>
/// Compares two circular counter values for order relationship.
/// </summary>
/// <param name="first">The first value.</param>
/// <param name="second">The second value.</param>
/// <returns>
/// Zero, if the values are equal;
/// greater than zero, if the first value is considered to be greater than the second;
/// less than zero, if the first value is considered to be less than the second.
/// </returns>
[Pure]
public int Compare(long first, long second)
{
    Always.Requires((MinimumValue <= first) && (first <= MaximumValue));
    Always.Requires((MinimumValue <= second) && (second <= MaximumValue));
    // The magnitude of this difference is at most NumberOfValues - 1, so it cannot overflow a
    // long.
    long distance = first - second;

    if (distance == 0)
        return 0;
    // A positive gap of up to half the range means first is ahead. A larger gap means second has
    // wrapped past the maximum, so first is behind.
    if (distance > 0)
    {
        // For an even count, a gap of exactly +n/2 gives +1 and a gap of -n/2 gives -1, so
        // swapping the arguments still flips the sign.
        if (distance <= MaximumDisplacement)
            return +1;
        return -1;
    }
    // Negative gaps follow the same rule. For 0..65535, Compare(10, 65530) has a gap of -65520,
    // which is below -32768, so 10 counts as the greater value.
    if (distance >= MinimumDisplacement)
        return -1;
    return +1;

}

/// <summary>
///  Decrements the specified value by one.
/// </summary>
/// <param name="value">The value.</param>
public void Decrement(ref long value)
{
    value = Predecessor(value);

}

/// <summary>
///  Determines the displacement between two circular counter values.
/// </summary>
/// <param name="first">The first value.</param>
/// <param name="second">The second value.</param>
/// <returns>
/// The displacement value.
/// </returns>
[Pure]
public long Displacement(long first, long second)
{
    Always.Requires((MinimumValue <= first) && (first <= MaximumValue));
    Always.Requires((MinimumValue <= second) && (second <= MaximumValue));

    // The result always lies within MinimumDisplacement..MaximumDisplacement. For 0..65535,
    // Displacement(0, 65535) is -65535 and is corrected to +1; Displacement(65535, 0) becomes -1.
    long displacement = first - second;
    if (displacement == 0)
        return 0;
    if (displacement > 0)
    {
        if (displacement > MaximumDisplacement)
            displacement -= NumberOfValues;
    }
    else
    {
        if (displacement < MinimumDisplacement)
            displacement += NumberOfValues;
    }
    return displacement;

}

/// <summary>
///  Increments the specified value by one.
/// </summary>
/// <param name="value">The value.</param>
[MLA.Ignore]
public void Increment(ref long value)
{
    value = Successor(value);

}


/// <summary>
/// Determines whether specific value is a valid circular counter value.
/// </summary>
/// <param name="value">The value.</param>
/// <returns>
///   <c>true</c> if the specified value is valid circular counter value; otherwise, <c>false</c>.
/// </returns>
[Pure]
public bool IsValid(long value)
{
    return MinimumValue <= value && value <= MaximumValue;
}

/// <summary>
/// Gets the maximum of two circular counter values.
/// </summary>
/// <param name="first">The first value.</param>
/// <param name="second">The second value.</param>
/// <returns>
/// The maximum of two circular counter values.
/// </returns>
[Pure]
public long Maximum(long first, long second)
{
    Always.Requires((MinimumValue <= first) && (first <= MaximumValue));
    Always.Requires((MinimumValue <= second) && (second <= MaximumValue));

    // On a tie the first value is returned. Minimum does the same, so both return first when the
    // values are equal.
    if (Compare(first, second) >= 0)
        return first;
    return second;

}

/// <summary>
/// Gets the minimum of two circular counter values.
/// </summary>
/// <param name="first">The first value.</param>
/// <param name="second">The second value.</param>
/// <returns>
/// The minimum of two circular counter values.
/// </returns>
[Pure]
public long Minimum(long first, long second)
{
    Always.Requires((MinimumValue <= first) && (first <= MaximumValue));
    Always.Requires((MinimumValue <= second) && (second <= MaximumValue));

    if (Compare(first, second) <= 0)
        return first;
    return second;

}

/// <summary>
/// Offsets the given value by a given displacement.
/// </summary>
/// <param name="value">The value.</param>
/// <param name="displacement">The displacement.</param>
[Pure]
[MLA.Ignore]
public long OffsetBy(long value, long displacement)
{
    Always.Requires((MinimumValue <= value) && (value <= MaximumValue));
    // The displacement is limited to half the range, so adding or subtracting NumberOfValues once
    // always brings the result back into range.
    Always.Requires((MinimumDisplacement <= displacement) && (displacement <= MaximumDisplacement));

    if (displacement == 0)
        return value;

    long result = value + displacement;
    if (displacement > 0)
    {
        // For 1..65535, OffsetBy(65535, 1) gives 65536, which wraps to 1 and never to 0.
        if (result > MaximumValue)
            result -= NumberOfValues;
    }
    else
    {
        if (result < MinimumValue)
            result += NumberOfValues;
    }
    return result;
}

/// <summary>
/// Gets the predecessor of a circular counter value.
/// </summary>
/// <param name="value">The value.</param>
/// <returns>
/// The predecessor of the value.
/// </returns>
/// <remarks>
/// WHY: If it was 0, it wouldn't work: it would return  -1, which is a value different from any other combination of MinimumValue and MaximumValue,
/// since MinimumValue may be zero, but MaximumValue has to be greater than MinimumValue
/// </remarks>
[Pure]
public long Predecessor(long value)
{
    Always.Requires((MinimumValue <= value) && (value <= MaximumValue));

    long result = value - 1;
    // Going below the minimum wraps to the maximum; for 1..65535 the predecessor of 1 is 65535.
    if (result < MinimumValue)
        result = MaximumValue;
    return result;
}

/// <summary>
/// Gets the successor of a circular counter value.
/// </summary>
/// <param name="value">The value.</param>
/// <returns>
/// The successor of the value.
/// </returns>
[Pure]
public long Successor(long value)
{
    Always.Requires((MinimumValue <= value) && (value <= MaximumValue));

    long result = value + 1;
    // Going past the maximum wraps to the minimum, so a range that excludes zero never produces
    // zero.
    if (result > MaximumValue)
        result = MinimumValue;
    return result;
}

/// <summary>
/// Returns a string that represents the current object.
/// </summary>
/// <returns>
/// A string that represents the current object.
/// </returns>
public override string ToString()
{
    // The text has the form "min-max", for example "0-65535".
    return string.Format("{0}-{1}", MinimumValue, MaximumValue);

}

/// <summary>
/// A predefined circular counter type of four billion different counts.
/// </summary>
[NotNull, System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
public static readonly CircularCounterType UInt32 = new CircularCounterType((uint.MinValue), (uint.MaxValue));

/// <summary>
/// A predefined circular counter type of four billion different counts, without zero.
/// </summary>
[NotNull, System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
public static readonly CircularCounterType UInt32NoZero = new CircularCounterType((uint.MinValue + 1), (uint.MaxValue));

/// <summary>
/// A predefined circular counter type of 65536 different counts.
/// </summary>
[NotNull, System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
public static readonly CircularCounterType UInt16 = new CircularCounterType((ushort.MinValue), (ushort.MaxValue));

/// <summary>
/// A predefined circular counter type of 65535 different counts, without zero.
/// </summary>
[NotNull, System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
public static readonly CircularCounterType UInt16NoZero = new CircularCounterType((ushort.MinValue + 1), (ushort.MaxValue));

}

} // namespace BriviNex.BaseLib.Internal
