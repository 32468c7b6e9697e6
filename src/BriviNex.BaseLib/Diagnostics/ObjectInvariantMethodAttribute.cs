namespace BriviNex.BaseLib.Diagnostics;

/// <summary>
/// Marks the method that checks the invariant of its object.
/// </summary>
[AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
[ComVisible(false)]
public sealed class ObjectInvariantMethodAttribute : Attribute
{
}
