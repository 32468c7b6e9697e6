using System;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.DataAccess;

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Utility methods for data access specifics.
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////
[System.Runtime.InteropServices.ComVisible(false)]
public static class DAUtilities
{
    /// <summary>
    /// Determines whether the given value to be used as the <i>dataType</i> parameter is valid.
    /// </summary>
    /// <remarks>
    /// Invalid values include <see langword="null"/>.<br/>
    /// Invalid values also include any <see cref="VarType"/> value not supported in <see cref="System.Array"/>
    /// (et.al.), including <see cref="VarType.Unknown"/> (<see langword="Nil"/>).
    /// </remarks>
    [ContractAnnotation("null => false")]
    [MustUseReturnValue]
    [Pure]
    [ThrowsNothing]
    public static bool IsValidDataType([CanBeNull] VarType dataType) => (dataType != null) &&
        VarTypeUtilities.IsValidInVariant(dataType);

    /// <summary>
    /// Determines whether the given value to be used as the <i>locale</i> parameter is valid.
    /// </summary>
    /// <remarks>
    /// Valid values include any value from <c>0</c> to <c>0xFFFFFFFF</c>, such as
    /// <see cref="NativeConstants.LOCALE_ID_SYSTEM_DEFAULT"/>.<br/>
    /// Invalid values include negative values and values greater than <c>0xFFFFFFFF</c>.
    /// </remarks>
    [MustUseReturnValue]
    [Pure]
    [ThrowsNothing]
    public static bool IsValidLocale(long locale) =>
        (locale >= 0) && (locale <= 0xFFFFFFFF);

    /// <summary>
    /// Determines whether the given value to be used as the <i>percentDeadband</i> parameter is valid.
    /// </summary>
    /// <remarks>
    /// Valid values include <c>0</c> to <c>100</c>.<br/>
    /// Invalid values include negative values and values greater than <c>100</c>.
    /// </remarks>
    [MustUseReturnValue]
    [Pure]
    [ThrowsNothing]
    public static bool IsValidPercentDeadband(float percentDeadband) =>
        (percentDeadband >= 0) && (percentDeadband <= 100);

    /// <summary>
    /// Determines whether the given value to be used as the <i>time</i> parameter is valid.
    /// </summary>
    /// <remarks>
    /// Except for extremal values, only <see cref="DateTimeKind.Utc"/> values are valid in OPC DA
    /// (<see cref="DateTimeKind.Local"/> is invalid, and <see cref="DateTimeKind.Unspecified"/>
    /// is invalid).<br/>
    /// Extremal values include <see cref="DateTime.MinValue"/> and <see cref="DateTime.MaxValue"/>,
    /// which are always valid.
    /// </remarks>
    [MustUseReturnValue]
    [Pure]
    [ThrowsNothing]
    public static bool IsValidTime(DateTime time) =>
        (time == DateTime.MinValue) || (time == DateTime.MaxValue) || (time.Kind == DateTimeKind.Utc);

    /// <summary>
    /// Determines whether the given value to be used as the <i>timeLocal</i> parameter is valid.
    /// </summary>
    /// <remarks>
    /// Except for extremal values, only <see cref="DateTimeKind.Local"/> values are valid in OPC DA
    /// (<see cref="DateTimeKind.Utc"/> is invalid, and <see cref="DateTimeKind.Unspecified"/> is
    /// invalid).<br/>
    /// Extremal values include <see cref="DateTime.MinValue"/> and <see cref="DateTime.MaxValue"/>,
    /// which are always valid.
    /// </remarks>
    [MustUseReturnValue]
    [Pure]
    [ThrowsNothing]
    public static bool IsValidTimeLocal(DateTime time) =>
        (time == DateTime.MinValue) || (time == DateTime.MaxValue) || (time.Kind == DateTimeKind.Local);

    /// <summary>
    /// Determines whether the given value to be used as the <i>timeWeak</i> parameter is valid.
    /// </summary>
    /// <remarks>
    /// Values specifying <see cref="DateTimeKind.Local"/> are invalid, but
    /// <see cref="DateTimeKind.Unspecified"/> and <see cref="DateTimeKind.Utc"/> are valid.
    /// </remarks>
    [MustUseReturnValue]
    [Pure]
    [ThrowsNothing]
    public static bool IsValidTimeWeak(DateTime time) =>
        (time.Kind == DateTimeKind.Unspecified) || (time.Kind == DateTimeKind.Utc);

