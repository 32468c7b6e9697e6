/*
 * A configuration element for a trace source, holding a name, switch name, switch type, switch
 * value and an optional listener collection. The copying constructor reads each part by name
 * through FindItem. Any string that is absent, or not a string, becomes null.
 */
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Configuration.Internal;

[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class SourceElement : ConfigurationElement
{
	#region Construction

	public SourceElement()
	{
	}

	public SourceElement([NotNull] ConfigurationElement configurationElement)
	{
		Always.RequiresNotNull(configurationElement);

		// The listener collection is rebuilt only when the source holds a
		// ConfigurationElementCollection under listeners. In that case the new
		// TraceListenerElementCollection copies its items instead of sharing the source
		// collection.
		if (configurationElement.FindItem("listeners") is ConfigurationElementCollection configurationElementCollection)
			Listeners = new TraceListenerElementCollection(configurationElementCollection);
		Name = configurationElement.FindItem("name") as string;
		SwitchName = configurationElement.FindItem("switchName") as string;
		SwitchType = configurationElement.FindItem("switchType") as string;
		SwitchValue = configurationElement.FindItem("switchValue") as string;
	}

	#endregion

	#region Public Properties

	[ConfigurationProperty("listeners")]
	[ItemNotNull]
	[CanBeNull]
	public TraceListenerElementCollection Listeners
	{
		get => this["listeners"] as TraceListenerElementCollection;
		set => this["listeners"] = Always.PassThroughNullOrAllNonNull(value);
	}

	/// <summary>
	/// Name is the key that SourceElementCollection uses for lookups. Its declared default is the
	/// empty string.
	/// </summary>
	[ConfigurationProperty("name", IsRequired = true, DefaultValue = "")]
	[CanBeNull]
	public string Name
	{
		get => this["name"] as string;
		set => this["name"] = value;
	}

	[ConfigurationProperty("switchName")]
	[CanBeNull]
	public string SwitchName
	{
		get => this["switchName"] as string;
		set => this["switchName"] = value;
	}

	[ConfigurationProperty("switchType")]
	[CanBeNull]
	public string SwitchType
	{
		get => this["switchType"] as string;
		set => this["switchType"] = value;
	}

	[ConfigurationProperty("switchValue")]
	[CanBeNull]
	public string SwitchValue
	{
		get => this["switchValue"] as string;
		set => this["switchValue"] = value;
	}

	#endregion
}
