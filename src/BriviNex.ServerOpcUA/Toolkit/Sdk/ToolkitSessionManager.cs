/*
 * Extends the SDK session manager so that creating, activating and closing a session also raise
 * toolkit events. The create and activate paths rebuild an SDK request object from the parameters
 * as passed, raise a "starting" event with it, call the base implementation, and on a
 * ServiceResultException raise a failure event with that same request before rethrowing. Closing
 * raises its event only after the base close has returned.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Toolkit.Sdk
{

#region Class ToolkitSessionManager

internal class ToolkitSessionManager : Opc.Ua.Server.SessionManager
{
    /// <summary>
    /// Both arguments are checked for null before being handed to the SDK base class.
    /// </summary>
    public ToolkitSessionManager(
        [NotNull] Opc.Ua.Server.IServerInternal server,
        [NotNull] Opc.Ua.ApplicationConfiguration configuration)
        : base(
            Check.PassThroughNonNull(server, nameof(server)),
            Check.PassThroughNonNull(configuration, nameof(configuration)))
    {
    }

    public override async ValueTask<(bool, byte[])> ActivateSessionAsync(
        [NotNull] Opc.Ua.Server.OperationContext context,
        [NotNull] Opc.Ua.NodeId authenticationToken,
        [CanBeNull] Opc.Ua.SignatureData clientSignature,
        [CanBeNull] Opc.Ua.ExtensionObject userIdentityToken,
        [CanBeNull] Opc.Ua.SignatureData userTokenSignature,
        [ItemCanBeNull, NotNull] Opc.Ua.StringCollection localeIds,
        CancellationToken cancellationToken = default)
    {
        // Due to issues in the SDK DecodeToken methods, we preserve the request parameters as passed for use in the monitoring event.
        var reconstructedActivateSessionRequest = new Opc.Ua.ActivateSessionRequest()
        {
            ClientSignature = clientSignature,
            LocaleIds = localeIds,
            UserIdentityToken = userIdentityToken,
            UserTokenSignature = userTokenSignature
        };

        // Raised before the base call, with a null exception, so handlers see every attempt,
        // including ones that fail.
        SessionActivating?.Invoke(reconstructedActivateSessionRequest, null);

        bool bInitiateCertificateSecurity;
        byte[] nonce;
        try
        {
            (bInitiateCertificateSecurity, nonce) = await base.ActivateSessionAsync(
                context: context, authenticationToken: authenticationToken,
                clientSignature: clientSignature, userIdentityToken: userIdentityToken, userTokenSignature: userTokenSignature,
                localeIds: localeIds, cancellationToken: cancellationToken);
        }
        catch (Opc.Ua.ServiceResultException exception)
        {
            // Only ServiceResultException raises the failure event; any other exception leaves the
            // method without one.
            SessionActivateFailure?.Invoke(reconstructedActivateSessionRequest, exception);
            throw;
        }

        if (!bInitiateCertificateSecurity)
        {
            // Looks up the session by its authentication token and raises SessionReactivated with
            // the Activated reason, only when the base call returned false as its first element.
            Opc.Ua.Server.ISession session = GetSession(authenticationToken);
            SessionReactivated?.Invoke(session, Opc.Ua.Server.SessionEventReason.Activated);
        }

        // The base result is returned unchanged either way.
        return (bInitiateCertificateSecurity, nonce);
    }

    public override void CloseSession([CanBeNull] Opc.Ua.NodeId sessionId)
    {
        base.CloseSession(sessionId);
        // Runs only after the base close returns, so if that throws no closed event is raised; a
        // null session id is passed through to handlers as given.
        SessionClosed?.Invoke(sessionId);
    }

    [ItemNotNull]
    public override async ValueTask<Opc.Ua.Server.CreateSessionResult> CreateSessionAsync(
        [NotNull] Opc.Ua.Server.OperationContext context,
        [CanBeNull] X509Certificate2 serverCertificate,
        [CanBeNull] string sessionName,
        [CanBeNull] byte[] clientNonce,
        [CanBeNull] Opc.Ua.ApplicationDescription clientDescription,
        [CanBeNull] string endpointUrl,
        [CanBeNull] X509Certificate2 clientCertificate,
        [CanBeNull, ItemNotNull] X509Certificate2Collection clientCertificateChain,
        double requestedSessionTimeout,
        uint maxResponseMessageSize,
        CancellationToken cancellationToken = default)
    {
        // Due to issues in the SDK DecodeToken methods, we preserve the request parameters as passed for use in the monitoring events.
        var reconstructedCreateSessionRequest = new Opc.Ua.CreateSessionRequest()
        {
            ClientDescription = clientDescription,
            ClientNonce = clientNonce,
            EndpointUrl = endpointUrl,
            MaxResponseMessageSize = maxResponseMessageSize,
            RequestedSessionTimeout = requestedSessionTimeout,
            SessionName = sessionName,
        };

        // As with activation, the starting event carries a null exception and the rebuilt request,
        // which holds no certificates or server certificate.
        SessionCreating?.Invoke(reconstructedCreateSessionRequest, null);

        try
        {
            return await base.CreateSessionAsync(
                context: context, serverCertificate: serverCertificate,
                sessionName: sessionName, clientNonce: clientNonce, clientDescription: clientDescription, endpointUrl: endpointUrl,
                clientCertificate: clientCertificate, clientCertificateChain: clientCertificateChain,
                requestedSessionTimeout: requestedSessionTimeout, maxResponseMessageSize: maxResponseMessageSize,
                cancellationToken: cancellationToken);
        }
        catch (Opc.Ua.ServiceResultException exception)
        {
            // The same rebuilt request reaches both the starting and the failure handlers for one
            // call.
            SessionCreateFailure?.Invoke(reconstructedCreateSessionRequest, exception);
            throw;
        }
    }

    /// <summary>
    /// NonSerialized applies to the compiler-generated delegate field, so subscribed handlers are
    /// not part of any serialized state.
    /// </summary>
    [field: NonSerialized]
    public event ActivateSessionEventHandler SessionActivateFailure;

    [field: NonSerialized]
    public event ActivateSessionEventHandler SessionActivating;

    [field: NonSerialized]
    public event CloseSessionEventHandler SessionClosed;

    [field: NonSerialized]
    public event CreateSessionEventHandler SessionCreateFailure;

    [field: NonSerialized]
    public event CreateSessionEventHandler SessionCreating;

    /// <summary>
    /// Uses the SDK's own session event handler type so handlers receive the session and a reason.
    /// </summary>
    [field: NonSerialized]
    public event Opc.Ua.Server.SessionEventHandler SessionReactivated;
}

#endregion
}