    /// <summary>
    /// Determines whether the given value to be used as the <i>timeWeak</i> parameter is valid.
    /// </summary>
    /// <remarks>
    /// Values specifying <see cref="DateTimeKind.Utc"/> are invalid, but
    /// <see cref="DateTimeKind.Unspecified"/> and <see cref="DateTimeKind.Local"/> are valid.
    /// </remarks>
    [MustUseReturnValue]
    [Pure]
    [ThrowsNothing]
    public static bool IsValidTimeWeakLocal(DateTime time) =>
        (time.Kind == DateTimeKind.Unspecified) || (time.Kind == DateTimeKind.Local);

    /// <summary>
    /// Determines whether the given value to be used as the <i>updateRate</i> parameter is valid.
    /// </summary>
    /// <remarks>
    /// Valid values include any non-negative value and <c>-1</c> (use default).<br/>
    /// Invalid values include negative values other than <c>-1</c>.
    /// </remarks>
    [MustUseReturnValue]
    [Pure]
    [ThrowsNothing]
    public static bool IsValidUpdateRate(int updateRate) =>
        (updateRate >= 0) || (updateRate == -1);

    /// <summary>
    /// Determines whether the given value to be used as the <i>valueAge</i> parameter is valid.
    /// </summary>
    /// <remarks>
    /// Valid values include any non-negative value and <c>-1</c> (use default).<br/>
    /// Invalid values include negative values other than <c>-1</c>.
    /// </remarks>
    [MustUseReturnValue]
    [Pure]
    [ThrowsNothing]
    public static bool IsValidValueAge(int valueAge) =>
        (valueAge >= 0) || (valueAge == -1);

    /// <summary>
    /// Validates the given value to be used as the <i>dataType</i> parameter, raising an exception
    /// in case of an error.
    /// </summary>
    /// <remarks>
    /// Invalid values include <see langword="null"/>.<br/>
    /// Invalid values also include any <see cref="VarType"/> value not supported in <see cref="System.Array"/>
    /// (et.al.), including <see cref="VarType.Unknown"/> (<see langword="Nil"/>).
    /// </remarks>
    [AssertionMethod]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    public static void ValidateDataType([NotNull] VarType dataType,
        [InvokerParameterName] [NotNull] string paramName)
    {
        // This null check must stay ahead of the validity check. IsValidDataType also returns
        // false for null, so with the two lines swapped a null argument would be reported as the
        // general ArgumentException rather than the ArgumentNullException this method declares.
        // Keeping this order gives callers two separate failures: a missing data type, and a data
        // type that is present but not allowed.
        Always.RequiresNotNull(dataType, paramName);
        // Null can no longer arrive here, so this line only rejects a non-null VarType that
        // VarTypeUtilities.IsValidInVariant refuses, such as VarType.Unknown. The outcome is the
        // same as calling IsValidDataType, so the yes/no method and this validating method stay in
        // agreement. A change to one of them should be matched in the other.
        Always.Requires(IsValidDataType(dataType), paramName);
    }

    /// <summary>
    /// Validates the given value to be used as the <i>locale</i> parameter, raising an exception
    /// in case of an error.
    /// </summary>
    /// <remarks>
    /// Valid values include any value from <c>0</c> to <c>0xFFFFFFFF</c>, such as
    /// <see cref="NativeConstants.LOCALE_ID_SYSTEM_DEFAULT"/>.<br/>
    /// Invalid values include negative values and values greater than <c>0xFFFFFFFF</c>.
    /// </remarks>
    [AssertionMethod]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public static void ValidateLocale([ValueLimits(0x00000000L, 0xFFFFFFFFL)] long locale,
        [InvokerParameterName] [NotNull] string paramName) =>
        Always.Requires<ArgumentOutOfRangeException>(IsValidLocale(locale), paramName);

    /// <summary>
    /// Validates the given value to be used as the <i>percentDeadband</i> parameter, raising an exception
    /// in case of an error.
    /// </summary>
    /// <remarks>
    /// Valid values include <c>0</c> to <c>100</c>.<br/>
    /// Invalid values include negative values and values greater than <c>100</c>.
    /// </remarks>
    [AssertionMethod]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public static void ValidatePercentDeadband([ValueLimits(0f, 100f)] float percentDeadband,
        [InvokerParameterName] [NotNull] string paramName) =>
        Always.Requires<ArgumentOutOfRangeException>(IsValidPercentDeadband(percentDeadband), paramName);

