/*
 * Routes each certificate request to one of two providers, chosen by a condition the caller
 * supplies. The condition is evaluated once per call, after the arguments are checked, so the
 * choice can change from one call to the next when the condition's answer changes. Nothing is
 * cached, and results pass through unchanged from whichever provider was chosen.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Security.Internal;

/// <summary>
/// An implementation of <see cref="ICertificateSecurityProvider"/>
/// that dispatches to one of two plugged providers,
/// based on a condition.
/// </summary>
[ComVisible(false)]
public class IfThenElseCertificateSecurityProvider : ICertificateSecurityProvider
{
	/// <summary>
	/// Constructor.
	/// </summary>
	public IfThenElseCertificateSecurityProvider([NotNull] Func<bool> condition,
		[NotNull] ICertificateSecurityProvider thenCertificateSecurityProvider,
		[NotNull] ICertificateSecurityProvider elseCertificateSecurityProvider)
	{
		// All three are invoked later without further null checks, so each one is required up
		// front.
		Always.RequiresNotNull(condition);
		Always.RequiresNotNull(thenCertificateSecurityProvider);
		Always.RequiresNotNull(elseCertificateSecurityProvider);

		_condition = condition;
		_elseCertificateSecurityProvider = elseCertificateSecurityProvider;
		_thenCertificateSecurityProvider = thenCertificateSecurityProvider;
	}

	#region ICertificateSecurityProvider interface

	public ValueResult<PkiCertificateCollection>? GetLocalCertificates(GetCertificatesInput input)
	{
		Always.RequiresNotNull(input);

		// The provider is chosen afresh here, so a lookup and a later validation can reach
		// different providers.
		return GetCertificateSecurityProvider().GetLocalCertificates(input);
	}

	public IPkiCertificate? SelectLocalCertificate(object sender, object target,
		PkiCertificateCollection? localCertificates, IPkiCertificate? remoteCertificate,
		string[]? acceptableIssuers)
	{
		Always.RequiresNotNull(sender);
		Always.RequiresNotNull(target);
		Always.RequiresNullOrAllNotNull(localCertificates);
		Always.RequiresNullOrAllNotNull(acceptableIssuers);

		return GetCertificateSecurityProvider().SelectLocalCertificate(sender, target,
			localCertificates, remoteCertificate, acceptableIssuers);
	}

	public bool ValidateRemoteCertificate(ValidateCertificateInput input)
	{
		Always.RequiresNotNull(input);

		return GetCertificateSecurityProvider().ValidateRemoteCertificate(input);
	}

	#endregion

	/// <summary>
	/// Gets the certificate security provider.
	/// </summary>
	/// <returns>Result certificate security provider.</returns>
	[NotNull]
	private ICertificateSecurityProvider GetCertificateSecurityProvider()
	{
		// True selects the then-provider and false the else-provider; for example, a condition
		// that always returns false makes every member delegate to the else-provider. An exception
		// thrown by the condition propagates to the caller of the interface member.
		return _condition() ? _thenCertificateSecurityProvider : _elseCertificateSecurityProvider;
	}

	/// <summary>
	/// Invoked on every interface call, not once at construction.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly Func<bool> _condition;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly ICertificateSecurityProvider _elseCertificateSecurityProvider;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly ICertificateSecurityProvider _thenCertificateSecurityProvider;
}
