namespace BriviNex.EasyOpc.AlarmsAndEvents
{

#region Using directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

using JetBrains.Annotations;

using BriviNex.BaseLib.ComInterop;

#endregion

// ReSharper disable InvokeAsExtensionMethod


/// <summary>
/// Provides utility methods for the OPC Alarms and Events namespace.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public static class AEUtilities
{

    #region Methods

    /// <summary>
    /// Tests validity of OPC A&amp;E attribute identifier.
    /// </summary>
    [System.Diagnostics.Contracts.Pure]
    [JetBrains.Annotations.Pure]
    public static bool IsValidAttributeId(long attributeId)
    {
        // The parameter is a long so that the whole unsigned 32-bit range can be passed and
        // tested. For example, 4294967295 passes, while 4294967296 and -1 fail.
        return (0 <= attributeId) && (attributeId <= uint.MaxValue); // Unsigned 32 bit int
    }

    /// <summary>
    /// Tests validity of OPC A&amp;E category identifier.
    /// </summary>
    [System.Diagnostics.Contracts.Pure]
    [JetBrains.Annotations.Pure]
    public static bool IsValidCategoryId(long categoryId)
    {
        // This uses the same unsigned 32-bit range as the attribute identifier: 0 to 4294967295
        // inclusive.
        return (0 <= categoryId) && (categoryId <= uint.MaxValue); // Unsigned 32 bit int
    }

    /// <summary>
    /// Tests validity of OPC A&amp;E cookie.
    /// </summary>
    [System.Diagnostics.Contracts.Pure]
    [JetBrains.Annotations.Pure]
    public static bool IsValidCookie(long cookie)
    {
        // A cookie uses the same unsigned 32-bit range, so 0 itself is accepted here.
        return (0 <= cookie) && (cookie <= uint.MaxValue); // Unsigned 32 bit int
    }

    /// <summary>
    /// Tests validity of OPC A&amp;E data type.
    /// </summary>
    [System.Diagnostics.Contracts.Pure]
    [JetBrains.Annotations.Pure]
    [ContractAnnotation("null => false")]
    public static bool IsValidDataType([CanBeNull] VarType dataType)
    {
        // A null data type is reported as invalid rather than throwing, as the ContractAnnotation
        // "null => false" states.
        if (dataType == null)
            return false;

        // The VarType is cast to its integer code before the VARIANT validity test, so only the
        // numeric value is checked.
        return OleAutomation.IsValidInVARIANT((int)dataType);
    }

    /// <summary>
    /// Tests validity of OPC A&amp;E event severity.
    /// </summary>
    [System.Diagnostics.Contracts.Pure]
    [JetBrains.Annotations.Pure]
    public static bool IsValidEventSeverity(int eventSeverity)
    {
        // This overload defaults allowZero to false, so a severity of 0 is rejected.
        return AEUtilities.IsValidEventSeverity(eventSeverity, false);
    }

    /// <summary>
    /// Tests validity of OPC A&amp;E event severity.
    /// </summary>
    [System.Diagnostics.Contracts.Pure]
    [JetBrains.Annotations.Pure]
    public static bool IsValidEventSeverity(int eventSeverity, bool allowZero)
    {
        // Zero is admitted only when the caller asks for it, so the lower bound is either 0 or 1.
        int minValue = allowZero ? 0 : 1;
        // The upper bound is 1000 inclusive. With allowZero false, 1 and 1000 pass while 0 and
        // 1001 fail.
        return (minValue <= eventSeverity) && (eventSeverity <= 1000);
    }

    /// <summary>
    /// Tests validity of OPC A&amp;E event type filter.
    /// </summary>
    [System.Diagnostics.Contracts.Pure]
    [JetBrains.Annotations.Pure]
    public static bool IsValidEventTypeFilter(long eventTypeFilter)
    {
        // This overload defaults allowEmpty to false, so a filter of 0 is rejected.
        return AEUtilities.IsValidEventTypeFilter(eventTypeFilter, false);
    }

    /// <summary>
    /// Tests validity of OPC A&amp;E event type filter.
    /// </summary>
    [System.Diagnostics.Contracts.Pure]
    [JetBrains.Annotations.Pure]
    public static bool IsValidEventTypeFilter(long eventTypeFilter, bool allowEmpty)
    {
        // Cannot be negative
        if (eventTypeFilter < 0)
            return false;

        // Can be zero (that is, no event)
        if ((eventTypeFilter == 0) && !allowEmpty)
            return false;

        // Only few bits are supported
        if ((eventTypeFilter & ~(long) (AEEventType.Simple | AEEventType.Tracking | AEEventType.Condition)) != 0)
            return false;

        // Execution reaches here only for a non-negative filter whose set bits all lie within
        // Simple, Tracking and Condition. A zero filter gets here only when allowEmpty is true.
        return true;
    }

    /// <summary>
    /// Tests validity of notification rate for an A&amp;E client subscription.
    /// </summary>
    [System.Diagnostics.Contracts.Pure]
    [JetBrains.Annotations.Pure]
    public static bool IsValidNotificationRate(int notificationRate)
    {
        // Non-negative rates are accepted, and -1 is the only negative value accepted. For
        // example, 0 and -1 pass, while -2 and int.MinValue fail.
        return notificationRate >= 0 || notificationRate == -1;
    }

    /// <summary>
    /// Tests validity of OPC A&amp;E time, where UTC is used both for client/server communication, and for returning values at the API level.
    /// </summary>
    [System.Diagnostics.Contracts.Pure]
    [JetBrains.Annotations.Pure]
    public static bool IsValidTime(DateTime time)
    {
        // MinValue and MaxValue are accepted as sentinels whatever their Kind. Every other value
        // must carry DateTimeKind.Utc, so a value with Kind Unspecified is rejected even if it
        // holds a UTC time.
        return (time == DateTime.MinValue) || (time == DateTime.MaxValue) || (time.Kind == DateTimeKind.Utc);
    }

    /// <summary>
    /// Tests validity of OPC A&amp;E time, where local time is used at the API level.
    /// </summary>
    [System.Diagnostics.Contracts.Pure]
    [JetBrains.Annotations.Pure]
    public static bool IsValidTimeLocal(DateTime time)
    {
        // This mirrors IsValidTime but requires DateTimeKind.Local. A UTC value is rejected unless
        // it equals MinValue or MaxValue.
        return (time == DateTime.MinValue) || (time == DateTime.MaxValue) || (time.Kind == DateTimeKind.Local);
    }

    /// <summary>
    /// Validates the attribute id parameter.
    /// </summary>
    [ContractAbbreviator]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
    public static void ValidateAttributeId(
        long attributeId,
        [InvokerParameterName, NotNull] string paramName)
    {
        // Because this method is a contract abbreviator, the requirement is inlined into the
        // caller. The resulting ArgumentOutOfRangeException therefore names the caller's parameter
        // given in paramName.
        Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidAttributeId(attributeId), paramName);
    }

