namespace BriviNex.BaseLib.Annotations;

/// <summary>
/// Indicates that the marked method can return null.
/// </summary>
[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
[ComVisible(false)]
public sealed class CanReturnNullAttribute : Attribute
{
}
