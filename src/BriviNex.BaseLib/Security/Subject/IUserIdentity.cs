namespace BriviNex.BaseLib.Security.Subject;

/// <summary>
/// The identity of a user, as established by some kind of authentication.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
public interface IUserIdentity
{
	/// <summary>
	/// An identifier of the type of authentication that established the identity (empty when none).
	/// </summary>
	[NotNull]
	string AuthenticationTypeId { get; }

	/// <summary>
	/// The name of the user.
	/// </summary>
	[NotNull]
	string Name { get; }

	/// <summary>
	/// A security identifier, unique to the user.
	/// </summary>
	[NotNull]
	string SecurityId { get; }
}
