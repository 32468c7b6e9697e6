namespace BriviNex.BaseLib.Annotations;

/// <summary>
/// Indicates that the marked (COM interface) property has a setter in the implementing class, although the interface exposes only the getter.
/// </summary>
[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
[ComVisible(false)]
public sealed class HasSetterAttribute : Attribute
{
}
