/*
 * Turns events of the OPC-UA server engine into log entries: each method builds one message from
 * its arguments and hands it to the inherited RaiseLogEntry together with an entry type and a
 * fixed numeric event code. The constructor passes the source name through a check that it is
 * neither null nor empty before the base class receives it. The codes fall into groups: 3001 to
 * 3004 for LDS registration, 1001 and 1002 for endpoint and security configuration, and 5202 to
 * 5217 for secure channels and sessions. Failures are logged as warnings and progress or success
 * as informational entries.
 */
using System.Globalization;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Instrumentation;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Toolkit.Server.Diagnostics;

/// <summary>
/// Log event source used in the OPC-UA server engine.
/// </summary>
internal class UAServerEngineEventSource : BriviNex.EasyOpc.UA.Toolkit.ClientServer.Diagnostics.UAClientServerEngineEventSource
{
	#region Construction and Destruction

	/// <summary>
	/// Creates the instance.
	/// </summary>
	/// <param name="sourceName">Log source name.</param>
	public UAServerEngineEventSource([NotNull] string sourceName)
		: base(Check.PassThrough(sourceName, !string.IsNullOrEmpty(sourceName), nameof(sourceName)))
	{
	}

	#endregion

	/// <summary>
	/// Logged as informational with code 3001; it takes no arguments, so the text is a constant.
	/// </summary>
	internal void LdsRegistrationDisabled()
	{
		const string message = "Registration with the LDS is effectively disabled.";
		RaiseLogEntry(message, LogEntryType.Informational, 3001);
	}

	#region Log Entry Raising Methods

	/// <summary>
	/// The retry interval is printed as a bare number followed by the word "milliseconds", so
	/// callers must pass it in milliseconds.
	/// </summary>
	internal void LdsRegistrationEnabled(int longestRetryInterval)
	{
		var message = $"Registration with the LDS is effectively enabled, longest retry interval is {longestRetryInterval} milliseconds.";
		RaiseLogEntry(message, LogEntryType.Informational, 3002);
	}

	#endregion

	/// <summary>
	/// The error text goes on its own line after "Error:", so a multi-line error does not run into
	/// the endpoint and delay line.
	/// </summary>
	internal void LdsRegistrationFailure([NotNull] string ldsEndpoint, int nextRegistration, [NotNull] string error)
	{
		var message = $"Failure registering the server with LDS endpoint \"{ldsEndpoint}\". Next registration will be in {nextRegistration} milliseconds.\r\nError: {error}";
		RaiseLogEntry(message, LogEntryType.Warning, 3003);
	}

	/// <summary>
	/// Like the failure entry, nextRegistration is printed as milliseconds, so both LDS entries
	/// report the delay in the same unit.
	/// </summary>
	internal void LdsRegistrationSuccess(int nextRegistration)
	{
		var message = $"Successfully registered the server with the LDS. Next registration will be in {nextRegistration} milliseconds.";
		RaiseLogEntry(message, LogEntryType.Informational, 3004);
	}

	/// <summary>
	/// Logged as a warning, not an error, under code 1001.
	/// </summary>
	internal void NoEndpoints()
	{
		const string message = "No endpoints have been configured for the server.";
		RaiseLogEntry(message, LogEntryType.Warning, 1001);
	}

	/// <summary>
	/// originalCount is printed next to the allowed modes, so the entry shows how many policies
	/// there were before all of them were ruled out.
	/// </summary>
	internal void NoSecurityPolicyAllowed(int originalCount, [NotNull] string securityModes)
	{
		var message = $"No security policy is allowed (out of original count {originalCount}). Allowed security modes are: {securityModes}.";
		RaiseLogEntry(message, LogEntryType.Warning, 1002);
	}

	/// <summary>
	/// Channel and session entries format with String.Format and CurrentCulture instead of
	/// interpolation; the error follows on a new line indented by two spaces.
	/// </summary>
	internal void ServerSecureChannelCloseFailure([NotNull] string id, [NotNull] string error)
	{
		var message = System.String.Format(CultureInfo.CurrentCulture, "Failure closing the OPC-UA server secure channel with global channel ID \"{0}\".\r\n  {1}", id, error);
		RaiseLogEntry(message, LogEntryType.Warning, 5207);
	}

	/// <summary>
	/// Only the certificate subject is printed, which names the client whose certificate failed.
	/// </summary>
	internal void ServerSecureChannelCertificateFailure([NotNull] string subject, [NotNull] string error)
	{
		var message = System.String.Format(CultureInfo.CurrentCulture, "Failure verifying the client certificate with subject name \"{0}\" on the OPC server secure channel.\r\n  {1}", subject, error);
		RaiseLogEntry(message, LogEntryType.Warning, 5204);
	}

