/*
 * A collection of SwitchElement items keyed by Name and declared as an add/remove/clear map, so it
 * uses the base class's default add, remove and clear tags. The copying constructor wraps each
 * ConfigurationElement from another collection in a new SwitchElement and adds it. Objects of any
 * other kind are skipped.
 */
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Configuration.Internal;

[ComVisible(false)]
[ConfigurationCollection(typeof(SwitchElement), CollectionType = ConfigurationElementCollectionType.AddRemoveClearMap)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class SwitchElementCollection : ConfigurationElementCollection
{
	#region Construction

	public SwitchElementCollection()
	{
	}

	public SwitchElementCollection([ItemNotNull][NotNull] ConfigurationElementCollection configurationElementCollection)
	{
		Always.RequiresAllNotNull(configurationElementCollection);

		foreach (var configurationElementObject in configurationElementCollection)
		{
			if (configurationElementObject is ConfigurationElement configurationElement)
			{
				var switchElement = new SwitchElement(configurationElement);
				BaseAdd(switchElement);
			}
		}
	}

	#endregion

	#region Public Indexers

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[CanBeNull]
	public new SwitchElement this[string name] => BaseGet(Always.PassThroughNonNull(name)) as SwitchElement;

	#endregion

	#region Protected Instance Methods

	protected override ConfigurationElement CreateNewElement()
	{
		return new SwitchElement();
	}

	[MustUseReturnValue]
	protected override object GetElementKey([NotNull] ConfigurationElement element)
	{
		// An element that is not a SwitchElement, or whose Name is null, is keyed as the empty
		// string.
		return (Always.PassThroughNonNull(element) as SwitchElement)?.Name ?? "";
	}

	#endregion
}
