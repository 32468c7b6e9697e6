namespace BriviNex.BaseLib.Annotations;

/// <summary>
/// Specifies the value analyzer type that examines the values of the marked element.
/// </summary>
[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
[ComVisible(false)]
public sealed class ValueAnalyzerAttribute : Attribute
{
	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="valueAnalyzerType">The value analyzer type.</param>
	public ValueAnalyzerAttribute([NotNull] Type valueAnalyzerType)
	{
		ValueAnalyzerType = valueAnalyzerType;
	}

	/// <summary>
	/// The value analyzer type.
	/// </summary>
	[NotNull]
	public Type ValueAnalyzerType { get; }
}