    /// <summary>
    /// Validates the given value to be used as the <i>time</i> parameter, raising an exception
    /// in case of an error.
    /// </summary>
    /// <remarks>
    /// Except for extremal values, only <see cref="DateTimeKind.Utc"/> values are valid in OPC DA
    /// (<see cref="DateTimeKind.Local"/> is invalid, and <see cref="DateTimeKind.Unspecified"/>
    /// is invalid).<br/>
    /// Extremal values include <see cref="DateTime.MinValue"/> and <see cref="DateTime.MaxValue"/>,
    /// which are always valid.
    /// </remarks>
    [AssertionMethod]
    [Throws(typeof(ArgumentException))]
    public static void ValidateTime(DateTime time, [InvokerParameterName] [NotNull] string paramName) =>
        Always.Requires(IsValidTime(time), paramName, "Except for extremal values, expected OPC DA time in UTC.");

    /// <summary>
    /// Validates the given value to be used as the <i>timeLocal</i> parameter, raising an exception
    /// in case of an error.
    /// </summary>
    /// <remarks>
    /// Except for extremal values, only <see cref="DateTimeKind.Local"/> values are valid in OPC DA
    /// (<see cref="DateTimeKind.Utc"/> is invalid, and <see cref="DateTimeKind.Unspecified"/> is
    /// invalid).<br/>
    /// Extremal values include <see cref="DateTime.MinValue"/> and <see cref="DateTime.MaxValue"/>,
    /// which are always valid.
    /// </remarks>
    [AssertionMethod]
    [Throws(typeof(ArgumentException))]
    public static void ValidateTimeLocal(DateTime time, [InvokerParameterName] [NotNull] string paramName) =>
        Always.Requires(IsValidTimeLocal(time), paramName, "Except for extremal values, expected OPC DA local time.");

    /// <summary>
    /// Validates the given value to be used as the <i>timeWeak</i> parameter, raising an exception
    /// in case of an error.
    /// </summary>
    /// <remarks>
    /// Values specifying <see cref="DateTimeKind.Local"/> are invalid, but
    /// <see cref="DateTimeKind.Unspecified"/> and <see cref="DateTimeKind.Utc"/> are valid.
    /// </remarks>
    [AssertionMethod]
    [Throws(typeof(ArgumentException))]
    public static void ValidateTimeWeak(DateTime time, [InvokerParameterName] [NotNull] string paramName) =>
        Always.Requires(IsValidTimeWeak(time), paramName, "Expected OPC DA time that is not local time.");

    /// <summary>
    /// Validates the given value to be used as the <i>timeWeak</i> parameter, raising an exception
    /// in case of an error.
    /// </summary>
    /// <remarks>
    /// Values specifying <see cref="DateTimeKind.Utc"/> are invalid, but
    /// <see cref="DateTimeKind.Unspecified"/> and <see cref="DateTimeKind.Local"/> are valid.
    /// </remarks>
    [AssertionMethod]
    [Throws(typeof(ArgumentException))]
    public static void ValidateTimeWeakLocal(DateTime time,
        [InvokerParameterName] [NotNull] string paramName) =>
        Always.Requires(IsValidTimeWeakLocal(time), paramName, "Expected OPC DA time that is not UTC.");

    /// <summary>
    /// Validates the given value to be used as the <i>updateRate</i> parameter, raising an exception
    /// in case of an error.
    /// </summary>
    /// <remarks>
    /// Valid values include any non-negative value and <c>-1</c> (use default).<br/>
    /// Invalid values include negative values other than <c>-1</c>.
    /// </remarks>
    [AssertionMethod]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public static void ValidateUpdateRate(
        [ValueLimits(-1, int.MaxValue)] int updateRate,
        [InvokerParameterName] [NotNull] string paramName) =>
        Always.Requires<ArgumentOutOfRangeException>(IsValidUpdateRate(updateRate), paramName);

    /// <summary>
    /// Validates the given value to be used as the <i>valueAge</i> parameter, raising an exception
    /// in case of an error.
    /// </summary>
    /// <remarks>
    /// Valid values include any non-negative value and <c>-1</c> (use default).<br/>
    /// Invalid values include negative values other than <c>-1</c>.
    /// </remarks>
    [AssertionMethod]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public static void ValidateValueAge([ValueLimits(-1, int.MaxValue)] int valueAge,
        [InvokerParameterName] [NotNull] string paramName) =>
        Always.Requires<ArgumentOutOfRangeException>(IsValidValueAge(valueAge), paramName);
}
