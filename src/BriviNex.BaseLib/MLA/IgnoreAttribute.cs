namespace BriviNex.BaseLib.MLA;

/// <summary>
/// Marks a code element that the code analysis tools should leave out of their checks.
/// </summary>
[AttributeUsage(AttributeTargets.All, Inherited = false)]
[ComVisible(false)]
public sealed class IgnoreAttribute : Attribute
{
}
