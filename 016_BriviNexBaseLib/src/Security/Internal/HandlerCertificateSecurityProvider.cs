/*
 * Forwards certificate requests to a CertificateSecurityHandler as event callbacks. Each call
 * copies its input into a fresh event-args object, lets the handler fill that object in, then
 * returns the value the handler left there. The handler is fixed at construction and shared by all
 * calls on the instance.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Security.Internal;

/// <summary>
/// A platform-specific core part of the <see cref="ICertificateSecurityProvider" /> interface, raising events on a certificate security handler.
/// </summary>
[ComVisible(false)]
public class HandlerCertificateSecurityProvider : ICertificateSecurityProvider
{
	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="certificateSecurityHandler">The object to handle certificate security related events.</param>
	public HandlerCertificateSecurityProvider([NotNull] CertificateSecurityHandler certificateSecurityHandler)
	{
		// The handler is dereferenced on every later call without another check, so a null handler
		// is refused here.
		Always.RequiresNotNull(certificateSecurityHandler);

		_certificateSecurityHandler = certificateSecurityHandler;
	}

	#region ICertificateSecurityProvider interface

	public ValueResult<PkiCertificateCollection>? GetLocalCertificates(GetCertificatesInput input)
	{
		Always.RequiresNotNull(input);

		// A new args object per call keeps one request's result from carrying over into another.
		var eventArgs = new GetCertificatesEventArgs(input.Sender, input.Target);
		_certificateSecurityHandler.OnGetLocalCertificates(eventArgs);
		// The result is read only after OnGetLocalCertificates returns, so it reflects whatever
		// the handler set during the callback.
		return eventArgs.CertificatesResult;
	}

	public IPkiCertificate? SelectLocalCertificate(object sender, object target,
		PkiCertificateCollection? localCertificates, IPkiCertificate? remoteCertificate,
		string[]? acceptableIssuers)
	{
		Always.RequiresNotNull(sender);
		Always.RequiresNotNull(target);
		Always.RequiresNullOrAllNotNull(localCertificates);
		Always.RequiresNullOrAllNotNull(acceptableIssuers);

		throw new NotImplementedException().SetErrorId("BriviNex.{DEDA212B}");
	}

	public bool ValidateRemoteCertificate(ValidateCertificateInput input)
	{
		Always.RequiresNotNull(input);

		// Carries the certificate, its chain and the transport policy errors to the handler, whose
		// ValidationResult is returned as the acceptance decision.
		var eventArgs = new ValidateCertificateEventArgs(input.Sender, input.Target, input.Certificate,
			input.Chain, input.TransportPolicyErrors);
		_certificateSecurityHandler.OnValidateRemoteCertificate(eventArgs);
		return eventArgs.ValidationResult;
	}

	#endregion

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly CertificateSecurityHandler _certificateSecurityHandler;
}
