using BriviNex.BaseLib.Testing;
namespace BriviNex.BaseLib.Security.User;

/// <summary>
/// User identity token.
/// </summary>
[ComVisible(false)]
[ExceptionContractAnnotation]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class AnonymousUserIdentityToken : IUserIdentityToken
{
	/// <summary>
	/// Initializes a new instance of the <see cref="AnonymousUserIdentityToken"/> class.
	/// </summary>
	[ThrowsNothing]
	public AnonymousUserIdentityToken()
	{
	}

	/// <summary>
	/// Profile URI that uniquely identifies this token type.
	/// </summary>
	[ThrowsNothing]
	public string TokenProfile => "";
}
