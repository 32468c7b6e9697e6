/*
 * Validation helpers for OPC-AE values. Pure IsValid* predicates check ranges and bit shapes.
 * Validate* contract abbreviators wrap those predicates in Contract.Requires, so a failing
 * argument raises ArgumentOutOfRangeException, ArgumentNullException or ArgumentException carrying
 * the caller's parameter name. Each Validate method calls its matching predicate, so changing a
 * range in a predicate also changes the precondition built on it. Ids and cookies arrive as long
 * but must fit the unsigned 32-bit range. Severities, event type filters, notification rates and
 * times each have their own rule, and the class holds no state.
 */
namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    #region Using Directives

    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.InteropServices;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.ComInterop;

    using PureAttribute = System.Diagnostics.Contracts.PureAttribute;

    #endregion

    /// <summary>
    /// Provides operations related to OPC-AE in general.
    /// </summary>
    [ComVisible(false)]
    public static class AEUtilities
    {
        #region Methods

        // --- Valid values ---

        [Pure, JetBrains.Annotations.Pure]
        public static bool IsValidAttributeId(long attributeId)
        {
            // Taking a long lets the full unsigned 32-bit range be tested: 0 and 4294967295 pass,
            // while -1 and 4294967296 fail.
            return (attributeId >= 0) && (attributeId <= UInt32.MaxValue);
        }

        [Pure, JetBrains.Annotations.Pure]
        public static bool IsValidCategoryId(long categoryId)
        {
            // Same unsigned 32-bit range as attribute ids, so 0 through 4294967295 are accepted.
            return (categoryId >= 0) && (categoryId <= UInt32.MaxValue);
        }

        [Pure, JetBrains.Annotations.Pure]
        public static bool IsValidCookie(long cookie)
        {
            // Cookies follow the same 0 to UInt32.MaxValue rule, so -1 is rejected.
            return (cookie >= 0) && (cookie <= UInt32.MaxValue);
        }

        [Pure, JetBrains.Annotations.Pure, ContractAnnotation("null => false")]
        public static bool IsValidDataType([CanBeNull] VarType dataType)
        {
            // The null test short-circuits, so IsValidInVariant is only ever called on a non-null
            // VarType, and null simply yields false.
            return (dataType != null) && dataType.IsValidInVariant();
        }

        /// <summary>
        /// As a ContractAbbreviator, its Requires becomes part of the calling method's
        /// preconditions rather than running as an ordinary check here.
        /// </summary>
        [ContractAbbreviator]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        public static void ValidateAttributeId(long attributeId, [NotNull, InvokerParameterName] string paramName)
        {
            // paramName is passed as the exception message argument, so the reported name is the
            // caller's parameter rather than attributeId.
            Contract.Requires<ArgumentOutOfRangeException>(IsValidAttributeId(attributeId), paramName);
        }

        [ContractAbbreviator]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        public static void ValidateCategoryId(long categoryId, [NotNull, InvokerParameterName] string paramName)
        {
            Contract.Requires<ArgumentOutOfRangeException>(IsValidCategoryId(categoryId), paramName);
        }

        [ContractAbbreviator]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        public static void ValidateDataType([CanBeNull, ValidatedNotNull] VarType dataType,
            [NotNull, InvokerParameterName] string paramName)
        {
            // The null check comes first, so a null dataType raises ArgumentNullException instead
            // of failing the range check below with ArgumentOutOfRangeException.
            Contract.Requires<ArgumentNullException>(dataType != null, paramName);
            Contract.Requires<ArgumentOutOfRangeException>(IsValidDataType(dataType), paramName);
        }

        [Pure, JetBrains.Annotations.Pure]
        public static bool IsValidEventSeverity(int eventSeverity)
        {
            // With zero disallowed, the accepted range is 1 through 1000.
            return IsValidEventSeverity(eventSeverity, false);
        }

        [Pure, JetBrains.Annotations.Pure]
        public static bool IsValidEventSeverity(int eventSeverity, bool allowZero)
        {
            // The lower bound moves with allowZero: severity 0 passes only when allowZero is true,
            // 1000 passes in both cases and 1001 never does.
            int min = allowZero ? 0 : 1;
            return (min <= eventSeverity) && (eventSeverity <= 1000);
        }
        
        [Pure, JetBrains.Annotations.Pure]
        public static bool IsValidEventTypeFilter(long eventTypeFilter)
        {
            // The one-argument form treats an empty (zero) filter as invalid.
            return IsValidEventTypeFilter(eventTypeFilter, false);
        }

        [Pure, JetBrains.Annotations.Pure]
        public static bool IsValidEventTypeFilter(long eventTypeFilter, bool allowEmpty)
        {
            // Negative values are rejected before any bit test.
            if (eventTypeFilter < 0)
                return false;
            // Zero means no event types at all and is accepted only when allowEmpty is true.
            if ((eventTypeFilter == 0) && (!allowEmpty))
                return false;
            // Only the lowest three bits may be set, so a non-empty filter lies in 1 through 7;
            // for example 5 passes and 8 fails.
            if ((eventTypeFilter & ~0x7L) != 0)
                return false;
            return true;
        }

        [Pure, JetBrains.Annotations.Pure]
        public static bool IsValidNotificationRate(int notificationRate)
        {
            // Any non-negative rate is accepted, and -1 is the one negative value allowed, so -2
            // fails.
            return (notificationRate >= 0) || (notificationRate == -1);
        }

        /// <summary>
        ///   Determines whether the supplied <see cref="DateTime"/> value can be used for interoperation
        ///   with OPC-AE data via the COM interoperation layer, i.e. that it is either <see cref="DateTime.MinValue"/>,
        ///   <see cref="DateTime.MaxValue"/>, or a <see cref="DateTime"/> of <see cref="DateTimeKind.Utc"/> kind.
        /// </summary>
        /// <param name="time">
        ///   The time value.
        /// </param>
        [Pure, JetBrains.Annotations.Pure]
        public static bool IsValidTime(DateTime time)
        {
            // DateTime equality compares ticks only, so MinValue and MaxValue pass whatever their
            // Kind; any other value must be marked Utc, and an Unspecified time is rejected.
            return (time == DateTime.MinValue) || (time == DateTime.MaxValue) ||
                ((time.Kind == DateTimeKind.Utc));
        }

        /// <summary>
        ///   Determines whether the supplied <see cref="DateTime"/> value can be used for interoperation
        ///   with OPC-AE data via the COM interoperation layer, i.e. that it is either <see cref="DateTime.MinValue"/>,
        ///   <see cref="DateTime.MaxValue"/>, or a <see cref="DateTime"/> of <see cref="DateTimeKind.Local"/> kind.
        /// </summary>
        /// <param name="time">
        ///   The time value.
        /// </param>
        [Pure, JetBrains.Annotations.Pure]
        public static bool IsValidTimeLocal(DateTime time)
        {
            // The local counterpart of IsValidTime: MinValue and MaxValue pass regardless of Kind,
            // and any other value must have Kind set to Local.
            return (time == DateTime.MinValue) || (time == DateTime.MaxValue) ||
                ((time.Kind == DateTimeKind.Local));
        }

        [ContractAbbreviator]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "2#")]
        public static void ValidateEventTypeFilter(long eventTypeFilter, bool allowEmpty,
            [NotNull, InvokerParameterName] string paramName)
        {
            // allowEmpty is passed straight through, so callers choose here whether a zero filter
            // counts as valid.
            Contract.Requires<ArgumentOutOfRangeException>(IsValidEventTypeFilter(eventTypeFilter, allowEmpty),
              paramName);
        }

        [ContractAbbreviator]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        public static void ValidateEventTypeFilter(long eventTypeFilter,
            [NotNull, InvokerParameterName] string paramName)
        {
            // Uses the default overload, so a zero filter fails this precondition.
            Contract.Requires<ArgumentOutOfRangeException>(IsValidEventTypeFilter(eventTypeFilter),
              paramName);
        }

        [ContractAbbreviator]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "2#")]
        public static void ValidateEventSeverity(int eventSeverity, bool allowZero,
            [NotNull, InvokerParameterName] string paramName)
        {
            // allowZero is passed straight through, widening the range to 0 through 1000 when it
            // is true.
            Contract.Requires<ArgumentOutOfRangeException>(IsValidEventSeverity(eventSeverity, allowZero), paramName);
        }

        [ContractAbbreviator]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        public static void ValidateEventSeverity(int eventSeverity,
            [NotNull, InvokerParameterName] string paramName)
        {
            // Uses the default range of 1 through 1000.
            Contract.Requires<ArgumentOutOfRangeException>(IsValidEventSeverity(eventSeverity), paramName);
        }

        [ContractAbbreviator]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        public static void ValidateNotificationRate(int notificationRate,
            [NotNull, InvokerParameterName] string paramName)
        {
            // Accepts any non-negative rate or -1, and throws ArgumentOutOfRangeException
            // otherwise.
            Contract.Requires<ArgumentOutOfRangeException>(IsValidNotificationRate(notificationRate),
              paramName);
        }

        /// <summary>
        ///   Ensures that the supplied <see cref="DateTime"/> value can be used for interoperation
        ///   with OPC-AE data via the COM interoperation layer, i.e. that it is either <see cref="DateTime.MinValue"/>,
        ///   <see cref="DateTime.MaxValue"/>, or a <see cref="DateTime"/> of <see cref="DateTimeKind.Utc"/> kind.
        /// </summary>
        [ContractAbbreviator]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        public static void ValidateTime(DateTime time,
            [NotNull, InvokerParameterName] string paramName)
        {
            // The typed Requires supplies the ArgumentException with paramName. The plain Requires
            // after it states the same condition again without an exception type.
            Contract.Requires<ArgumentException>(IsValidTime(time), paramName);
            // ReSharper disable InvocationIsSkipped
            Contract.Requires(IsValidTime(time));
            // ReSharper restore InvocationIsSkipped
        }

        /// <summary>
        ///   Ensures that the supplied <see cref="DateTime"/> value can be used for interoperation
        ///   with OPC-AE data via the COM interoperation layer, i.e. that it is either <see cref="DateTime.MinValue"/>,
        ///   <see cref="DateTime.MaxValue"/>, or a <see cref="DateTime"/>of <see cref="DateTimeKind.Local"/> kind.
        /// </summary>
        [ContractAbbreviator]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        public static void ValidateTimeLocal(DateTime time,
            [NotNull, InvokerParameterName] string paramName)
        {
            // Mirrors ValidateTime, but with the Local-kind predicate in both Requires calls.
            Contract.Requires<ArgumentException>(IsValidTimeLocal(time), paramName);
            // ReSharper disable InvocationIsSkipped
            Contract.Requires(IsValidTimeLocal(time));
            // ReSharper restore InvocationIsSkipped
        }

        #endregion
    }
}
