namespace BriviNex.BaseLib.Annotations;

/// <summary>
/// Indicates that the marked member is implemented through the named member of the given type.
/// </summary>
[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
[ComVisible(false)]
public sealed class ImplementedThroughAttribute : Attribute
{
	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="type">The type that holds the implementing member.</param>
	/// <param name="memberName">The name of the implementing member.</param>
	public ImplementedThroughAttribute([NotNull] Type type, [NotNull] string memberName)
	{
		Type = type;
		MemberName = memberName;
	}

	/// <summary>
	/// The type that holds the implementing member.
	/// </summary>
	[NotNull]
	public Type Type { get; }

	/// <summary>
	/// The name of the implementing member.
	/// </summary>
	[NotNull]
	public string MemberName { get; }
}
