namespace BriviNex.BaseLib.Annotations;

/// <summary>
/// Names the type that provides the legal information (such as notices) of the marked assembly. The type is created
/// with the assembly as the only constructor argument.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[ComVisible(false)]
public sealed class SoftwareInformationAttribute : Attribute
{
	/// <summary>
	/// Initializes a new instance of the <see cref="SoftwareInformationAttribute"/> class.
	/// </summary>
	/// <param name="providerTypeName">The assembly-qualified name of the provider type.</param>
	public SoftwareInformationAttribute([NotNull] string providerTypeName)
	{
		ProviderTypeName = providerTypeName ?? throw new ArgumentNullException(nameof(providerTypeName));
	}

	/// <summary>
	/// Gets the assembly-qualified name of the provider type.
	/// </summary>
	[NotNull]
	public string ProviderTypeName { get; }
}
