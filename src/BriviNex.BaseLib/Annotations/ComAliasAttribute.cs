namespace BriviNex.BaseLib.Annotations;

/// <summary>
/// Gives the name of the COM (automation) type that the marked element is exposed as, e.g. "Int32" or "Object".
/// </summary>
[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
[ComVisible(false)]
public sealed class ComAliasAttribute : Attribute
{
	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="aliasName">Name of the COM type.</param>
	public ComAliasAttribute([NotNull] string aliasName)
	{
		AliasName = aliasName;
	}

	/// <summary>
	/// Name of the COM type.
	/// </summary>
	[NotNull]
	public string AliasName { get; }
}
