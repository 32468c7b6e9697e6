/*
 * Supplies a provider that gives no answer to any request: null for certificate lookup and
 * selection, and false for validation, after the same argument checks the other providers make.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Security.Internal;

/// <summary>
/// A platform-specific core part of the <see cref="ICertificateSecurityProvider" /> interface,
/// with default no-operation implementation of all members.
/// </summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class EmptyCertificateSecurityProvider : ICertificateSecurityProvider
{
	/// <summary>
	/// An immutable global instance of the provider.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	public static readonly EmptyCertificateSecurityProvider Instance = new();

	#region ICertificateSecurityProvider interface

	public ValueResult<PkiCertificateCollection>? GetLocalCertificates(GetCertificatesInput input)
	{
		Always.RequiresNotNull(input);

		// The result is null rather than a failed ValueResult, so callers get no answer instead of
		// an error.
		return null;
	}

	public IPkiCertificate? SelectLocalCertificate(object sender, object target,
		PkiCertificateCollection? localCertificates, IPkiCertificate? remoteCertificate,
		string[]? acceptableIssuers)
	{
		Always.RequiresNotNull(sender);
		Always.RequiresNotNull(target);
		Always.RequiresNullOrAllNotNull(localCertificates);
		Always.RequiresNullOrAllNotNull(acceptableIssuers);

		// No certificate is chosen, whatever candidates or issuers are passed in.
		return null;
	}

	public bool ValidateRemoteCertificate(ValidateCertificateInput input)
	{
		Always.RequiresNotNull(input);

		// False rejects the remote certificate, and inside the compositor's Any it leaves the
		// decision to the other providers.
		return false;
	}

	#endregion
}
