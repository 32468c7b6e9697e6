namespace BriviNex.BaseLib.Annotations;

/// <summary>
/// Indicates that a non-public member surfaces publicly through a member of the given public base type or interface.
/// </summary>
[AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
[ComVisible(false)]
public sealed class SurfacesPubliclyAttribute : Attribute
{
	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="type">The public type through which the member surfaces.</param>
	public SurfacesPubliclyAttribute([NotNull] Type type)
	{
		TypeName = type.AssemblyQualifiedName;
	}

	/// <summary>
	/// The assembly-qualified name of the public type through which the member surfaces.
	/// </summary>
	[NotNull]
	public string TypeName { get; }
}
