/*
 * Thin wrappers that create an SDK `NumericRange` and read its `Begin`, `End` and `Count`.
 */
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.Utilities;

/// <summary>
/// Utilities for working with instances of various types, relating to <b>NumericRange</b>.
/// </summary>
internal static class NumericRangeUtilities
{
    /// <summary>
    /// A range with only a begin value addresses a single index.
    /// </summary>
    public static NumericRange Create(int begin)
    {
        return new NumericRange(begin);
    }

    public static NumericRange Create(int begin, int end)
    {
        return new NumericRange(begin, end);
    }

    public static int GetBegin(NumericRange numericRange)
    {
        return numericRange.Begin;
    }

    /// <summary>
    /// `Count` is computed by the SDK `NumericRange` from the range bounds; this method only
    /// returns it.
    /// </summary>
    public static int GetCount(NumericRange numericRange)
    {
        return numericRange.Count;
    }

    public static int GetEnd(NumericRange numericRange)
    {
        return numericRange.End;
    }
}
