/*
 * Obtains local certificates and remote-certificate decisions by asking the user through an
 * ICertificateSecurityInteraction. Certificate lookup runs in two steps: a supplied default
 * function produces a starting collection, and only when that succeeds is the collection passed to
 * the interaction, which returns the final list. Remote validation goes straight to the
 * interaction with the certificate, its chain and the transport errors. The timeouts for both
 * prompts come from Parameters, and the service provider is handed to every interaction call.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Threading;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Security.Internal;

/// <summary>
/// A definition of behavior of the <see cref="ICertificateSecurityProvider" /> interface,
/// which uses interaction with the user.
/// </summary>
[ComVisible(false)]
public class InteractionCertificateSecurityProvider : ICertificateSecurityProvider
{
	/// <summary>
	/// Constructor.
	/// </summary>
	public InteractionCertificateSecurityProvider([NotNull] IServiceProvider serviceProvider,
		[NotNull] ICertificateSecurityInteraction certificateSecurityInteraction,
		[NotNull] Func<GetCertificatesInput, ValueResult<PkiCertificateCollection>> getDefaultLocalCertificatesFunction,
		[NotNull] InteractionCertificateSecurityParameters parameters)
	{
		// All four arguments are stored and used on later calls without being checked again.
		Always.RequiresNotNull(serviceProvider);
		Always.RequiresNotNull(certificateSecurityInteraction);
		Always.RequiresNotNull(getDefaultLocalCertificatesFunction);
		Always.RequiresNotNull(parameters);

		_certificateSecurityInteraction = certificateSecurityInteraction;
		_getDefaultLocalCertificatesFunction = getDefaultLocalCertificatesFunction;
		Parameters = parameters;
		_serviceProvider = serviceProvider;
	}

	/// <summary>
	/// Gets parameters.
	/// </summary>
	[NotNull]
	public InteractionCertificateSecurityParameters Parameters { get; }

	#region ICertificateSecurityProvider interface

	public ValueResult<PkiCertificateCollection>? GetLocalCertificates(GetCertificatesInput input)
	{
		Always.RequiresNotNull(input);

		// The default function runs on every call, with the same input the caller passed.
		var defaultResult = _getDefaultLocalCertificatesFunction(input);

		// We don't interact with the user if getting the default has failed.
		if (!defaultResult.Succeeded)
			return defaultResult;

		var defaultCertificates = defaultResult.Value;

		// Obtain final local certificates - the ICertificateSecurityInteraction instance may add more certificates to the list.
		var caption = $"Local certificates for: {input.Sender}";
		// The caption shows input.Sender as text, while input.Target goes to the interaction as a
		// separate argument.
		var localCertificates = _certificateSecurityInteraction.SupplyLocalCertificates(_serviceProvider,
			caption, input.Target, defaultCertificates, Parameters.GetLocalCertificatesTimeout);
		// A null answer from the interaction is returned as null rather than as a failed result;
		// any non-null collection, including an empty one, becomes a success.
		if (localCertificates == null)
			return null;

		return ValueResult.Success(localCertificates);
	}

	public IPkiCertificate? SelectLocalCertificate(object sender, object target,
		PkiCertificateCollection? localCertificates, IPkiCertificate? remoteCertificate,
		string[]? acceptableIssuers)
	{
		Always.RequiresNotNull(sender);
		Always.RequiresNotNull(target);
		Always.RequiresNullOrAllNotNull(localCertificates);
		Always.RequiresNullOrAllNotNull(acceptableIssuers);

		throw new NotImplementedException().SetErrorId("BriviNex.{C4930B48}");
	}

	public bool ValidateRemoteCertificate(ValidateCertificateInput input)
	{
		Always.RequiresNotNull(input);

		var caption = $"Validate remote certificate for: {input.Sender}";
		// TransportPolicyErrors is not checked here; it is only passed along to the interaction,
		// whose boolean answer is returned as is.
		return _certificateSecurityInteraction.AcceptRemoteCertificate(_serviceProvider,
			caption, input.Target, input.Certificate, input.Chain, input.TransportPolicyErrors,
			false, Parameters.ValidateRemoteCertificateTimeout);
	}

	#endregion

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly ICertificateSecurityInteraction _certificateSecurityInteraction;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly Func<GetCertificatesInput, ValueResult<PkiCertificateCollection>> _getDefaultLocalCertificatesFunction;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly IServiceProvider _serviceProvider;
}