    /// <summary>
    /// Validates the category id parameter.
    /// </summary>
    [ContractAbbreviator]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
    public static void ValidateCategoryId(
        long categoryId,
        [InvokerParameterName, NotNull] string paramName)
    {
        // Out-of-range category identifiers, meaning negative values or values above
        // uint.MaxValue, raise ArgumentOutOfRangeException naming paramName.
        Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidCategoryId(categoryId), paramName);
    }

    /// <summary>
    /// Validates the data type parameter.
    /// </summary>
    [ContractAbbreviator]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
    public static void ValidateDataType(
        [CanBeNull, ValidatedNotNull] VarType dataType,
        [InvokerParameterName, NotNull] string paramName)
    {
        // The null check comes first so that a null argument raises ArgumentNullException rather
        // than the out-of-range exception. IsValidDataType would also return false for null.
        Contract.Requires<ArgumentNullException>(dataType != null, paramName);
        // At this point dataType is non-null, so this only tests whether the value is valid in a
        // VARIANT.
        Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidDataType(dataType), paramName);
    }

    /// <summary>
    /// Validates the event type filter parameter.
    /// </summary>
    [ContractAbbreviator]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "2#")]
    public static void ValidateEventTypeFilter(
        long eventTypeFilter,
        bool allowEmpty,
        [InvokerParameterName, NotNull] string paramName)
    {
        // An empty filter is accepted here only when allowEmpty is true. Negative filters and
        // filters with unsupported bits are always rejected.
        Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidEventTypeFilter(eventTypeFilter, allowEmpty), paramName);
    }

    /// <summary>
    /// Validates the event type filter parameter.
    /// </summary>
    [ContractAbbreviator]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
    public static void ValidateEventTypeFilter(
        long eventTypeFilter,
        [InvokerParameterName, NotNull] string paramName)
    {
        // This overload rejects an empty filter as well as negative filters and unsupported bits.
        Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidEventTypeFilter(eventTypeFilter), paramName);
    }

    /// <summary>
    /// Validates the event severity parameter.
    /// </summary>
    [ContractAbbreviator]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "2#")]
    public static void ValidateEventSeverity(
        int eventSeverity,
        bool allowZero,
        [InvokerParameterName, NotNull] string paramName)
    {
        // The allowZero flag decides whether severity 0 is accepted. The upper limit is 1000 in
        // either case.
        Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidEventSeverity(eventSeverity, allowZero), paramName);
    }

    /// <summary>
    /// Validates the event severity parameter.
    /// </summary>
    [ContractAbbreviator]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
    public static void ValidateEventSeverity(
        int eventSeverity,
        [InvokerParameterName, NotNull] string paramName)
    {
        // This overload accepts severities from 1 to 1000 only.
        Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidEventSeverity(eventSeverity), paramName);
    }

    /// <summary>
    /// Validates the notification rate parameter.
    /// </summary>
    [ContractAbbreviator]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
    public static void ValidateNotificationRate(
        int notificationRate,
        [InvokerParameterName, NotNull] string paramName)
    {
        // Any negative rate other than -1 raises ArgumentOutOfRangeException.
        Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidNotificationRate(notificationRate), paramName);
    }

    /// <summary>
    /// Validates the time parameter - time that must be presented in UTC at the API level.
    /// </summary>
    [ContractAbbreviator]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
    public static void ValidateTime(
        DateTime time,
        [InvokerParameterName, NotNull] string paramName)
    {
        // Because this method is a contract abbreviator, both requirements are inlined into the
        // calling method and checked on its own parameter.
        Contract.Requires<ArgumentException>(AEUtilities.IsValidTime(time), paramName);
        // The generic form throws ArgumentException naming paramName when the time is neither a
        // sentinel nor UTC. The plain form below states the same condition again without naming an
        // exception type.
        Contract.Requires(AEUtilities.IsValidTime(time));
    }

    /// <summary>
    /// Validates the time parameter - time that must be presented in local time at the API level.
    /// </summary>
    [ContractAbbreviator]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
    public static void ValidateTimeLocal(
        DateTime time,
        [InvokerParameterName, NotNull] string paramName)
    {
        // DateTime.MinValue and DateTime.MaxValue pass whatever their Kind is. Any other value
        // must be DateTimeKind.Local, so a UTC or Unspecified value is rejected.
        Contract.Requires<ArgumentException>(AEUtilities.IsValidTimeLocal(time), paramName);
        // This repeats the local-time condition in the plain Requires form, matching ValidateTime.
        Contract.Requires(AEUtilities.IsValidTimeLocal(time));
    }

    #endregion

}

}
