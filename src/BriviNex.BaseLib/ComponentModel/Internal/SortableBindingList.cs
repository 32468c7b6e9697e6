using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.ComponentModel.Internal;

/// <summary>
/// Provides a generic collection that supports data binding, and implements sorting.
/// </summary>
/// <typeparam name="T">The type of elements.</typeparam>
[ComVisible(false)]
public class SortableBindingList<T> : BindingList<T>
{
	#region Construction and Destruction

	/// <summary>
	/// Default constructor.
	/// </summary>
	public SortableBindingList()
	{
	}

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="list"></param>
	public SortableBindingList([ItemCanBeNull] [NotNull] IList<T> list)
		: base(Always.PassThroughNonNull(list))
	{
	}

	#endregion

	#region Protected Properties

	/// <summary>
	/// Gets whether or not the list supports sorting.
	/// </summary>
	protected override bool SupportsSortingCore
	{
		get { return true; }
	}

	#endregion

	#region Protected Methods

	/// <summary>
	/// Sorts the items if overridden in a derived class; otherwise, throws <see cref="NotSupportedException" />.
	/// </summary>
	/// <param name="prop"></param>
	/// <param name="direction"></param>
	protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
	{
		Always.RequiresNotNull(prop);
		// Multiplying comparison results by -1 reverses the order for descending sorts.
		var modifier = (direction == ListSortDirection.Ascending) ? 1 : -1;

		// Sorting is done only when the property type implements IComparable; otherwise the call
		// leaves the list order unchanged.
		if (prop.PropertyType?.GetInterface(nameof(IComparable)) != null)
		{
			// Sorting a copy and writing it back avoids reordering the items while the comparer
			// reads them.
			var list = Items.ToList();

			list.Sort(
				(x, y) =>
				{
					var x1 = prop.GetValue(x) as IComparable;
					var y1 = prop.GetValue(y) as IComparable;
					// Nulls and non-comparable values sort first when ascending and last when
					// descending.
					if (x1 == null && y1 == null)
						return 0;
					if (x1 == null)
						return -modifier;
					if (y1 == null)
						return modifier;
					return x1.CompareTo(y1)*modifier;
				}
			);
			Items.SetRange(list);
		}
	}

	/// <summary>
	/// Removes the sort. The items keep their present order, as the list keeps no unsorted order.
	/// </summary>
	protected override void RemoveSortCore()
	{
	}

	#endregion
}
