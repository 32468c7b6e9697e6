namespace BriviNex.EasyOpc.UA.Examination
{
/// <summary>
/// Specifies an examination element for a UA certificate.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public enum UACertificateExaminationElement
{
	/// <summary>
	/// PKI store other.
	/// </summary>
	[BaseLib.ComponentModel.Internal.DisplayName2("PKI Other")]
	PkiOther,
	/// <summary>
	/// Failure getting certificate.
	/// </summary>
	[BaseLib.ComponentModel.Internal.DisplayName2("Failure Getting Certificate")]
	FailureGettingCertificate,
	/// <summary>
	/// No current certificate.
	/// </summary>
	[BaseLib.ComponentModel.Internal.DisplayName2("No Current Certificate")]
	NoCurrentCertificate,
	/// <summary>
	/// Application failure.
	/// </summary>
	[BaseLib.ComponentModel.Internal.DisplayName2("Application Failure")]
	ApplicationFailure,
	/// <summary>
	/// Self-signed.
	/// </summary>
	[BaseLib.ComponentModel.Internal.DisplayName2("Self-Signed")]
	SelfSigned,
	/// <summary>
	/// CA-signed.
	/// </summary>
	[BaseLib.ComponentModel.Internal.DisplayName2("CA-Signed", "CA-signed")]
	CASigned,
	/// <summary>
	/// Subject mismatch.
	/// </summary>
	[BaseLib.ComponentModel.Internal.DisplayName2("Subject Mismatch")]
	SubjectMismatch,
	/// <summary>
	/// URI mismatch.
	/// </summary>
	[BaseLib.ComponentModel.Internal.DisplayName2("URI Mismatch", "URI mismatch")]
	UriMismatch,
	/// <summary>
	/// Private key missing.
	/// </summary>
	[BaseLib.ComponentModel.Internal.DisplayName2("Private Key Missing")]
	PrivateKeyMissing,
	/// <summary>
	/// No password.
	/// </summary>
	[BaseLib.ComponentModel.Internal.DisplayName2("No Password")]
	NoPassword,
	/// <summary>
	/// Password protected.
	/// </summary>
	[BaseLib.ComponentModel.Internal.DisplayName2("Password Protected")]
	PasswordProtected,
	/// <summary>
	/// Use empty password.
	/// </summary>
	[BaseLib.ComponentModel.Internal.DisplayName2("Use Empty Password")]
	UseEmptyPassword,
	/// <summary>
	/// Incorrect password.
	/// </summary>
	[BaseLib.ComponentModel.Internal.DisplayName2("Incorrect Password")]
	IncorrectPassword,
	/// <summary>
	/// Weak password.
	/// </summary>
	[BaseLib.ComponentModel.Internal.DisplayName2("Weak Password")]
	WeakPassword,
	/// <summary>
	/// Not-yet-valid.
	/// </summary>
	[BaseLib.ComponentModel.Internal.DisplayName2("Not Yet Valid")]
	NotYetValid,
	/// <summary>
	/// Already expired.
	/// </summary>
	[BaseLib.ComponentModel.Internal.DisplayName2("Already Expired")]
	AlreadyExpired,
	/// <summary>
	/// Expires soon.
	/// </summary>
	[BaseLib.ComponentModel.Internal.DisplayName2("Expires Soon")]
	ExpiresSoon,
	/// <summary>
	/// Insufficient key size.
	/// </summary>
	[BaseLib.ComponentModel.Internal.DisplayName2("Insufficient Key Size")]
	InsufficientKeySize,
	/// <summary>
	/// Small key size.
	/// </summary>
	[BaseLib.ComponentModel.Internal.DisplayName2("Small Key Size")]
	SmallKeySize,
	/// <summary>
	/// Not trusted.
	/// </summary>
	[BaseLib.ComponentModel.Internal.DisplayName2("Not Trusted")]
	NotTrusted,
	/// <summary>
	/// Incomplete chain.
	/// </summary>
	[BaseLib.ComponentModel.Internal.DisplayName2("Incomplete Chain")]
	IncompleteChain,
	/// <summary>
	/// Validation failed.
	/// </summary>
	[BaseLib.ComponentModel.Internal.DisplayName2("Validation Failed")]
	ValidationFailed,
	/// <summary>
	/// OK.
	/// </summary>
	[BaseLib.ComponentModel.Internal.DisplayName2("OK", "OK")]
	Ok,
}
}
