/*
 * Checks Data Access parameters against fixed ranges and rules. Each IsValid method is a
 * side-effect-free predicate. Each Validate method is marked as a contract abbreviator and turns
 * the matching predicate into preconditions. It first states a typed Requires, which names the
 * caller's parameter as its message, and then restates the same condition as a plain Requires. The
 * only state involved is the argument passed in.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComInterop;

namespace BriviNex.EasyOpc.DataAccess
{

/// <summary>
/// Provides validation methods for Data Access parameters.
/// </summary>
[ComVisible(false)]
public static class DAUtilities
{
    /// <summary>
    /// A null argument short-circuits to false before the cast, which is what the "null =&gt;
    /// false" annotation promises. Non-null values are converted to their integer code and judged
    /// by OleAutomation.IsValidInVARIANT.
    /// </summary>
    [JetBrains.Annotations.ContractAnnotation("null => false")]
    [JetBrains.Annotations.Pure]
    [System.Diagnostics.Contracts.Pure]
    public static bool IsValidDataType([CanBeNull] VarType dataType)
    {
        return (dataType != null) && OleAutomation.IsValidInVARIANT((int)dataType);
    }

    [JetBrains.Annotations.Pure]
    [System.Diagnostics.Contracts.Pure]
    public static bool IsValidPercentDeadband(float percentDeadband)
    {
        // The range 0 to 100 is inclusive, so 0f and 100f pass and 100.5f fails. NaN fails both
        // comparisons and is rejected.
        return (percentDeadband >= 0f) && (percentDeadband <= 100f);
    }

    [JetBrains.Annotations.Pure]
    [System.Diagnostics.Contracts.Pure]
    public static bool IsValidTime(DateTime time)
    {
        // DateTime equality compares ticks only, so MinValue and MaxValue pass whatever their
        // Kind. Any other instant must be Utc, so a Local or Unspecified value such as
        // DateTime.Now returns false.
        return (time == DateTime.MinValue) || (time == DateTime.MaxValue) || (time.Kind == DateTimeKind.Utc);
    }

    [JetBrains.Annotations.Pure]
    [System.Diagnostics.Contracts.Pure]
    public static bool IsValidTimeLocal(DateTime time)
    {
        // This mirrors IsValidTime, but an ordinary instant must have Kind Local. A Utc or
        // Unspecified value returns false, while MinValue and MaxValue still pass.
        return (time == DateTime.MinValue) || (time == DateTime.MaxValue) || (time.Kind == DateTimeKind.Local);
    }

    [JetBrains.Annotations.Pure]
    [System.Diagnostics.Contracts.Pure]
    public static bool IsValidUpdateRate(int updateRate)
    {
        // Zero and any positive value pass, and so does the single negative value -1. For example,
        // -2 returns false.
        return (updateRate >= 0) || (updateRate == -1);
    }

    [JetBrains.Annotations.Pure]
    [System.Diagnostics.Contracts.Pure]
    public static bool IsValidValueAge(int valueAge)
    {
        // This uses the same rule as the update rate: non-negative values or -1.
        return (valueAge >= 0) || (valueAge == -1);
    }

    [ContractAbbreviator]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
    public static void ValidateDataType([CanBeNull][ValidatedNotNull] VarType dataType,
        [InvokerParameterName] [NotNull] string paramName)
    {
        // The null check comes first so that null raises ArgumentNullException. IsValidDataType
        // also returns false for null, so without this line a null argument would surface as
        // ArgumentOutOfRangeException instead.
        Contract.Requires<ArgumentNullException>(dataType != null, paramName);
        Contract.Requires<ArgumentOutOfRangeException>(IsValidDataType(dataType), paramName);
        Contract.Requires(IsValidDataType(dataType));
    }

    [JetBrains.Annotations.Pure]
    [System.Diagnostics.Contracts.Pure]
    public static bool IsValidLocale(long locale)
    {
        // The parameter is a long so that the full unsigned 32-bit range can be tested without
        // overflow. 0xffffffff (4294967295) passes, while 4294967296 and -1 fail.
        return (0 <= locale) && (locale <= 0xffffffff); // 32 unsigned bits available
    }

    [ContractAbbreviator]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
    public static void ValidateLocale(long locale, [InvokerParameterName] [NotNull] string paramName)
    {
        // A failing locale is reported as ArgumentOutOfRangeException, with paramName as the
        // message.
        Contract.Requires<ArgumentOutOfRangeException>(IsValidLocale(locale), paramName);
        Contract.Requires(IsValidLocale(locale));
    }

    [ContractAbbreviator]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
    public static void ValidatePercentDeadband(float percentDeadband,
        [InvokerParameterName] [NotNull] string paramName)
    {
        // Out-of-range or NaN deadbands fail with ArgumentOutOfRangeException.
        Contract.Requires<ArgumentOutOfRangeException>(IsValidPercentDeadband(percentDeadband), paramName);
        Contract.Requires(IsValidPercentDeadband(percentDeadband));
    }

    [ContractAbbreviator]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
    public static void ValidateTime(DateTime time, [InvokerParameterName] [NotNull] string paramName)
    {
        // A wrong Kind is reported as a plain ArgumentException, unlike the numeric validators,
        // which use ArgumentOutOfRangeException.
        Contract.Requires<ArgumentException>(IsValidTime(time), paramName);
        Contract.Requires(IsValidTime(time));
    }

    [ContractAbbreviator]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
    public static void ValidateTimeLocal(DateTime time, [InvokerParameterName] [NotNull] string paramName)
    {
        // The same pattern as ValidateTime, but Local time is required.
        Contract.Requires<ArgumentException>(IsValidTimeLocal(time), paramName);
        Contract.Requires(IsValidTimeLocal(time));
    }

    [ContractAbbreviator]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
    public static void ValidateUpdateRate(int updateRate, [InvokerParameterName] [NotNull] string paramName)
    {
        // Values below zero, other than -1, fail with ArgumentOutOfRangeException.
        Contract.Requires<ArgumentOutOfRangeException>(IsValidUpdateRate(updateRate), paramName);
        Contract.Requires(IsValidUpdateRate(updateRate));
    }

    [ContractAbbreviator]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
    public static void ValidateValueAge(int valueAge, [InvokerParameterName] [NotNull] string paramName)
    {
        // The same -1-or-non-negative rule applies here, using ArgumentOutOfRangeException.
        Contract.Requires<ArgumentOutOfRangeException>(IsValidValueAge(valueAge), paramName);
        Contract.Requires(IsValidValueAge(valueAge));
    }
}

}
