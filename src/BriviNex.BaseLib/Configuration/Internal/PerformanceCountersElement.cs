using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Configuration.Internal;

[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class PerformanceCountersElement : ConfigurationElement
{
	#region Construction

	public PerformanceCountersElement()
	{
	}

	public PerformanceCountersElement([NotNull] ConfigurationElement configurationElement)
	{
		Always.RequiresNotNull(configurationElement);

		// The indexer is written directly because FileMappingSize has no setter. An absent source
		// name leaves the default in place.
		var fileMappingSize = configurationElement.FindItem("filemappingsize");
		if (fileMappingSize != null)
			this["filemappingsize"] = fileMappingSize;
	}

	#endregion

	#region Public Properties

	[ConfigurationProperty("filemappingsize", DefaultValue = 524288)]
	public int FileMappingSize => (int) this["filemappingsize"];

	#endregion
}
