using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// Various static helper methods for OPC Alarms &amp; Events.
    /// </summary>
    [ComVisible(false)]
    [ExceptionContractVerification(true)]
    public static class AEUtilities
    {
        #region Public Methods
        /// <summary>
        /// Determines whether the specified value is a valid attribute id.
        /// </summary>
        /// <param name="attributeId">The attribute id.</param>
        /// <returns>
        /// <b>true</b> if the specified value is a valid attribute id; otherwise, <b>false</b>.
        /// </returns>
        [Pure]
        [ThrowsNothing]
        public static bool IsValidAttributeId(long attributeId)
        {
            // The accepted range is 0..4294967295 (UInt32.MaxValue), so every accepted id fits in
            // an unsigned 32-bit value. For example, 4294967296 fails and -1 fails.
            return (attributeId >= 0) && (attributeId <= UInt32.MaxValue);
        }

        /// <summary>
        /// Determines whether the specified value is a valid category id.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <returns>
        /// <b>true</b> if the specified value is a valid category id; otherwise, <b>false</b>.
        /// </returns>
        [Pure]
        [ThrowsNothing]
        public static bool IsValidCategoryId(long categoryId)
        {
            // This uses the same 0..UInt32.MaxValue range as attribute ids, so any accepted
            // category id converts to an unsigned 32-bit value without loss.
            return (categoryId >= 0) && (categoryId <= UInt32.MaxValue);
        }

        /// <summary>
        /// Determines whether the specified value is a valid cookie.
        /// </summary>
        /// <param name="cookie">The cookie.</param>
        /// <returns>
        /// <b>true</b> if the specified value is a valid cookie; otherwise, <b>false</b>.
        /// </returns>
        [Pure]
        [ThrowsNothing]
        public static bool IsValidCookie(long cookie)
        {
            // A cookie shares the unsigned 32-bit range 0..4294967295. Zero is accepted as well.
            return (cookie >= 0) && (cookie <= UInt32.MaxValue);
        }

        /// <summary>
        /// Determines whether the specified data type is a valid data type.
        /// </summary>
        /// <param name="dataType">The <see cref="VarType"/> enumeration value to test.</param>
        /// <returns>
        /// <b>true</b> if <paramref name="dataType"/> is a valid data type; otherwise, <b>false</b>.
        /// </returns>
        [Pure]
        [ContractAnnotation("null => false")]
        [ThrowsNothing]
        public static bool IsValidDataType([CanBeNull] VarType dataType)
        {
            // The cast to object makes this a reference comparison, so any equality operator
            // defined on VarType is bypassed. The null case returns false before VarTypeUtilities
            // is called, which matches the "null => false" contract annotation.
            return (object) dataType != null && VarTypeUtilities.IsValidInVariant(dataType);
        }

        /// <summary>
        /// Determines whether the specified value is a valid event severity.
        /// </summary>
        /// <param name="eventSeverity">The event severity to be tested.</param>
        /// <returns>
        /// <b>true</b> if <paramref name="eventSeverity"/> is valid; otherwise, <b>false</b>.
        /// </returns>
        [Pure]
        [ThrowsNothing]
        public static bool IsValidEventSeverity(int eventSeverity)
        {
            // This defaults allowZero to false, so only 1..1000 passes through this overload.
            return IsValidEventSeverity(eventSeverity, false);
        }

        /// <summary>
        /// Determines whether the specified value is a valid event severity.
        /// </summary>
        /// <param name="eventSeverity">The event severity to be tested.</param>
        /// <param name="allowZero">Indicates whether zero severity is considered valid (in addition to 1..1000 interval).</param>
        /// <returns>
        /// <b>true</b> if <paramref name="eventSeverity"/> is valid; otherwise, <b>false</b>.
        /// </returns>
        [Pure]
        [ThrowsNothing]
        public static bool IsValidEventSeverity(int eventSeverity, bool allowZero)
        {
            // The lower bound moves with allowZero while the upper bound stays at 1000. With
            // allowZero false, 1..1000 passes and 0 fails. With allowZero true, 0..1000 passes.
            // Negative values and 1001 always fail.
            return (((eventSeverity >= (allowZero ? 0 : 1)) && (eventSeverity <= 1000)));
        }

        /// <summary>
        /// Determines whether the specified value is a valid event type filter.
        /// </summary>
        /// <param name="eventTypeFilter">The event type filter.</param>
        /// <returns>
        /// <b>true</b> if the specified value is a valid event type filter; otherwise, <b>false</b>.
        /// </returns>
        [Pure]
        [ThrowsNothing]
        public static bool IsValidEventTypeFilter(long eventTypeFilter)
        {
            // This defaults allowEmpty to false, so zero is rejected and only 1..7 passes.
            return IsValidEventTypeFilter(eventTypeFilter, false);
        }

        /// <summary>
        /// Determines whether the specified value is a valid event type filter.
        /// </summary>
        /// <param name="eventTypeFilter">The event type filter.</param>
        /// <param name="allowEmpty">
        /// Specifies whether value of zero is considered valid.
        /// Typically, zero is considered a valid value only for event categories, and not for enabled event areas or sources.
        /// </param>
        /// <returns>
        /// <b>true</b> if the specified value is a valid event type filter; otherwise, <b>false</b>.
        /// </returns>
        [Pure]
        [ThrowsNothing]
        public static bool IsValidEventTypeFilter(long eventTypeFilter, bool allowEmpty)
        {
            // Event type filter should be nonnegative
            if (eventTypeFilter < 0)
                return false;

            // Event type filter should be nonzero unless empty values are allowed
            if ((eventTypeFilter == 0) && !allowEmpty)
                return false;

            // Mask out the bits we know about
            long test = eventTypeFilter & ~7L;

            // This test will fail (return false) if any bit beyond the three predefined ones was set
            if (test != 0)
                return false;

            // Only the three lowest bits may be set, so the accepted values are 0 through 7, and 0
            // only when allowEmpty is true. For example, 5 (binary 101) passes, while 8 (binary
            // 1000) leaves a nonzero remainder after masking and fails.
            return true;
        }

        /// <summary>
        /// Determines whether the specified value is a valid notification rate.
        /// </summary>
        /// <param name="notificationRate">The notification rate.</param>
        /// <returns>
        /// <b>true</b> if the specified value is a valid notification rate; otherwise, <b>false</b>.
        /// </returns>
        [Pure]
        [ThrowsNothing]
        public static bool IsValidNotificationRate(int notificationRate)
        {
            // The value -1 is the only negative rate accepted. Zero and every positive value also
            // pass, with no upper bound beyond int.MaxValue. So -2 fails and int.MaxValue passes.
            return (notificationRate >= 0) || (notificationRate == -1);
        }

        /// <summary>
        /// Determines whether the specified value is a valid time.
        /// </summary>
        /// <param name="time">The time.</param>
        /// <returns>
        /// <b>true</b> if the specified value is a valid time; otherwise, <b>false</b>.
        /// </returns>
        [Pure]
        [ThrowsNothing]
        public static bool IsValidTime(DateTime time)
        {
            // DateTime equality compares ticks only and ignores Kind. MinValue and MaxValue are
            // therefore accepted whatever their Kind, as boundary values. Any other time must be
            // marked Utc, so a Local or Unspecified time of the same instant is rejected.
            return (time == DateTime.MinValue) || (time == DateTime.MaxValue) || (time.Kind == DateTimeKind.Utc);
        }

        /// <summary>
        /// Determines whether the specified value is a valid time (given as local time).
        /// </summary>
        /// <param name="time">The time.</param>
        /// <returns>
        /// <b>true</b> if the specified value is a valid time; otherwise, <b>false</b>.
        /// </returns>
        [Pure]
        [ThrowsNothing]
        public static bool IsValidTimeLocal(DateTime time)
        {
            // This is the local-time counterpart of IsValidTime. MinValue and MaxValue pass
            // regardless of Kind, and every other value must carry DateTimeKind.Local. A Utc value
            // is rejected here even though IsValidTime would accept it.
            return (time == DateTime.MinValue) || (time == DateTime.MaxValue) || (time.Kind == DateTimeKind.Local);
        }

        /// <summary>
        /// Validates an attribute id for use as "ValueIgnoreException".
        /// </summary>
        /// <param name="attributeId">
        /// The attribute id.
        /// </param>
        /// <param name="paramName">The name of the parameter with which <paramref name="attributeId"/> corresponds.</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">
        /// The bounds set defined by <see cref="IsValidAttributeId"/> were exceeded.
        /// </exception>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static void ValidateAttributeId(long attributeId, [InvokerParameterName] [NotNull] string paramName)
        {
            // This throws ArgumentOutOfRangeException naming paramName when the id falls outside
            // 0..UInt32.MaxValue. Otherwise it returns without effect.
            Always.Requires<ArgumentOutOfRangeException>(IsValidAttributeId(attributeId), paramName);
        }

        /// <summary>
        /// Validates a category id for use as "ValueIgnoreException".
        /// </summary>
        /// <param name="categoryId">
        /// The category id.
        /// </param>
        /// <param name="paramName">The name of the parameter with which <paramref name="categoryId"/> corresponds.</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">
        /// The bounds set defined by <see cref="IsValidCategoryId"/> were exceeded.
        /// </exception>
        /// <summary>
        /// Validates each attribute id in a list, as <see cref="ValidateAttributeId"/> does for a single one.
        /// </summary>
        /// <param name="attributeIds">The attribute ids.</param>
        /// <param name="paramName">The name of the parameter with which <paramref name="attributeIds"/> corresponds.</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">An element is not a valid attribute id.</exception>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static void ValidateAttributeIdList([NotNull] long[] attributeIds, [InvokerParameterName] [NotNull] string paramName)
        {
            Always.RequiresNotNull(attributeIds, paramName);
            foreach (long attributeId in attributeIds)
                ValidateAttributeId(attributeId, paramName);
        }

        /// <summary>
        /// Validates an event cookie.
        /// </summary>
        /// <param name="cookie">The cookie.</param>
        /// <param name="paramName">The name of the parameter with which <paramref name="cookie"/> corresponds.</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">
        /// The bounds set defined by <see cref="IsValidCookie"/> were exceeded.
        /// </exception>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static void ValidateCookie(long cookie, [InvokerParameterName] [NotNull] string paramName)
        {
            Always.Requires<ArgumentOutOfRangeException>(IsValidCookie(cookie), paramName);
        }

        [Throws(typeof(ArgumentOutOfRangeException))]
        public static void ValidateCategoryId(long categoryId, [InvokerParameterName] [NotNull] string paramName)
        {
            // This applies the same range rule as ValidateAttributeId, reporting against the
            // caller's parameter name.
            Always.Requires<ArgumentOutOfRangeException>(IsValidCategoryId(categoryId), paramName);
        }

        /// <summary>
        /// Validates the data type value.
        /// </summary>
        /// <param name="dataType">
        /// One of the <see cref="VarType"/> enumeration values to be validated.
        /// </param>
        /// <param name="paramName">
        /// The name of the method parameter with which the <paramref name="dataType"/> value corresponds.
        /// </param>
        [Throws(typeof(ArgumentException))]
        public static void ValidateDataType([NotNull] VarType dataType, [InvokerParameterName] [NotNull] string paramName)
        {
            // This runs before the validity test so that a null value is reported as a missing
            // argument. IsValidDataType would only return false for null, which would surface as a
            // plain ArgumentException.
            Always.RequiresNotNull((object) dataType, paramName);
            // Reached only with a non-null dataType, so failure here means the type is not
            // acceptable in a variant rather than absent.
            Always.Requires<ArgumentException>(IsValidDataType(dataType), paramName);
        }

        /// <summary>
        /// Validates an event type filter for use as "ValueIgnoreException".
        /// </summary>
        /// <param name="eventTypeFilter">
        /// The event type filter.
        /// </param>
        /// <param name="allowEmpty">
        /// Specifies whether value of zero is considered valid.
        /// Typically, zero is considered a valid value only for event categories, and not for enabled event areas or sources.
        /// </param>
        /// <param name="paramName">The name of the parameter with which <paramref name="eventTypeFilter"/> corresponds.</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">
        /// The bounds set defined by <see cref="IsValidEventTypeFilter(long, bool)"/> were exceeded.
        /// </exception>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static void ValidateEventTypeFilter(long eventTypeFilter, bool allowEmpty, [InvokerParameterName] [NotNull] string paramName)
        {
            // Whether zero is accepted follows allowEmpty. Bits above the lowest three, or a
            // negative value, always throw.
            Always.Requires<ArgumentOutOfRangeException>(IsValidEventTypeFilter(eventTypeFilter, allowEmpty), paramName);
        }

        /// <summary>
        /// Validates an event type filter for use as "ValueIgnoreException".
        /// </summary>
        /// <param name="eventTypeFilter">
        /// The event type filter.
        /// </param>
        /// <param name="paramName">The name of the parameter with which <paramref name="eventTypeFilter"/> corresponds.</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">
        /// The bounds set defined by <see cref="IsValidEventTypeFilter(long)"/> were exceeded.
        /// </exception>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static void ValidateEventTypeFilter(long eventTypeFilter, [InvokerParameterName] [NotNull] string paramName)
        {
            // This goes through the one-argument check, so zero throws here along with negatives
            // and values above 7.
            Always.Requires<ArgumentOutOfRangeException>(IsValidEventTypeFilter(eventTypeFilter), paramName);
        }

        /// <summary>
        /// Validates the event severity.
        /// </summary>
        /// <param name="eventSeverity">The event severity to be validated.</param>
        /// <param name="allowZero">Indicates whether zero severity is allowed (in addition to 1..1000 interval).</param>
        /// <param name="paramName">
        /// The name of the method parameter with which <paramref name="eventSeverity"/> corresponds.
        /// </param>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static void ValidateEventSeverity(int eventSeverity, bool allowZero, [InvokerParameterName] [NotNull] string paramName)
        {
            // Zero is accepted only when allowZero is true, and values above 1000 always throw.
            Always.Requires<ArgumentOutOfRangeException>(IsValidEventSeverity(eventSeverity, allowZero), paramName);
        }

        /// <summary>
        /// Validates the event severity.
        /// </summary>
        /// <param name="eventSeverity">The event severity to be validated.</param>
        /// <param name="paramName">
        /// The name of the method parameter with which <paramref name="eventSeverity"/> corresponds.
        /// </param>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static void ValidateEventSeverity(int eventSeverity, [InvokerParameterName] [NotNull] string paramName)
        {
            // Zero throws through this overload because the check it calls disallows zero.
            Always.Requires<ArgumentOutOfRangeException>(IsValidEventSeverity(eventSeverity), paramName);
        }

        /// <summary>
        /// Validates the notification rate.
        /// </summary>
        /// <param name="notificationRate">
        /// The notification rate to be validated.
        /// </param>
        /// <param name="paramName">
        /// The name of the method parameter with which <paramref name="notificationRate"/> corresponds.
        /// </param>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static void ValidateNotificationRate(int notificationRate, [InvokerParameterName] [NotNull] string paramName)
        {
            // This throws for every negative rate except -1.
            Always.Requires<ArgumentOutOfRangeException>(IsValidNotificationRate(notificationRate), paramName);
        }

        /// <summary>
        /// Validates the time for use as "ValueIgnoreException".
        /// </summary>
        /// <param name="time">
        /// The time to be validated.
        /// </param>
        /// <param name="paramName">The name of the parameter with which <paramref name="time"/> corresponds.</param>
        /// <exception cref="T:System.ArgumentException">
        /// The bounds set defined by <see cref="IsValidTime"/> were exceeded.
        /// </exception>
        [Throws(typeof(ArgumentException))]
        public static void ValidateTime(DateTime time, [InvokerParameterName] [NotNull] string paramName)
        {
            // This throws ArgumentException naming paramName for a time that is neither a boundary
            // value nor marked Utc.
            Always.Requires<ArgumentException>(IsValidTime(time), paramName);
            // This repeats the same predicate through the untyped Requires form.
            Always.Requires(IsValidTime(time));
        }

        /// <summary>
        /// Validates the time for use as "ValueIgnoreException", passed as a local time.
        /// </summary>
        /// <param name="time">
        /// The time to be validated.
        /// </param>
        /// <param name="paramName">The name of the parameter with which <paramref name="time"/> corresponds.</param>
        /// <exception cref="T:System.ArgumentException">
        /// The bounds set defined by <see cref="IsValidTimeLocal"/> were exceeded.
        /// </exception>
        [Throws(typeof(ArgumentException))]
        public static void ValidateTimeLocal(DateTime time, [InvokerParameterName] [NotNull] string paramName)
        {
            // This throws ArgumentException naming paramName for a time that is neither a boundary
            // value nor marked Local.
            Always.Requires<ArgumentException>(IsValidTimeLocal(time), paramName);
            // This repeats the local-time predicate through the untyped Requires form.
            Always.Requires(IsValidTimeLocal(time));
        }
        #endregion
    }
}
