namespace BriviNex.BaseLib.Security.User;

/// <summary>
/// A token that a user presents to be identified (such as anonymous, a user name with password, or an
/// X.509 certificate).
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
public interface IUserIdentityToken
{
	/// <summary>
	/// The URI of the token profile (empty for an anonymous token).
	/// </summary>
	[NotNull]
	string TokenProfile { get; }
}
