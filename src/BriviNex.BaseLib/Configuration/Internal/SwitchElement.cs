/*
 * A configuration element that pairs a required switch name, marked as the key, with a required
 * value. The copying constructor reads both by name through FindItem. Each one becomes null when
 * the source lacks the property or holds a value that is not a string.
 */
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Configuration.Internal;

[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class SwitchElement : ConfigurationElement
{
	#region Construction

	public SwitchElement()
	{
	}

	public SwitchElement([NotNull] ConfigurationElement configurationElement)
	{
		Always.RequiresNotNull(configurationElement);

		Name = configurationElement.FindItem("name") as string;
		Value = configurationElement.FindItem("value") as string;
	}

	#endregion

	#region Public Properties

	[ConfigurationProperty("name", IsRequired = true, IsKey = true)]
	[CanBeNull]
	public string Name
	{
		get => this["name"] as string;
		set => this["name"] = value;
	}

	[ConfigurationProperty("value", IsRequired = true)]
	[CanBeNull]
	public string Value
	{
		get => this["value"] as string;
		set => this["value"] = value;
	}

	#endregion
}
