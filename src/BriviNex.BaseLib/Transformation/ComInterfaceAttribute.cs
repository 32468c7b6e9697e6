namespace BriviNex.BaseLib.Transformation;

/// <summary>
/// Designates the COM interface that corresponds to the marked (.NET) interface; objects that implement the marked
/// interface can be wrapped so that they implement the COM interface as well.
/// </summary>
[AttributeUsage(AttributeTargets.Interface, AllowMultiple = false)]
[ComVisible(false)]
public sealed class ComInterfaceAttribute : Attribute
{
	/// <summary>
	/// Initializes a new instance of the attribute with the assembly-qualified name of the COM interface type.
	/// </summary>
	/// <param name="typeName">The assembly-qualified name of the COM interface type.</param>
	public ComInterfaceAttribute([NotNull] string typeName)
	{
		Always.RequiresNotNull(typeName, nameof(typeName));

		TypeName = typeName;
	}

	/// <summary>
	/// Initializes a new instance of the attribute with the COM interface type.
	/// </summary>
	/// <param name="comInterfaceType">The COM interface type.</param>
	public ComInterfaceAttribute([NotNull] Type comInterfaceType)
		: this(Always.PassThroughNonNull(comInterfaceType, nameof(comInterfaceType)).AssemblyQualifiedName ?? "")
	{
	}

	/// <summary>
	/// The assembly-qualified name of the COM interface type.
	/// </summary>
	[NotNull]
	public string TypeName { get; }
}
