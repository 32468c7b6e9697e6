/*
 * Builds SDK UserIdentity objects for a client from the toolkit's TokenInfo descriptions.
 * CreateFromTokenInfo picks a builder by the runtime token type: anonymous, user name with
 * password, or X.509 certificate. Any other TokenInfo subtype raises NotSupportedException.
 */
using System;
using System.Text;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IdentityModel.Subject;
using BriviNex.BaseLib.Text.Extensions;

namespace BriviNex.EasyOpc.UA.Sdk.Utilities;

internal static class UserIdentityUtilities
{
	[NotNull]
	public static UserIdentity CreateAnonymous()
	{
		return new UserIdentity();
	}

	[NotNull]
	// ReSharper disable ArrangeMissingThrowsTag
	[BaseLib.Annotations.Throws(typeof(System.Security.Cryptography.CryptographicException))]
	[BaseLib.Annotations.Throws(typeof(Exception))]
	[BaseLib.Annotations.Throws(typeof(InvalidOperationException))]
	[BaseLib.Annotations.Throws(typeof(NotSupportedException))]
	public static UserIdentity CreateFromTokenInfo([NotNull] TokenInfo tokenInfo)
	{
		switch (tokenInfo)
		{
			case AnonymousTokenInfo:
				return CreateAnonymous();
			case UserNameTokenInfo userNameTokenInfo:
				return CreateFromUserNameAndPassword(userNameTokenInfo.UserName, userNameTokenInfo.Password);
			case X509CertificateTokenInfo x509CertificateTokenInfo:
				return CreateFromX509CertificateTokenInfo(x509CertificateTokenInfo);
			default:
				throw new NotSupportedException(
						$"Token info of type \"{tokenInfo.GetType()}\" is not supported when creating a new OPC UA user identity for the client.")
					.SetErrorId("BriviNex.{2F9D5C4A}");
		}
	}

	[NotNull]
	public static UserIdentity CreateFromUserNameAndPassword([NotNull] string userName, [NotNull] string password)
	{
		// The password string is encoded as UTF-8 bytes before it goes to the SDK identity.
		return new UserIdentity(userName, Encoding.UTF8.SafeGetBytes(password));
	}

	[NotNull]
	[BaseLib.Annotations.Throws(typeof(System.Security.Cryptography.CryptographicException))]
	[BaseLib.Annotations.Throws(typeof(Exception))]
	[BaseLib.Annotations.Throws(typeof(InvalidOperationException))]
	private static UserIdentity CreateFromX509CertificateTokenInfo(
		[NotNull] X509CertificateTokenInfo x509CertificateTokenInfo)
	{
		// Certificate loading reports failure through its result, and the stored exception is
		// rethrown so callers see that exception itself.
		var certificateResult = x509CertificateTokenInfo.LoadCertificate();
		if (!certificateResult.Succeeded)
			throw certificateResult.Exception;
		// The loaded value is cast to X509Certificate2, the type this UserIdentity constructor
		// takes.
		return new UserIdentity((System.Security.Cryptography.X509Certificates.X509Certificate2)certificateResult.Value);
	}
}
