using System.Configuration;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Configuration;
using BriviNex.BaseLib.Configuration.Internal;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Diagnostics.Managed;

/// <summary>
/// Diagnostics manager.
/// Provides methods for accessing configuration in the <c>system.diagnostics</c> section of <c>App.config</c> files.
/// </summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class DiagnosticsManager
{
	private DiagnosticsManager()
	{
	}

	/// <summary>
	/// Lazy caches whatever the first read returns, null included, so the configuration is read
	/// only once for the life of the process.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly Lazy<SystemDiagnosticsConfigurationSection?> _lazySystemDiagnosticsConfigurationSection =
		new(SafeFindSystemDiagnosticsConfigurationSection)
	;

	/// <summary>
	/// Gets the single instance of the object.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	public static readonly DiagnosticsManager Instance = new();

	/// <summary>
	/// Gets the <c>assert</c> element from the <c>system.diagnostics</c> section.
	/// </summary>
	[CanBeNull]
	public AssertElement? AssertElement => SystemDiagnosticsConfigurationSection?.Assert;

	/// <summary>
	/// Gets the <c>performanceCounters</c> element from the <c>system.diagnostics</c> section.
	/// </summary>
	[CanBeNull]
	public PerformanceCountersElement? PerformanceCountersElement => SystemDiagnosticsConfigurationSection?.PerformanceCounters;

	/// <summary>
	/// Gets the collection of <c>add</c> elements from the <c>sharedListeners</c> section.
	/// </summary>
	[CanBeNull]
	[ItemNotNull]
	public TraceListenerElementCollection? SharedTraceListenerElementCollection => SystemDiagnosticsConfigurationSection?.SharedListeners;

	/// <summary>
	/// Gets the <c>trace</c> element from the <c>system.diagnostics</c> section.
	/// </summary>
	[CanBeNull]
	public TraceElement? TraceElement => SystemDiagnosticsConfigurationSection?.Trace;

	/// <summary>
	/// Finds the specified <c>source</c> element of the <c>sources</c> collection.
	/// </summary>
	/// <param name="name">Value of the <c>name</c> attribute.</param>
	[CanBeNull]
	public SourceElement? FindSourceElement([NotNull] string name)
	{
		Always.RequiresNotNull(name, nameof(name));

		// The result is null when the section or its sources collection is missing, or when no
		// source has this name.
		return SystemDiagnosticsConfigurationSection?.Sources?[name];
	}

	/// <summary>
	/// Finds the specified <c>switch</c> element of the <c>switches</c> collection.
	/// </summary>
	/// <param name="switchName">System.Diagnostics switch name.</param>
	[CanBeNull]
	public SwitchElement? FindSwitchElement([NotNull] string switchName)
	{
		Always.RequiresNotNull(switchName, nameof(switchName));

		return SystemDiagnosticsConfigurationSection?.Switches?[switchName];
	}

	/// <summary>
	/// Finds the <c>system.diagnostics</c> section element.
	/// </summary>
	[CanBeNull]
	[Throws(typeof(ConfigurationErrorsException))]
	private static SystemDiagnosticsConfigurationSection? FindSystemDiagnosticsConfigurationSection()
	{
		var configurationSection = ConfigurationManager.GetSection("system.diagnostics");
		// The section is used as is when it already has the typed form. Any other
		// ConfigurationSection is wrapped.
		if (configurationSection is SystemDiagnosticsConfigurationSection typedSection)
			return typedSection;

		if (configurationSection is ConfigurationSection section)
			return new SystemDiagnosticsConfigurationSection(section);

		// A value that is not a ConfigurationSection, including a missing section, gives null
		// rather than an exception.
		return null;
	}

	/// <summary>
	/// Safely finds the <c>system.diagnostics</c> section element.
	/// </summary>
	[CanBeNull]
	[ThrowsNothing]
	private static SystemDiagnosticsConfigurationSection? SafeFindSystemDiagnosticsConfigurationSection()
	{
		try
		{
			// A malformed configuration gives null, so every public getter then returns null
			// instead of throwing. Lazy stores that null, so a later fix to the configuration file
			// is not picked up.
			return FindSystemDiagnosticsConfigurationSection();
		}
		catch (ConfigurationErrorsException)
		{
			// Swallow this exception ...
			return null;
		}
	}

	/// <summary>
	/// Gets the <c>system.diagnostics</c> section as <see cref="SystemDiagnosticsConfigurationSection"/>.
	/// </summary>
	[CanBeNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private SystemDiagnosticsConfigurationSection? SystemDiagnosticsConfigurationSection => _lazySystemDiagnosticsConfigurationSection.Value;
}