	internal void ServerSecureChannelCloseSuccess([NotNull] string id)
	{
		var message = System.String.Format(CultureInfo.CurrentCulture, "Successfully closed the OPC-UA server secure channel with global channel ID \"{0}\".", id);
		RaiseLogEntry(message, LogEntryType.Informational, 5208);
	}

	/// <summary>
	/// Open failures carry both the channel ID and the endpoint URL, so they can be matched with a
	/// later close entry for the same ID.
	/// </summary>
	internal void ServerSecureChannelOpenFailure([NotNull] string id, [NotNull] string endpoint, [NotNull] string error)
	{
		var message = System.String.Format(CultureInfo.CurrentCulture, "Failure opening the OPC-UA server secure channel with global channel ID \"{0}\" on endpoint URL \"{1}\".\r\n  {2}", id, endpoint, error);
		RaiseLogEntry(message, LogEntryType.Warning, 5202);
	}

	internal void ServerSecureChannelOpenSuccess([NotNull] string id, [NotNull] string endpoint)
	{
		var message = System.String.Format(CultureInfo.CurrentCulture, "Successfully opened the OPC-UA server secure channel with global channel ID \"{0}\" on endpoint URL \"{1}\".", id, endpoint);
		RaiseLogEntry(message, LogEntryType.Informational, 5203);
	}

	internal void ServerSessionActivateFailure([NotNull] string error)
	{
		var message = System.String.Format(CultureInfo.CurrentCulture, "Failure activating the OPC-UA server session.\r\n  {0}", error);
		RaiseLogEntry(message, LogEntryType.Warning, 5215);
	}

	/// <summary>
	/// contextChanged is rendered through ToYesOrNoString instead of the default Boolean text.
	/// </summary>
	internal void ServerSessionActivateSuccess([NotNull] string endpoint, [NotNull] string sessionId, bool contextChanged)
	{
		var message = System.String.Format(CultureInfo.CurrentCulture, "Successfully activated the OPC-UA server session on endpoint URL \"{0}\" with session ID \"{1}\". Session context has changed: {2}.", endpoint, sessionId, contextChanged.ToYesOrNoString());
		RaiseLogEntry(message, LogEntryType.Informational, 5216);
	}

	/// <summary>
	/// Only the token type is logged, so no identity details from the token reach the log.
	/// </summary>
	internal void ServerSessionActivating([NotNull] string tokenType)
	{
		var message = System.String.Format(CultureInfo.CurrentCulture, "Activating the OPC-UA server session with user identity token type \"{0}\".", tokenType);
		RaiseLogEntry(message, LogEntryType.Informational, 5214);
	}

	/// <summary>
	/// Unlike ServerSessionClosing, this entry carries only the session ID and no endpoint.
	/// </summary>
	internal void ServerSessionClosed([NotNull] string sessionId)
	{
		var message = System.String.Format(CultureInfo.CurrentCulture, "Closed the OPC-UA server session with session ID \"{0}\".", sessionId);
		RaiseLogEntry(message, LogEntryType.Informational, 5217);
	}

	internal void ServerSessionClosing([NotNull] string endpoint, [NotNull] string sessionId)
	{
		var message = System.String.Format(CultureInfo.CurrentCulture, "Closing the OPC-UA server session on endpoint URL \"{0}\" with session ID \"{1}\".", endpoint, sessionId);
		RaiseLogEntry(message, LogEntryType.Informational, 5217);
	}

	/// <summary>
	/// The client application URI is printed alongside the endpoint, so a failed create can be
	/// traced to the calling client.
	/// </summary>
	internal void ServerSessionCreateFailure([NotNull] string endpoint, [NotNull] string applicationUri, [NotNull] string error)
	{
		var message = System.String.Format(CultureInfo.CurrentCulture, "Failure creating the OPC-UA server session on endpoint URL \"{0}\" from client application URI \"{1}\".\r\n  {2}", endpoint, applicationUri, error);
		RaiseLogEntry(message, LogEntryType.Warning, 5212);
	}

	internal void ServerSessionCreateSuccess([NotNull] string endpoint, [NotNull] string sessionId)
	{
		var message = System.String.Format(CultureInfo.CurrentCulture, "Successfully created the OPC-UA server session on endpoint URL \"{0}\", session ID is \"{1}\".", endpoint, sessionId);
		RaiseLogEntry(message, LogEntryType.Informational, 5213);
	}

	/// <summary>
	/// Logged before creation under 5211, while the outcome is logged under 5212 for failure or
	/// 5213 for success.
	/// </summary>
	internal void ServerSessionCreating([NotNull] string endpoint, [NotNull] string applicationUri)
	{
		var message = System.String.Format(CultureInfo.CurrentCulture, "Creating the OPC-UA server session on endpoint URL \"{0}\" from client application URI \"{1}\".", endpoint, applicationUri);
		RaiseLogEntry(message, LogEntryType.Informational, 5211);
	}
}
