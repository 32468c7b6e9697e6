using BriviNex.BaseLib.Testing;
namespace BriviNex.BaseLib.Security.User;

/// <summary>
/// User identity given by an anonymous token.
/// </summary>
[ComVisible(false)]
[ExceptionContractAnnotation]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class AnonymousTokenUserIdentity : Subject.IUserIdentity
{
	/// <summary>
	/// Initializes a new instance of the <see cref="AnonymousTokenUserIdentity"/> class.
	/// </summary>
	[ThrowsNothing]
	public AnonymousTokenUserIdentity()
	{
	}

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
		// Matches Name, so logs and display text show "Anonymous" whichever member is read.
		return "Anonymous";
	}

	/// <summary>
	/// The identifier of type of user identity authentication.
	/// </summary>
	/// <value>
	/// The identifier of type of user identity authentication.
	/// </value>
	[ThrowsNothing]
	public string AuthenticationTypeId => "";

	/// <summary>
	/// The name of the user identity.
	/// </summary>
	[ThrowsNothing]
	public string Name => "Anonymous";

	/// <summary>
	/// The security identifier.
	/// </summary>
	/// <value>
	/// The security identifier.
	/// </value>
	[ThrowsNothing]
	public string SecurityId => Guid.Empty.ToString();
}
