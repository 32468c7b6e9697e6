namespace BriviNex.BaseLib.Annotations;

/// <summary>
/// Indicates a named version (e.g. of a specification) that the marked member belongs to. A member may belong to
/// several versions; a member with no such attribute belongs to every version.
/// </summary>
[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
[ComVisible(false)]
public sealed class VersionNameAttribute : Attribute
{
	/// <summary>
	/// Initializes a new instance of the <see cref="VersionNameAttribute"/> class.
	/// </summary>
	/// <param name="name">The name of the version.</param>
	public VersionNameAttribute([NotNull] string name)
	{
		Name = name ?? throw new ArgumentNullException(nameof(name));
	}

	/// <summary>
	/// Gets the name of the version.
	/// </summary>
	[NotNull]
	public string Name { get; }
}
