using System;
using System.Configuration;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Extensions.Internal;


namespace BriviNex.BaseLib.Diagnostics.Extensions
{
/// <summary>
///     Extensions to the <see cref="Switch"/> class.
/// </summary>
[ComVisible(false)]
public static class SwitchExtension
{
	/// <summary>
	///     Gets switch information.
	/// </summary>
	/// <param name="switch">
	///     A switch.
	/// </param>
	[Throws(typeof(ArgumentNullException))]
	[NotNull]
	public static SwitchInfo GetSwitchInfo ([NotNull] this Switch @switch)
	{
		// The null check runs before GetType so a null switch raises ArgumentNullException rather
		// than NullReferenceException.
		Always.RequiresNotNull(@switch, nameof(@switch));

		var switchType = @switch.GetType();
		// Value and SwitchSetting go through the Safe variants so one badly configured switch
		// yields null fields instead of failing the whole summary; Name falls back to an empty
		// string when DisplayName is null.
		return new SwitchInfo
		{
			Description = @switch.Description,
			LevelType = GetSwitchLevelType(switchType),
			Name = @switch.DisplayName ?? "",
			SwitchSetting = SafeGetSwitchSetting(@switch),
			SwitchType = switchType,
			Value = SafeGetValue(@switch),
		};
	}

