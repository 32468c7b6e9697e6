using System.Collections.ObjectModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Collections.Generic;

/// <summary>
/// A read-only list made of the elements given to its constructor.
/// </summary>
/// <typeparam name="T">The type of the elements.</typeparam>
[ComVisible(false)]
public class ReadOnlyArray<T> : ReadOnlyCollection<T>
{
	/// <summary>
	/// Initializes a new instance of the <see cref="ReadOnlyArray{T}"/> class with a copy of the specified elements.
	/// </summary>
	/// <param name="elements">The elements.</param>
	public ReadOnlyArray([NotNull] params T[] elements)
		: base((T[])Always.PassThroughNonNull(elements).Clone())
	{
	}
}
