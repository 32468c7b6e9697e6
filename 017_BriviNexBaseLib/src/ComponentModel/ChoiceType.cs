using System.Collections;
using System.Collections.Generic;

namespace BriviNex.BaseLib.ComponentModel;

/// <summary>
/// A set of choices, each identified by a GUID and described by attributes (such as its display name and description),
/// in the order they were added.
/// </summary>
[ComVisible(false)]
public class ChoiceType : IEnumerable<Guid>
{
	/// <summary>The number of choices.</summary>
	public int Count => _choices.Count;

	/// <summary>
	/// Adds a choice with its attributes, unless a choice with the same GUID is there already.
	/// </summary>
	/// <returns>Whether the choice was added.</returns>
	public bool WeakAdd(Guid choice, [NotNull, ItemNotNull] params Attribute[] attributes)
	{
		Always.RequiresNotNull(attributes, nameof(attributes));
		if (_choices.ContainsKey(choice))
			return false;
		_choices.Add(choice, new AttributeCollection(attributes));
		_order.Add(choice);
		return true;
	}

	/// <summary>The attributes of the given choice (empty for an unknown choice).</summary>
	[NotNull]
	public AttributeCollection GetChoiceAttributeCollection(Guid choice) =>
		_choices.TryGetValue(choice, out var attributeCollection) ? attributeCollection : AttributeCollection.Empty;

	public IEnumerator<Guid> GetEnumerator() => _order.GetEnumerator();

	IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

	[NotNull] private readonly Dictionary<Guid, AttributeCollection> _choices = new();

	[NotNull] private readonly List<Guid> _order = new();
}
