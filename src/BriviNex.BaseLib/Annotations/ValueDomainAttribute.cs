namespace BriviNex.BaseLib.Annotations;

/// <summary>
/// Specifies the value domain type that describes the values the marked element can take.
/// </summary>
[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
[ComVisible(false)]
public sealed class ValueDomainAttribute : Attribute
{
	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="valueDomainType">The value domain type.</param>
	public ValueDomainAttribute([NotNull] Type valueDomainType)
	{
		ValueDomainType = valueDomainType;
	}

	/// <summary>
	/// The value domain type.
	/// </summary>
	[NotNull]
	public Type ValueDomainType { get; }
}
