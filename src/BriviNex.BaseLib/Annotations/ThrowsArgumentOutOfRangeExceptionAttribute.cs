namespace BriviNex.BaseLib.Annotations;

/// <summary>
/// Specifies that the marked member throws <see cref="ArgumentOutOfRangeException"/>; the same as
/// <c>[Throws(typeof(ArgumentOutOfRangeException))]</c>.
/// </summary>
[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
[ComVisible(false)]
public sealed class ThrowsArgumentOutOfRangeExceptionAttribute : Attribute
{
	/// <summary>
	/// Assembly qualified name of the exception type.
	/// </summary>
	[NotNull]
	public string ExceptionTypeName { get; } = typeof(ArgumentOutOfRangeException).AssemblyQualifiedName ?? "";
}
