/*
 * A collection of SourceElement items keyed by Name, declared as a basic map whose item tag is
 * source. The copying constructor wraps each ConfigurationElement taken from another collection in
 * a new SourceElement and adds it. Any other object in that collection is skipped.
 */
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Configuration.Internal;

[ComVisible(false)]
[ConfigurationCollection(typeof(SourceElement), AddItemName = "source", CollectionType = ConfigurationElementCollectionType.BasicMap)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class SourceElementCollection : ConfigurationElementCollection
{
	#region Construction

	public SourceElementCollection()
	{
	}

	public SourceElementCollection([ItemNotNull][NotNull] ConfigurationElementCollection configurationElementCollection)
	{
		Always.RequiresAllNotNull(configurationElementCollection);

		foreach (var configurationElementObject in configurationElementCollection)
		{
			if (configurationElementObject is ConfigurationElement configurationElement)
			{
				var source = new SourceElement(configurationElement);
				BaseAdd(source);
			}
		}
	}

	#endregion

	#region Public Indexers

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[CanBeNull]
	public new SourceElement this[string name] => BaseGet(Always.PassThroughNonNull(name)) as SourceElement;

	#endregion

	#region Protected Instance Properties

	/// <summary>
	/// A basic map has no add tag of its own, so this name tells the base class which child tag to
	/// read as an item.
	/// </summary>
	protected override string ElementName => "source";

	#endregion

	#region Protected Instance Methods

	protected override ConfigurationElement CreateNewElement()
	{
		return new SourceElement();
	}

	[MustUseReturnValue]
	protected override object GetElementKey([NotNull] ConfigurationElement element)
	{
		// An element that is not a SourceElement, or whose Name is null, is keyed as the empty
		// string.
		return (Always.PassThroughNonNull(element) as SourceElement)?.Name ?? "";
	}

	#endregion
}
