/*
 * A configuration element for global trace options: auto-flush (default false), indent size
 * (default 4), use of a global lock (default true), and a listener collection. The copying
 * constructor reads each option by name from another element through FindItem.
 */
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Configuration.Internal;

[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class TraceElement : ConfigurationElement
{
	#region Construction

	public TraceElement()
	{
	}

	public TraceElement([NotNull] ConfigurationElement configurationElement)
	{
		Always.RequiresNotNull(configurationElement);

		object item;
		// Each value is copied only when FindItem returns exactly the expected boxed type. A
		// missing property, or for example an indentsize boxed as long, leaves the declared
		// default in place.
		item = configurationElement.FindItem("autoflush");
		if (item is bool autoFlush)
			AutoFlush = autoFlush;
		item = configurationElement.FindItem("indentsize");
		if (item is int indentSize)
			IndentSize = indentSize;
		// When a listener collection is found, it is rebuilt as a TraceListenerElementCollection,
		// which copies the items rather than sharing them.
		if (configurationElement.FindItem("listeners") is ConfigurationElementCollection configurationElementCollection)
			Listeners = new TraceListenerElementCollection(configurationElementCollection);
		item = configurationElement.FindItem("useGlobalLock");
		if (item is bool useGlobalLock)
			UseGlobalLock = useGlobalLock;
	}

	#endregion

	#region Public Properties

	[ConfigurationProperty("autoflush", DefaultValue = false)]
	public bool AutoFlush
	{
		get => (bool) this["autoflush"];
		set => this["autoflush"] = value;
	}

	[ConfigurationProperty("indentsize", DefaultValue = 4)]
	public int IndentSize
	{
		get => (int) this["indentsize"];
		set => this["indentsize"] = value;
	}

	[ConfigurationProperty("listeners")]
	[ItemNotNull]
	[CanBeNull]
	public TraceListenerElementCollection Listeners
	{
		get => this["listeners"] as TraceListenerElementCollection;
		set => this["listeners"] = Always.PassThroughNullOrAllNonNull(value);
	}

	[ConfigurationProperty("useGlobalLock", DefaultValue = true)]
	public bool UseGlobalLock
	{
		get => (bool) this["useGlobalLock"];
		set => this["useGlobalLock"] = value;
	}

	#endregion
}
