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

	/// <summary>
	/// The outcome is not defined; the same as <see cref="NotSpecified"/>.
	/// </summary>
	Undefined = NotSpecified,

	/// <summary>
	/// The kind of the token is not supported by the verifier (no user manager recognizes it); the same as
	/// <see cref="NotSpecified"/>.
	/// </summary>
	Unsupported = NotSpecified,

	/// <summary>
	/// The source of the token is not known to the verifier (no user manager recognizes it); the same as
	/// <see cref="NotSpecified"/>.
	/// </summary>
	UnknownSource = NotSpecified,

	/// <summary>
	/// The user has been verified; the same as <see cref="Success"/>.
	/// </summary>
	Verified = Success,

	/// <summary>
	/// No such user is known; the same as <see cref="IdentificationFailure"/>.
	/// </summary>
	UnknownUser = IdentificationFailure,

	/// <summary>
	/// The identity token (e.g. the password) has been rejected; the same as <see cref="AuthenticationFailure"/>.
	/// </summary>
	RejectedIdentityToken = AuthenticationFailure,

	/// <summary>
	/// The user has been rejected; the same as <see cref="AuthenticationFailure"/>.
	/// </summary>
	Rejected = AuthenticationFailure,

	/// <summary>
	/// The user is known and authenticated, but is not active (cannot log on); the same as
	/// <see cref="AuthorizationFailure"/>.
	/// </summary>
	UserNotActive = AuthorizationFailure,
}
