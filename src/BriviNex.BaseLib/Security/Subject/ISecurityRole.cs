namespace BriviNex.BaseLib.Security.Subject;

/// <summary>
/// A security role, which security principals can be in.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
public interface ISecurityRole
{
	/// <summary>
	/// The name of the role.
	/// </summary>
	[NotNull]
	string Name { get; }

	/// <summary>
	/// A security identifier, unique to the role.
	/// </summary>
	[NotNull]
	string SecurityId { get; }
}
