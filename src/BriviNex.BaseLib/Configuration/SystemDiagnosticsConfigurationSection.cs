/*
 * A configuration section with six optional parts: assert, performanceCounters, sharedListeners,
 * sources, switches and trace. The copying constructor reads each part from another section by
 * name through FindItem. When a part is present with the expected base type, it is converted into
 * the matching typed element or collection from the Internal namespace. Parts that are missing, or
 * of another type, are left unset. Converting a part runs that class's own copying constructor,
 * and the collections go one level deeper by wrapping each item in a new element, so the result
 * holds new objects built from the source values.
 */
using BriviNex.BaseLib.Configuration.Internal;

namespace BriviNex.BaseLib.Configuration;

internal class SystemDiagnosticsConfigurationSection : ConfigurationSection
{
	#region Construction

	public SystemDiagnosticsConfigurationSection()
	{
	}

	/// <summary>
	/// Unlike the element classes, this constructor does not check its argument before calling
	/// FindItem.
	/// </summary>
	public SystemDiagnosticsConfigurationSection([NotNull] ConfigurationSection configurationSection)
	{
		ConfigurationElement configurationElement;

		// The as-cast gives null both for a missing part and for a part of the wrong type, so a
		// single test covers both cases.
		configurationElement = configurationSection.FindItem("assert") as ConfigurationElement;
		if (configurationElement is not null)
			Assert = new AssertElement(configurationElement);

		configurationElement = configurationSection.FindItem("performanceCounters") as ConfigurationElement;
		if (configurationElement is not null)
			PerformanceCounters = new PerformanceCountersElement(configurationElement);

		ConfigurationElementCollection configurationElementCollection;

		// Collection parts are cast to ConfigurationElementCollection, because each typed
		// collection's copying constructor accepts that base type and walks its items.
		configurationElementCollection = configurationSection.FindItem("sharedListeners") as ConfigurationElementCollection;
		if (configurationElementCollection is not null)
			SharedListeners = new TraceListenerElementCollection(configurationElementCollection);

		configurationElementCollection = configurationSection.FindItem("sources") as ConfigurationElementCollection;
		if (configurationElementCollection is not null)
			Sources = new SourceElementCollection(configurationElementCollection);

		configurationElementCollection = configurationSection.FindItem("switches") as ConfigurationElementCollection;
		if (configurationElementCollection is not null)
			Switches = new SwitchElementCollection(configurationElementCollection);

		// Trace is converted last. The order has no effect, because each part is read from the
		// source independently.
		configurationElement = configurationSection.FindItem("trace") as ConfigurationElement;
		if (configurationElement is not null)
			Trace = new TraceElement(configurationElement);
	}

	#endregion

	#region Public Properties

	[ConfigurationProperty("assert")]
	[CanBeNull]
	public AssertElement Assert
	{
		get => this["assert"] as AssertElement;
		set => this["assert"] = value;
	}

	[ConfigurationProperty("performanceCounters")]
	[CanBeNull]
	public PerformanceCountersElement PerformanceCounters
	{
		get => this["performanceCounters"] as PerformanceCountersElement;
		set => this["performanceCounters"] = value;
	}

	[ConfigurationProperty("sharedListeners")]
	[ItemNotNull]
	[CanBeNull]
	public TraceListenerElementCollection SharedListeners
	{
		get => this["sharedListeners"] as TraceListenerElementCollection;
		set => this["sharedListeners"] = Check.PassThroughNullOrAllNonNull(value);
	}

	[ConfigurationProperty("sources")]
	[ItemNotNull]
	[CanBeNull]
	public SourceElementCollection Sources
	{
		get => this["sources"] as SourceElementCollection;
		set => this["sources"] = Check.PassThroughNullOrAllNonNull(value);
	}

	[ConfigurationProperty("switches")]
	[ItemNotNull]
	[CanBeNull]
	public SwitchElementCollection Switches
	{
		get => this["switches"] as SwitchElementCollection;
		set => this["switches"] = Check.PassThroughNullOrAllNonNull(value);
	}

	[ConfigurationProperty("trace")]
	[CanBeNull]
	public TraceElement Trace
	{
		get => this["trace"] as TraceElement;
		set => this["trace"] = value;
	}

	#endregion
}
