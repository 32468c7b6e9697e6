namespace BriviNex.BaseLib.Annotations;

/// <summary>
/// Gives the COM (automation) type that the marked member is treated as when marshalled, e.g. "Variant".
/// </summary>
[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
[ComVisible(false)]
public sealed class TreatAsAttribute : Attribute
{
	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="typeName">Name of the COM type.</param>
	public TreatAsAttribute([NotNull] string typeName)
	{
		TypeName = typeName;
	}

	/// <summary>
	/// Name of the COM type.
	/// </summary>
	[NotNull]
	public string TypeName { get; }
}
