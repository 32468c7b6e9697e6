/*
 * A configuration element with two required strings: initialization data and a type name. Its
 * copying constructor writes each FindItem result straight into the indexer, without the type test
 * or as-cast that the other copying constructors use. A missing source property therefore writes
 * the null that FindItem returned.
 */
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Configuration.Internal;

[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class FilterElement : ConfigurationElement
{
	#region Construction

	public FilterElement()
	{
	}

	public FilterElement([NotNull] ConfigurationElement configurationElement)
	{
		Always.RequiresNotNull(configurationElement);

		this["initializeData"] = configurationElement.FindItem("initializeData");
		this["type"] = configurationElement.FindItem("type");
	}

	#endregion

	#region Public Properties

	[ConfigurationProperty("initializeData", IsRequired = true)]
	[CanBeNull]
	public string InitializeData
	{
		get => this["initializeData"] as string;
		set => this["initializeData"] = value;
	}

	[ConfigurationProperty("type", IsRequired = true)]
	[CanBeNull]
	public string TypeName
	{
		get => this["type"] as string;
		set => this["type"] = value;
	}

	#endregion
}
