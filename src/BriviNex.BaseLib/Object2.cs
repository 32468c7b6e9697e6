namespace BriviNex.BaseLib;

/// <summary>
/// A common base class for objects of the library.
/// </summary>
/// <remarks>
/// Derived classes that compare their members in <see cref="object.Equals(object)"/> record the name of the
/// first member that differed in <see cref="EqualsAnnotationList"/>, when the list is set, which helps
/// diagnosing failed comparisons.
/// </remarks>
[Serializable]
[ComVisible(false)]
[CLSCompliant(true)]
public abstract class Object2
{
	/// <summary>
	/// A list that collects annotations (such as ".MemberName") telling which member made an equality
	/// comparison fail. <b>null</b> when no annotations are wanted (the default).
	/// </summary>
	/// <remarks>The list is per thread, so that parallel comparisons do not mix their annotations.</remarks>
	[CanBeNull, ItemNotNull]
	[ThreadStatic]
	public static List<string> EqualsAnnotationList;
}
