namespace BriviNex.BaseLib.Annotations;

/// <summary>
/// Specifies that the marked member throws <see cref="ArgumentNullException"/>; the same as
/// <c>[Throws(typeof(ArgumentNullException))]</c>.
/// </summary>
[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
[ComVisible(false)]
public sealed class ThrowsArgumentNullExceptionAttribute : Attribute
{
	/// <summary>
	/// Assembly qualified name of the exception type.
	/// </summary>
	[NotNull]
	public string ExceptionTypeName { get; } = typeof(ArgumentNullException).AssemblyQualifiedName ?? "";
}
