namespace BriviNex.BaseLib.Annotations;

/// <summary>
/// Indicates that only the value members of the marked parameter (not its identity) are used.
/// </summary>
[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
[ComVisible(false)]
public sealed class ValueMembersOnlyAttribute : Attribute
{
}
