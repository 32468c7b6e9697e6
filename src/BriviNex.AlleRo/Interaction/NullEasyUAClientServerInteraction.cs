/*
 * Implements the server-interaction interface without prompting anyone. Each method checks that
 * its required arguments are non-null and then hands back a fixed answer: AllowEndpointDomain
 * returns defaultReply, AcceptCertificate returns defaultAccept, and CancelNotificationGroup
 * returns true. Timeouts and cancellation groups are accepted but never consulted. The class holds
 * no per-instance fields, so the shared Instance can serve every caller.
 */
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Interaction;

/// <summary>
/// Default implementation of an interaction that allows or disallows UA server certificates by
/// ignoring the input parameters and returning their default values.
/// <seealso cref="IEasyUAClientServerInteraction"/>
/// </summary>
/// ------------------------------------------------------------------------------------------------
// ReSharper restore ExceptionNotDocumented
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[System.Runtime.InteropServices.ComVisible(false)]
public class NullEasyUAClientServerInteraction : IEasyUAClientServerInteraction
{
	/// <summary>
	/// One shared object is enough because the class keeps no instance data. It is hidden from
	/// debugger views.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	public static readonly NullEasyUAClientServerInteraction Instance = new NullEasyUAClientServerInteraction();

	/// <inheritdoc/>
	public bool AllowEndpointDomain(IServiceProvider serviceProvider, string endpointUrl, string domains, IPkiCertificate serverCertificate, bool defaultReply, int millisecondsTimeout)
	{
		// The checks run before the default is returned, so a null argument fails here instead of
		// quietly producing defaultReply.
		Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
		Always.RequiresNotNull(endpointUrl, nameof(endpointUrl));
		Always.RequiresNotNull(domains, nameof(domains));
		Always.RequiresNotNull(serverCertificate, nameof(serverCertificate));

		// No interaction possible - return default
		return defaultReply;
	}

	/// <inheritdoc/>
	public bool CancelNotificationGroup(IServiceProvider serviceProvider, object cancellationGroup)
	{
		// Unlike AcceptCertificate, this method requires cancellationGroup to be non-null.
		Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
		Always.RequiresNotNull(cancellationGroup, nameof(cancellationGroup));

		// No interaction possible - return default
		return true;
	}

	/// <inheritdoc/>
	public bool AcceptCertificate(IServiceProvider serviceProvider, string caption, string endpointUriString, string validationErrorMessage, IPkiCertificate certificate, IPkiCommunicationStoreGroup pkiCommunicationStoreGroup, bool defaultAccept, int millisecondsTimeout, object cancellationGroup)
	{
		// Only these four arguments are checked. A null endpointUriString,
		// pkiCommunicationStoreGroup or cancellationGroup still yields defaultAccept.
		Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
		Always.RequiresNotNull(caption, nameof(caption));
		Always.RequiresNotNull(validationErrorMessage, nameof(validationErrorMessage));
		Always.RequiresNotNull(certificate, nameof(certificate));

		// No interaction possible - return default
		return defaultAccept;
	}
}
