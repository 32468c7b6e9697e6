using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Collections.Generic;

/// <summary>
/// A read-only list whose elements are never <c>null</c>.
/// </summary>
/// <typeparam name="T">The type of the elements.</typeparam>
[ComVisible(false)]
public class ReadOnlyNotNullList<T> : ReadOnlyCollection<T>
{
	/// <summary>
	/// Initializes a new instance of the <see cref="ReadOnlyNotNullList{T}"/> class with a copy of the specified elements.
	/// </summary>
	/// <param name="elements">The elements. Neither the sequence nor any element may be <c>null</c>.</param>
	/// <exception cref="ArgumentNullException">The sequence or one of its elements is <c>null</c>.</exception>
	public ReadOnlyNotNullList([NotNull, ItemNotNull] IEnumerable<T> elements)
		: base(Always.PassThroughAllNonNull(elements).ToList())
	{
	}
}
