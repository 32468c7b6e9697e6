using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Extensions;
using BriviNex.BaseLib.Diagnostics.Utilities;
using BriviNex.BaseLib.Reflection;
using BriviNex.BaseLib.Reflection.Extensions;

namespace BriviNex.BaseLib.Diagnostics.Managed;

/// <summary>
/// Provides access to the switches declared (by <see cref="SwitchAttribute"/>) in the assemblies annotated for managed
/// diagnostics.
/// </summary>
/// <remarks>
/// Each switch is created once, on first use, with the type and description given by its declaration; its value then
/// comes from the <c>switches</c> element of the <c>system.diagnostics</c> configuration section.
/// </remarks>
[ComVisible(false)]
public class SwitchManager
{
	/// <summary>
	/// An instance of this class.
	/// </summary>
	[NotNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public static readonly SwitchManager Instance = new();

	/// <summary>
	/// Initializes a new instance of the class.
	/// </summary>
	private SwitchManager()
	{
	}

	/// <summary>
	/// Returns a sequence which contains names of all declared switches.
	/// </summary>
	[ItemNotNull]
	[NotNull]
	[ThrowsNothing]
	public IEnumerable<string> GetAllSwitchNames()
	{
		return GetSwitchAttributeDictionary().Keys;
	}

	/// <summary>
	/// Returns a sequence of information about all declared switches.
	/// </summary>
	/// <remarks>
	/// The sequence is lazy: each switch is created, if not yet, when the sequence is enumerated.
	/// </remarks>
	[ItemNotNull]
	[NotNull]
	public IEnumerable<SwitchInfo> GetAllSwitchInfos()
	{
		return GetAllSwitchNames().Select(GetSwitchInfo);
	}

	/// <summary>
	/// Retrieves the switch with the specified name, creating it if it does not exist yet.
	/// </summary>
	/// <param name="switchName">The switch name.</param>
	/// <exception cref="ConfigurationErrorsException">
	/// There is a problem with the configuration.
	/// </exception>
	/// <exception cref="InvalidOperationException">
	/// The requested switch of the given name is not declared.
	/// </exception>
	[NotNull]
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(ConfigurationErrorsException))]
	[Throws(typeof(InvalidOperationException))]
	public Switch GetSwitch([NotNull] string switchName)
	{
		Always.RequiresNotNull(switchName, nameof(switchName));

		lock (_switchDictionary)
		{
			if (!_switchDictionary.TryGetValue(switchName, out Switch @switch))
			{
				@switch = CreateSwitch(switchName);
				_switchDictionary.Add(switchName, @switch);
			}

			return @switch;
		}
	}

	/// <summary>
	/// Aggregates information about a declared switch.
	/// </summary>
	/// <param name="switchName">The switch name.</param>
	[NotNull]
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(ConfigurationErrorsException))]
	[Throws(typeof(InvalidOperationException))]
	public SwitchInfo GetSwitchInfo([NotNull] string switchName)
	{
		return GetSwitch(switchName).GetSwitchInfo();
	}

	/// <summary>
	/// Retrieves the value of the specified switch.
	/// </summary>
	/// <param name="switchName">The switch name.</param>
	[CanBeNull]
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(ConfigurationErrorsException))]
	[Throws(typeof(InvalidOperationException))]
	public string GetSwitchValue([NotNull] string switchName)
	{
		return GetSwitch(switchName).GetValue();
	}

	/// <summary>
	/// Sets a new value for the specified switch.
	/// </summary>
	/// <param name="switchName">The switch name.</param>
	/// <param name="switchValue">The new switch value.</param>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(ConfigurationErrorsException))]
	[Throws(typeof(InvalidOperationException))]
	public void SetSwitchValue([NotNull] string switchName, [NotNull] string switchValue)
	{
		Always.RequiresNotNull(switchValue, nameof(switchValue));

		GetSwitch(switchName).SetValue(switchValue);
	}

	/// <summary>
	/// Creates the switch of the specified name, as declared by its <see cref="SwitchAttribute"/>.
	/// </summary>
	[NotNull]
	private Switch CreateSwitch([NotNull] string switchName)
	{
		if (!GetSwitchAttributeDictionary().TryGetValue(switchName, out SwitchAttribute switchAttribute))
			throw new InvalidOperationException(
				"Switch '" + switchName + "' is not declared, or the assembly is not annotated for managed diagnostics. Note: Switch names are case sensitive.");

		Type switchType = switchAttribute.SwitchType;
		string description = switchAttribute.SwitchDescription ?? "";
		try
		{
			// The two-string constructor of SourceSwitch takes a default value, not a description.
			if (typeof(SourceSwitch).IsAssignableFrom(switchType))
			{
				var sourceSwitch = (Switch)Activator.CreateInstance(switchType, switchName);
				sourceSwitch.SetDescription(description);
				return sourceSwitch;
			}

			return (Switch)Activator.CreateInstance(switchType, switchName, description);
		}
		catch (TargetInvocationException exception) when (exception.InnerException is not null)
		{
			// Typically a ConfigurationErrorsException from reading the configured value.
			throw exception.InnerException;
		}
		catch (MissingMethodException exception)
		{
			throw new InvalidOperationException(
				"Switch '" + switchName + "' of type '" + switchType + "' cannot be created.", exception);
		}
	}

	/// <summary>
	/// Retrieves the switch attributes declared in the loaded assemblies annotated for managed diagnostics, indexed by
	/// switch name.
	/// </summary>
	[NotNull]
	[ThrowsNothing]
	private IReadOnlyDictionary<string, SwitchAttribute> GetSwitchAttributeDictionary()
	{
		lock (_serializeSwitchAttributes)
		{
			var (sequenceNumber, assemblies) = AssemblyLoading.GetLoadedAssemblies();
			if (_switchAttributeDictionary is null || sequenceNumber != _lastLoadedAssembliesSequenceNumber)
			{
				_lastLoadedAssembliesSequenceNumber = sequenceNumber;
				var switchAttributeDictionary = new Dictionary<string, SwitchAttribute>();
				foreach (Assembly assembly in assemblies.GroupBy(assembly => assembly.FullName).Select(group => group.First()))
				{
					foreach (SwitchAttribute switchAttribute in GetSwitchAttributes(assembly))
					{
						// The first declaration of a name wins.
						if (!switchAttributeDictionary.ContainsKey(switchAttribute.SwitchName))
							switchAttributeDictionary.Add(switchAttribute.SwitchName, switchAttribute);
					}
				}

				_switchAttributeDictionary = switchAttributeDictionary;
			}

			return _switchAttributeDictionary;
		}
	}

	/// <summary>
	/// Retrieves the switch attributes declared in the specified assembly, or none if the assembly is not annotated
	/// for managed diagnostics.
	/// </summary>
	[ItemNotNull]
	[NotNull]
	[ThrowsNothing]
	private SwitchAttribute[] GetSwitchAttributes([NotNull] Assembly assembly)
	{
		if (!_switchAttributesByAssemblyDictionary.TryGetValue(assembly, out SwitchAttribute[] switchAttributes))
		{
			var managedDiagnosticsAttribute = assembly.SafeGetCustomAttribute<ManagedDiagnosticsAttribute>();
			switchAttributes = (managedDiagnosticsAttribute?.ManagedDiagnostics == true)
				? SwitchAttributeUtilities.SafeGetAll(assembly)
				: Array.Empty<SwitchAttribute>();
			_switchAttributesByAssemblyDictionary.Add(assembly, switchAttributes);
		}

		return switchAttributes;
	}

	/// <summary>
	/// Switches created so far, indexed by their names.
	/// </summary>
	[NotNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly Dictionary<string, Switch> _switchDictionary = new();

	/// <summary>
	/// The object for serializing access to the switch attribute caches.
	/// </summary>
	[NotNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly object _serializeSwitchAttributes = new();

	/// <summary>
	/// A sequence number of the last-used collection of loaded assemblies.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int _lastLoadedAssembliesSequenceNumber;

	/// <summary>
	/// Switch attributes indexed by switch names, or null when they have to be collected again.
	/// </summary>
	[CanBeNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Dictionary<string, SwitchAttribute> _switchAttributeDictionary;

	/// <summary>
	/// Switch attributes cached by the assemblies from which they were retrieved.
	/// </summary>
	[NotNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly Dictionary<Assembly, SwitchAttribute[]> _switchAttributesByAssemblyDictionary = new();
}
