using JetBrains.Annotations;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Extensions.Internal;

/// <summary>
/// Provides the <see cref="WeakClone{T}"/> extension method for objects of any type.
/// </summary>
[ComVisible(false)]
public static class WeakCloneExtension
{
	/// <summary>
	/// Creates a clone (a deep copy) of an object, if it is cloneable; otherwise returns the original reference.
	/// </summary>
	/// <typeparam name="T">
	/// Static type of the object and of the result. If the type of the clone is different, an
	/// <see cref="InvalidCastException"/> is thrown.
	/// </typeparam>
	/// <param name="obj">The object; can be <b>null</b>.</param>
	/// <returns>The clone of the object, or the object itself; <b>null</b> for a <b>null</b> object.</returns>
	[CanBeNull, ContractAnnotation("null => null; notnull => notnull")]
	public static T WeakClone<T>([CanBeNull] this T obj)
	{
		return ObjectUtilities.WeakClone(obj)!;
	}
}
