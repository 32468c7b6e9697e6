using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Browsing;

/// <summary>
/// A browseable that combines browseables associated with types of parent nodes.
/// </summary>
/// <remarks>
/// The children of a parent node come from all browseables associated with a type that the parent node is an instance
/// of, in the order of association. Several browseables can be associated with the same type.
/// </remarks>
[ComVisible(false)]
public class CompositeBrowseable : MultiBrowseable, IEnumerable<KeyValuePair<Type, IBrowseable>>
{
	/// <summary>
	/// Associates a browseable with a type of parent nodes.
	/// </summary>
	/// <param name="parentType">The type of parent nodes.</param>
	/// <param name="browseable">The browseable giving the children of such parent nodes.</param>
	public void Add([NotNull] Type parentType, [NotNull] IBrowseable browseable)
	{
		Always.RequiresNotNull(parentType, nameof(parentType));
		Always.RequiresNotNull(browseable, nameof(browseable));

		_associations.Add(new KeyValuePair<Type, IBrowseable>(parentType, browseable));
	}

	/// <summary>
	/// Associates a browseable with a type of parent nodes (the same as <see cref="Add"/>).
	/// </summary>
	/// <param name="parentType">The type of parent nodes.</param>
	/// <param name="browseable">The browseable giving the children of such parent nodes.</param>
	public void AddAssociation([NotNull] Type parentType, [NotNull] IBrowseable browseable) => Add(parentType, browseable);

	/// <summary>
	/// Associates a browseable with a type of parent nodes, and returns this object, so that associations can be
	/// chained.
	/// </summary>
	/// <param name="parentType">The type of parent nodes.</param>
	/// <param name="browseable">The browseable giving the children of such parent nodes.</param>
	[NotNull]
	public CompositeBrowseable Associate([NotNull] Type parentType, [NotNull] IBrowseable browseable)
	{
		Add(parentType, browseable);
		return this;
	}

	/// <inheritdoc />
	public IEnumerator<KeyValuePair<Type, IBrowseable>> GetEnumerator() => _associations.GetEnumerator();

	IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

	/// <inheritdoc />
	public override string ToString(string? format, IFormatProvider? formatProvider) =>
		FormattableString.Invariant($"{base.ToString(format, formatProvider)}; {_associations.Count} association(s)");

	/// <inheritdoc />
	protected override IEnumerable<IBrowseable> GetBrowseablesForParentNode(object parentNode, bool forNodeCreation)
	{
		Always.RequiresNotNull(parentNode, nameof(parentNode));

		return _associations
			.Where(association => association.Key.IsInstanceOfType(parentNode))
			.Select(association => association.Value)
			.ToList();
	}

	[NotNull]
	private readonly List<KeyValuePair<Type, IBrowseable>> _associations = new();
}
