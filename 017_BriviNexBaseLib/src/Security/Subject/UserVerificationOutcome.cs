namespace BriviNex.BaseLib.Security.Subject;

/// <summary>
/// The outcome of verifying a user identity token.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
public enum UserVerificationOutcome
{
	/// <summary>
	/// The outcome has not been specified (the token was not handled).
	/// </summary>
	NotSpecified = 0,

	/// <summary>
	/// The user has been verified.
	/// </summary>
	Success,

	/// <summary>
	/// The user could not be identified from the token.
	/// </summary>
	IdentificationFailure,

	/// <summary>
	/// The user was identified, but the token did not prove the identity.
	/// </summary>
	AuthenticationFailure,

	/// <summary>
	/// The user was authenticated, but is not allowed access.
	/// </summary>
	AuthorizationFailure,
}
