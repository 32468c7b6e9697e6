namespace BriviNex.BaseLib.Annotations;

/// <summary>
/// Indicates that the elements of the marked collection, array or sequence may be null in some states.
/// </summary>
[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
[ComVisible(false)]
public sealed class ElementsMaybeNullAttribute : Attribute
{
}
