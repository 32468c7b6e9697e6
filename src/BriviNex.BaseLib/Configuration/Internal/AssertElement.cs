/*
 * A configuration element that holds an assert UI flag, which defaults to true, and a log file
 * name, which defaults to empty. The copying constructor reads both values by name from any other
 * element through FindItem. This lets an element of a different class that has the same property
 * names be converted into this one.
 */
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Configuration.Internal;

[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class AssertElement : ConfigurationElement
{
	#region Construction

	public AssertElement()
	{
	}

	public AssertElement([NotNull] ConfigurationElement configurationElement)
	{
		Always.RequiresNotNull(configurationElement);

		object item;
		item = configurationElement.FindItem("assertuienabled");
		// Only a boxed bool is copied. If the property is missing or holds another type, the
		// default of true remains.
		if (item is bool assertUIEnabled)
			AssertUIEnabled = assertUIEnabled;
		LogFileName = configurationElement.FindItem("logfilename") as string;
	}

	#endregion

	#region Public Properties

	[ConfigurationProperty("assertuienabled", DefaultValue = true)]
	public bool AssertUIEnabled
	{
		get => (bool) this["assertuienabled"];
		set => this["assertuienabled"] = value;
	}

	[ConfigurationProperty("logfilename", DefaultValue = "")]
	[CanBeNull]
	public string LogFileName
	{
		get => this["logfilename"] as string;
		set => this["logfilename"] = value;
	}
	#endregion
}
