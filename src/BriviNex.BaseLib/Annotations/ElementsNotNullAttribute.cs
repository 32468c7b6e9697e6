namespace BriviNex.BaseLib.Annotations;

/// <summary>
/// Indicates that the elements of the marked collection, array or sequence are never null.
/// </summary>
[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
[ComVisible(false)]
public sealed class ElementsNotNullAttribute : Attribute
{
}
