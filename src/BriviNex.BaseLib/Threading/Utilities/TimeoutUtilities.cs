using System;
using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Threading.Utilities;

#region Public Classes

/// <summary>
/// Timeout utilities.
/// </summary>
[ComVisible(false)]
public static class TimeoutUtilities
{
    #region Public methods

    /// <summary>
    /// Determines whether the <see cref="millisecondsTimeout"/> parameter is a usable non-zero timeout value.
    /// </summary>
    /// <param name="millisecondsTimeout">
    /// The timeout. The value of either -1 for infinite wait (<see cref="Timeout.Infinite"/>),
    /// or zero, or positive number for a specified number of milliseconds.
    /// </param>
    /// <returns></returns>
    [MustUseReturnValue]
    [Pure]
    public static bool IsNonzeroTimeout(int millisecondsTimeout)
    {
        // Accepts -1 (infinite) and positive values. Zero and every other negative value are
        // rejected.
        return millisecondsTimeout > 0 || millisecondsTimeout == -1;
    }

    /// <summary>
    /// Determines whether the <see cref="millisecondsTimeout"/> parameter is a usable non-zero timeout value.
    /// </summary>
    /// <param name="millisecondsTimeout">
    /// The timeout. The value of either -1 for infinite wait (<see cref="Timeout.Infinite"/>),
    /// or zero or positive number for a specified number of milliseconds.
    /// </param>
    /// <returns></returns>
    [MustUseReturnValue]
    [Pure]
    public static bool IsNonzeroTimeoutLong(long millisecondsTimeout)
    {
        // Same rule as the int overload, applied to 64-bit values.
        return millisecondsTimeout > 0 || millisecondsTimeout == -1;
    }

    /// <summary>
    /// Determines whether the <see cref="millisecondsTimeout"/> parameter is a usable timeout value.
    /// </summary>
    /// <param name="millisecondsTimeout">
    /// The timeout. The value of either -1 for infinite wait (<see cref="Timeout.Infinite"/>),
    /// or zero or positive number for a specified number of milliseconds.
    /// </param>
    /// <returns></returns>
    [MustUseReturnValue]
    [Pure]
    public static bool IsValidTimeout(this int millisecondsTimeout)
    {
        // -1 is the only negative value accepted. Zero is valid and means no waiting.
        return millisecondsTimeout >= 0 || millisecondsTimeout == -1;
    }

    /// <summary>
    /// Determines whether the <see cref="millisecondsTimeout"/> parameter is a usable timeout value.
    /// </summary>
    /// <param name="millisecondsTimeout">
    /// The timeout. The value of either -1 for infinite wait (<see cref="Timeout.Infinite"/>),
    /// or zero or positive number for a specified number of milliseconds.
    /// </param>
    /// <returns></returns>
    [MustUseReturnValue]
    [Pure]
    public static bool IsValidTimeoutLong(long millisecondsTimeout)
    {
        // Same rule as the int overload, applied to 64-bit values.
        return millisecondsTimeout >= 0 || millisecondsTimeout == -1;
    }

    /// <summary>
    /// Converts <see ref="millisecondsTimeout"/> to a string.
    /// </summary>
    /// <param name="millisecondsTimeout">
    /// The timeout to convert. The value of either -1 for infinite wait (<see cref="Timeout.Infinite"/>),
    /// or zero or positive number for a specified number of milliseconds.
    /// </param>
    /// <returns>
    /// The string conversion result, usually numeric, or <see cref="InfiniteString"/> if timeout equal to -1.
    /// </returns>
    [MustUseReturnValue]
    [NotNull]
    [Pure]
    public static string TimeoutToString(long millisecondsTimeout)
    {
        // Values below -1 are rejected before formatting.
        Always.Requires(IsValidTimeoutLong(millisecondsTimeout), nameof(millisecondsTimeout));

        // -1 formats as InfiniteString. Other values use the current culture's integer format.
        var toStringResult =
            millisecondsTimeout == -1 ? InfiniteString :
            millisecondsTimeout.ToString() ?? "";
        return toStringResult;
    }

    /// <summary>
    /// Converts <see ref="timeout"/> to a string.
    /// </summary>
    /// <param name="timeout">
    /// The timeout to convert. The value of either <see cref="Timeout.InfiniteTimeSpan"/> for infinite wait,
    /// or zero or positive number to signify a specified <see cref="TimeSpan"/>.
    /// </param>
    /// <returns>
    /// The string conversion result, usually numeric, or <see cref="InfiniteString"/> if timeout equal to infinity.
    /// </returns>
    [MustUseReturnValue]
    [NotNull]
    [Pure]
    public static string TimeoutToString(TimeSpan timeout)
    {
        // Only Timeout.InfiniteTimeSpan maps to InfiniteString. Other negative spans are formatted
        // as numbers.
        var toStringResult =
            timeout == Timeout.InfiniteTimeSpan ? InfiniteString :
            timeout.ToString();
        return toStringResult;
    }

    /// <summary>
    /// Validates the <paramref name="millisecondsTimeout"/> for being zero or an invalid timeout value.
    /// </summary>
    /// <param name="millisecondsTimeout">
    /// The timeout. The value of either -1 for infinite wait (<see cref="Timeout.Infinite"/>),
    /// or zero or positive number for a specified number of milliseconds.
    /// </param>
    /// <param name="paramName">
    /// The parameter name.
    /// </param>
    [AssertionMethod]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
#pragma warning disable CA1068
    public static void ValidateNonzeroTimeout([ValueLimits(-1, 0x7FFFFFFF)] int millisecondsTimeout, [InvokerParameterName] [NotNull] string paramName)
#pragma warning restore CA1068
    {
        // Checked first, so zero raises a plain ArgumentException while other invalid values raise
        // ArgumentOutOfRangeException.
        Always.Requires(millisecondsTimeout != 0, paramName);
        Always.Requires<ArgumentOutOfRangeException>(IsNonzeroTimeout(millisecondsTimeout), paramName);
    }

    /// <summary>
    /// Validates the <paramref name="millisecondsTimeout"/> for being an invalid timeout value.
    /// </summary>
    /// <param name="millisecondsTimeout">
    /// The timeout. The value of either -1 for infinite wait (<see cref="Timeout.Infinite"/>),
    /// or zero or positive number for a specified number of milliseconds.
    /// </param>
    /// <param name="paramName">
    /// The parameter name.
    /// </param>
    [AssertionMethod]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public static void ValidateTimeout([ValueLimits(-1, 0x7FFFFFFF)] int millisecondsTimeout, [InvokerParameterName] [NotNull] string paramName)
    {
        // Zero passes here, unlike ValidateNonzeroTimeout.
        Always.Requires<ArgumentOutOfRangeException>(IsValidTimeout(millisecondsTimeout), paramName);
    }
    #endregion

    #region Public constants and read-only fields

    // ReSharper disable once InconsistentNaming
    /// <summary>
    /// The string used to represent an infinite timeout.
    /// </summary>
    public const string InfiniteString = "Infinite";

    #endregion
}

#endregion
