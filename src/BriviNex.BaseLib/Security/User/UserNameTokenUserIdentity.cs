using BriviNex.BaseLib.Testing;
namespace BriviNex.BaseLib.Security.User;

/// <summary>
/// User identity given by an user name token.
/// </summary>
[ComVisible(false)]
[ExceptionContractAnnotation]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class UserNameTokenUserIdentity : Subject.IUserIdentity
{
	/// <summary>
	/// Initializes a new instance of the <see cref="UserNameTokenUserIdentity"/> class.
	/// </summary>
	[ThrowsNothing]
	public UserNameTokenUserIdentity()
		: this("", "")
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="UserNameTokenUserIdentity"/> class.
	/// </summary>
	/// <param name="securityId">
	///	The security id
	/// </param>
	/// <param name="userName">
	///	The user name
	/// </param>
	[Throws(typeof(ArgumentNullException))]
	public UserNameTokenUserIdentity([NotNull] string securityId, [NotNull] string userName)
	{
		// Both checks run before any assignment, so a null argument throws ArgumentNullException
		// and no half-built instance exists. The parameterless constructor passes two empty
		// strings, which pass these checks.
		Always.RequiresNotNull(securityId, nameof(securityId));
		Always.RequiresNotNull(userName, nameof(userName));

		// SecurityId and UserName are get-only and set only here, so an instance never changes
		// after construction.
		this.SecurityId = securityId;
		this.UserName = userName;
	}

	/// <summary>
	/// The user name.
	/// </summary>
	/// <value>
	/// The user name.
	/// </value>
	[NotNull]
	[ThrowsNothing]
	public string UserName { get; }

	/// <summary>
	/// Returns a string that represents the current object.
	/// </summary>
	/// <returns>
	/// A string that represents the current object.
	/// </returns>
	[MustUseReturnValueAttribute]
	[ThrowsNothing]
	public override string ToString()
	{
		// The user name appears in plain text, e.g. "UserName: operator1". An empty name gives
		// "UserName: ".
		return "UserName: " + this.UserName;
	}

	/// <summary>
	/// The identifier of type of user identity authentication.
	/// </summary>
	/// <value>
	/// The identifier of type of user identity authentication.
	/// </value>
	[ThrowsNothing]
	public string AuthenticationTypeId =>
		"http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-username-token-profile-1.0";

	/// <summary>
	/// The name of the user identity.
	/// </summary>
	[ThrowsNothing]
	public string Name => this.UserName;

	/// <summary>
	/// The security identifier.
	/// </summary>
	/// <value>
	/// The security identifier.
	/// </value>
	[ThrowsNothing]
	public string SecurityId { get; }
}