	/// <summary>
	///     Gets the value of a <see cref="Switch"/> that has a numeric value.
	/// </summary>
	/// <returns>
	///     The value of a <see cref="Switch"/> that has a numeric value.
	/// </returns>
	/// <exception cref="ArgumentException">
	///     The switch does not have a numeric setting.
	/// </exception>
	/// <exception cref="ArgumentNullException">
	///     <paramref name="switch"/> is <b>null</b>.
	/// </exception>
	/// <exception cref="FormatException">
	///     The value of the <see cref="PropertyInfo"/> could not be converted from type <see cref="String"/> to type
	///     <see cref="Int32"/>.
	/// </exception>
	/// <exception cref="OverflowException">
	///     <see cref="Switch.Value"/> represents a number less than the minimum value of an <b>Int32</b> or greater
	///     than the maximum value of an <b>Int32</b>.
	/// </exception>
	[Throws(typeof(ArgumentException))]
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(FormatException))]
	[Throws(typeof(OverflowException))]
	public static int GetSwitchSetting ([NotNull] this Switch @switch)
	{
		Always.RequiresNotNull(@switch, nameof(@switch));

		// In the .NET implementation, it sometimes throws ConfigurationException, sometimes ConfigurationErrorsException;
		// both are the same thing.

		try
		{
			// SwitchSetting is a non-public property, so it is read through reflection; the cast
			// to int assumes the property returns an Int32.
			return (int) SwitchSettingPropertyInfo.GetValue(@switch); // Can throw ConfigurationErrorsException
		}
		catch (TargetInvocationException ex)
		{
			// Reflection wraps any exception from the property getter in
			// TargetInvocationException; rethrowing the inner one lets callers catch the
			// documented exception types directly, at the cost of the original stack trace.
			throw ex.InnerException;
		}
	}

	/// <summary>
	///     Gets the value of a switch.
	/// </summary>
	/// <remarks>
	///     In Desktop framework, this throws a <see cref="ConfigurationErrorsException"/> if there is an invalid
	///     value in the config file; e.g., "" or "Whatever"; somewhat inconvenient, compared to other kinds of
	///     switches; therefore we wrap it in SafeGetValue.
	/// </remarks>
	/// <param name="switch">
	///     A switch.
	/// </param>
	[CanBeNull]
	public static string GetValue ([NotNull] this Switch @switch)
	{
		try
		{
			// Value is read through cached reflection info rather than the property itself; the
			// null check happens inside the argument expression, before the reflective call.
			return (string) ValuePropertyInfo.GetValue(Always.PassThroughNonNull(@switch, nameof(@switch)));
		}
		catch (TargetInvocationException ex)
		{
			// Unwraps the reflection wrapper so SafeGetValue can catch
			// ConfigurationErrorsException and SecurityException by type.
			throw ex.InnerException;
		}
	}

	/// <summary>
	///     Tries to get the value of a <see cref="Switch"/> that has a numeric value.
	/// </summary>
	/// <returns>
	///     The value of a <see cref="Switch"/> that has a numeric value, or <b>null</b> if the value is not present.
	/// </returns>
	/// <exception cref="ArgumentNullException">
	///     <paramref name="switch"/> is <b>null</b>.
	/// </exception>
	[Throws(typeof(ArgumentNullException))]
	public static int? SafeGetSwitchSetting ([NotNull] this Switch @switch)
	{
		Always.RequiresNotNull(@switch, nameof(@switch));

		try
		{
			// Only ArgumentException, FormatException and OverflowException become null; any other
			// exception, such as a configuration error, still propagates.
			return GetSwitchSetting(@switch);
		}
		catch (ArgumentException)
		{
			return null;
		}
		catch (FormatException)
		{
			return null;
		}
		catch (OverflowException)
		{
			return null;
		}
	}

	/// <summary>
	///     Tries to get the name of the value of the switch.
	/// </summary>
	/// <remarks>
	///     This method is similar to <see cref="Switch.Value" />, except that instead of throwing an exception,
	///     it returns <b>null</b> if the underlying value is not specified.
	/// </remarks>
	/// <param name="switch">
	///     A switch.
	/// </param>
	/// <exception cref="ArgumentNullException">
	///     <paramref name="switch"/> is <b>null</b>.
	/// </exception>
	[CanBeNull]
	[Throws(typeof(ArgumentNullException))]
	public static string SafeGetValue ([NotNull] this Switch @switch)
	{
		Always.RequiresNotNull(@switch, nameof(@switch));

		try
		{
			// Configuration and security failures while reading the value become null; other
			// exceptions still reach the caller.
			return GetValue(@switch);
		}
		catch (ConfigurationErrorsException)
		{
			return null;
		}
		catch (SecurityException)
		{
			return null;
		}
	}

	/// <summary>
	///     Sets description of a switch.
	/// </summary>
	/// <param name="switch">
	///     A switch.
	/// </param>
	/// <param name="description">
	///     New value for the description.
	/// </param>
	public static void SetDescription ([NotNull] this Switch @switch, [CanBeNull] string description)
	{
		Always.RequiresNotNull(@switch, nameof(@switch));

		try
		{
			// Writes the private description field directly, because Switch exposes no public
			// setter for the description.
			DescriptionFieldInfo.SetValue(@switch, description);
		}
		catch (TargetInvocationException ex)
		{
			// Unwraps the reflection wrapper so callers see the underlying exception.
			throw ex.InnerException;
		}
	}

	/// <summary>
	///     Sets value of a switch.
	/// </summary>
	/// <param name="switch">
	///     A switch.
	/// </param>
	/// <param name="value">
	///     New value for the switch value.
	/// </param>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(ConfigurationErrorsException))]
	public static void SetValue ([NotNull] this Switch @switch, [NotNull] string value)
	{
		Always.RequiresNotNull(@switch, nameof(@switch));
		Always.RequiresNotNull(value, nameof(value));

		try
		{
			// Setting Value goes through the switch's own setter, so any parsing of the new value
			// and a ConfigurationErrorsException for a bad value come from there.
			ValuePropertyInfo.SetValue(@switch, value);
		}
		catch (TargetInvocationException ex)
		{
			// Unwraps the reflection wrapper so callers see the underlying exception, such as
			// ConfigurationErrorsException.
			throw ex.InnerException;
		}
	}


	/// <summary>
	///     Gets the type of <see cref="SwitchLevelAttribute"/> for a switch type.
	/// </summary>
	/// <param name="switchType">
	///     Type of the switch.
	/// </param>
	[CanBeNull]
	[ThrowsNothing]
	private static Type GetSwitchLevelType ([CanBeNull] Type switchType)
	{
		// A null type or a type without SwitchLevelAttribute gives null instead of throwing.
		var switchLevelAttribute = switchType?.GetCustomAttribute<SwitchLevelAttribute>();
		if (switchLevelAttribute == null)
			return null;
		return switchLevelAttribute.SwitchLevelType;
	}

	/// <summary>
	///     .NET Reflection information: The term "Description" as a <see cref="FieldInfo"/> for Framework 2.0.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly FieldInfo DescriptionFieldInfo =
		typeof(Switch).GetField67("description");

	/// <summary>
	///     .NET Reflection information: The term "SwitchSetting" as a <see cref="PropertyInfo"/>.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly PropertyInfo SwitchSettingPropertyInfo =
		typeof(Switch).GetProperty("SwitchSetting", BindingFlags.NonPublic | BindingFlags.Instance);

	/// <summary>
	///     .NET Reflection information: The term "Value" as a <see cref="PropertyInfo"/>.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly PropertyInfo ValuePropertyInfo =
		typeof(Switch).GetProperty("Value", BindingFlags.NonPublic | BindingFlags.Instance);
}
}
