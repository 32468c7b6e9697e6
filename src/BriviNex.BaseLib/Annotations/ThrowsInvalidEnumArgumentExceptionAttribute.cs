namespace BriviNex.BaseLib.Annotations;

/// <summary>
/// Specifies that the marked member throws <see cref="InvalidEnumArgumentException"/>; the same as
/// <c>[Throws(typeof(InvalidEnumArgumentException))]</c>.
/// </summary>
[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
[ComVisible(false)]
public sealed class ThrowsInvalidEnumArgumentExceptionAttribute : Attribute
{
	/// <summary>
	/// Assembly qualified name of the exception type.
	/// </summary>
	[NotNull]
	public string ExceptionTypeName { get; } = typeof(InvalidEnumArgumentException).AssemblyQualifiedName ?? "";
}
