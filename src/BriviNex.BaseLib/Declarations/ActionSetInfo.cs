namespace BriviNex.BaseLib.Declarations;

/// <summary>
/// Tells which member of which type made an object (e.g. as the state of the arguments a factory method creates).
/// </summary>
[Serializable]
[ComVisible(false)]
public sealed class ActionSetInfo
{
	public ActionSetInfo([NotNull] string typeName, [NotNull] string memberName)
	{
		TypeName = Always.PassThroughNonNull(typeName, nameof(typeName));
		MemberName = Always.PassThroughNonNull(memberName, nameof(memberName));
	}

	/// <summary>The name of the type.</summary>
	[NotNull]
	public string TypeName { get; }

	/// <summary>The name of the member.</summary>
	[NotNull]
	public string MemberName { get; }

	public override bool Equals([CanBeNull] object obj) =>
		obj is ActionSetInfo other && TypeName == other.TypeName && MemberName == other.MemberName;

	public override int GetHashCode() => TypeName.GetHashCode() ^ MemberName.GetHashCode();

	public override string ToString() => TypeName + "." + MemberName;
}
