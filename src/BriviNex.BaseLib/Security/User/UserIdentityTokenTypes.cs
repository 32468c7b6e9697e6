namespace BriviNex.BaseLib.Security.User;

/// <summary>
/// Types of user identity tokens (flags).
/// </summary>
[Flags]
[ComVisible(false)]
public enum UserIdentityTokenTypes
{
	/// <summary>
	/// No user identity token type.
	/// </summary>
	None = 0,

	/// <summary>
	/// Anonymous token.
	/// </summary>
	Anonymous = 1,

	/// <summary>
	/// User name token.
	/// </summary>
	UserName = 1 << 1,

	/// <summary>
	/// Certificate (X.509) token.
	/// </summary>
	Certificate = 1 << 2,

	/// <summary>
	/// Issued token.
	/// </summary>
	IssuedToken = 1 << 3,

	/// <summary>
	/// All user identity token types.
	/// </summary>
	All = Anonymous | UserName | Certificate | IssuedToken,

	/// <summary>
	/// Same as <see cref="UserName"/>.
	/// </summary>
	Username = UserName,

	/// <summary>
	/// Same as <see cref="Certificate"/>.
	/// </summary>
	X509 = Certificate,

	/// <summary>
	/// Same as <see cref="IssuedToken"/>.
	/// </summary>
	Token = IssuedToken,
}
