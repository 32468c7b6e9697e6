namespace BriviNex.BaseLib.Annotations;

/// <summary>
/// Specifies that the task returned by the marked method can fail with an exception of the specified class.
/// </summary>
[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
[ComVisible(false)]
public sealed class AsyncThrowsAttribute : Attribute
{
	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="exceptionType">Type of the exception.</param>
	public AsyncThrowsAttribute([NotNull] Type exceptionType)
	{
		ExceptionTypeName = exceptionType.AssemblyQualifiedName ?? "";
	}

	/// <summary>
	/// Assembly qualified name of the exception type.
	/// </summary>
	[NotNull]
	public string ExceptionTypeName { get; }
}
