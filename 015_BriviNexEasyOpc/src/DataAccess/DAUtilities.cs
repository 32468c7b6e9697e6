/*
 * Argument checks for data-access settings: data types, locale identifiers, percent deadbands,
 * timestamps, update rates and value ages. Each IsValid method is a pure predicate. Each Validate
 * method passes that predicate's result to Always.Requires, with the exception type to raise as
 * the type argument and the caller's parameter name. Only ValidateDataType adds a separate null
 * check before its predicate.
 */
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop;

namespace BriviNex.EasyOpc.DataAccess {

[ComVisible(false)]
public static class DAUtilities {
	/// <summary>
	/// A null type short-circuits to false, so VarTypeUtilities.IsValidInVariant is never called
	/// with null.
	/// </summary>
	[ContractAnnotation("null => false")]
	[Pure]
	public static bool IsValidDataType([CanBeNull] VarType dataType) {

		return (dataType != null) && VarTypeUtilities.IsValidInVariant(dataType);
	}
	
	[Pure]
	public static bool IsValidLocale(long locale) {

		// The accepted range is exactly what fits in an unsigned 32-bit value, which is why the
		// parameter is long. For example, -1 and 0x100000000 both return false, while 0 and
		// 0xFFFFFFFF return true.
		return (locale >= 0) && (locale <= 0xFFFFFFFF);
	}

	[Pure]
	public static bool IsValidPercentDeadband(float percentDeadband) {

		// Both bounds are inclusive, so 0 and 100 pass and 100.5 fails. NaN fails too, because
		// every comparison with NaN is false.
		return (percentDeadband >= 0) && (percentDeadband <= 100.0f);
	}
	
	[Pure]
	public static bool IsValidTime(System.DateTime time) {

		// MinValue and MaxValue pass whatever their Kind is. Any other time must be marked Utc, so
		// an Unspecified time such as 2000-01-01 fails.
		return (time == System.DateTime.MinValue) || (time == System.DateTime.MaxValue) || (time.Kind == System.DateTimeKind.Utc);
	}

	[Pure]
	public static bool IsValidTimeLocal(System.DateTime time) {

		// Same sentinel rule as IsValidTime, but ordinary times must be marked Local instead of
		// Utc.
		return (time == System.DateTime.MinValue) || (time == System.DateTime.MaxValue) || (time.Kind == System.DateTimeKind.Local);
	}

	[Pure]
	public static bool IsValidTimeWeak(System.DateTime time) {

		// No sentinel case is needed here because MinValue and MaxValue are Unspecified by default
		// and already pass. Only Local-kind times are rejected.
		return (time.Kind == System.DateTimeKind.Unspecified) || (time.Kind == System.DateTimeKind.Utc);
	}

	[Pure]
	public static bool IsValidTimeWeakLocal(System.DateTime time) {

		// Mirror of IsValidTimeWeak: Unspecified or Local passes, and only Utc-kind times are
		// rejected.
		return (time.Kind == System.DateTimeKind.Unspecified) || (time.Kind == System.DateTimeKind.Local);
	}

	[Pure]
	public static bool IsValidUpdateRate(int updateRate) {

		// Zero and all positive rates pass, and -1 is the single negative value allowed. For
		// example, -2 returns false.
		return (updateRate >= 0) || (updateRate == -1);
	}

	[Pure]
	public static bool IsValidValueAge(int valueAge) {

		// Same rule as update rates: -1 or any non-negative age.
		return (valueAge >= 0) || (valueAge == -1);
	}
	
	[Throws(typeof(System.ArgumentNullException))]
	[Throws(typeof(System.ArgumentException))]
	public static void ValidateDataType([NotNull] VarType dataType, [NotNull, InvokerParameterName] string paramName) {

		// The null check runs first, so a null is reported on its own before the validity check.
		BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(dataType, paramName);
		BriviNex.BaseLib.Diagnostics.Always.Requires<System.ArgumentException>(IsValidDataType(dataType), paramName);
	}
	
	[Throws(typeof(System.ArgumentNullException))]
	[Throws(typeof(System.ArgumentOutOfRangeException))]
	public static void ValidateLocale(long locale, [NotNull, InvokerParameterName] string paramName) {

		BriviNex.BaseLib.Diagnostics.Always.Requires<System.ArgumentOutOfRangeException>(IsValidLocale(locale), paramName);
	}

	[Throws(typeof(System.ArgumentNullException))]
	[Throws(typeof(System.ArgumentOutOfRangeException))]
	public static void ValidatePercentDeadband(float percentDeadband, [NotNull, InvokerParameterName] string paramName) {

		BriviNex.BaseLib.Diagnostics.Always.Requires<System.ArgumentOutOfRangeException>(IsValidPercentDeadband(percentDeadband), paramName);
	}
	
	[Throws(typeof(System.ArgumentNullException))]
	[Throws(typeof(System.ArgumentException))]
	public static void ValidateTime(System.DateTime time, [NotNull, InvokerParameterName] string paramName) {

		BriviNex.BaseLib.Diagnostics.Always.Requires<System.ArgumentException>(IsValidTime(time), paramName);
	}
	
	[Throws(typeof(System.ArgumentNullException))]
	[Throws(typeof(System.ArgumentException))]
	public static void ValidateTimeLocal(System.DateTime time, [NotNull, InvokerParameterName] string paramName) {

		BriviNex.BaseLib.Diagnostics.Always.Requires<System.ArgumentException>(IsValidTimeLocal(time), paramName);
	}

	[Throws(typeof(System.ArgumentNullException))]
	[Throws(typeof(System.ArgumentException))]
	public static void ValidateTimeWeak(System.DateTime time, [NotNull, InvokerParameterName] string paramName) {

		BriviNex.BaseLib.Diagnostics.Always.Requires<System.ArgumentException>(IsValidTimeWeak(time), paramName);
	}
	
	[Throws(typeof(System.ArgumentNullException))]
	[Throws(typeof(System.ArgumentException))]
	public static void ValidateTimeWeakLocal(System.DateTime time, [NotNull, InvokerParameterName] string paramName) {

		BriviNex.BaseLib.Diagnostics.Always.Requires<System.ArgumentException>(IsValidTimeWeakLocal(time), paramName);
	}

	[Throws(typeof(System.ArgumentNullException))]
	[Throws(typeof(System.ArgumentOutOfRangeException))]
	public static void ValidateUpdateRate(int updateRate, [NotNull, InvokerParameterName] string paramName) {

		BriviNex.BaseLib.Diagnostics.Always.Requires<System.ArgumentOutOfRangeException>(IsValidUpdateRate(updateRate), paramName);
	}

	[Throws(typeof(System.ArgumentNullException))]
	[Throws(typeof(System.ArgumentOutOfRangeException))]
	public static void ValidateValueAge(int valueAge, [NotNull, InvokerParameterName] string paramName) {

		BriviNex.BaseLib.Diagnostics.Always.Requires<System.ArgumentOutOfRangeException>(IsValidValueAge(valueAge), paramName);
	}
}

}
