using Opc.Ua;

using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Threading;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Stack;
using BriviNex.EasyOpc.UA.Toolkit.Sdk;

namespace BriviNex.EasyOpc.UA.Toolkit.Client;

/// <summary>
/// Connects and disconnects the OPC UA client session as needed.
/// </summary>
internal class UAClientSessionConnector : SessionConnector
{
    /// <summary>
    /// Creates session connector.
    /// </summary>
    /// <param name="clientSession">The session this connector will be "attached to".</param>
    public UAClientSessionConnector([NotNull] UAClientSessionBase clientSession)
        : base(() => // done this way because it must be done before calling base constructor
        {
            // Without a client engine there is nothing to connect through, so this reports success
            // (null exception) without marking the session as connected by the connector.
            if (clientSession.ClientEngine == null)
                return null;
            Exception exception = Check.PassThroughNonNull(clientSession, nameof(clientSession)).Connect();
            // The flag is set only on a successful connect, so that a failure later disconnects
            // only sessions this connector opened.
            if (exception == null)
                clientSession.ConnectedByTheConnector = true;
            return exception;
        },
        () =>
        {
            // The flag is cleared before disconnecting, so nothing that runs during the disconnect
            // treats the session as connector-owned.
            clientSession.ConnectedByTheConnector = false;
            Check.PassThroughNonNull(clientSession, nameof(clientSession)).Disconnect();
        },
        _ => clientSession.NeedsReconnect(),
        delegate (Exception exception)
        {
            // The last connect failure is stored on the session, where callers can read it as the
            // reason the session is unavailable.
            clientSession.SessionException = exception;
        })
    {
        _clientSession = clientSession;
    }

    protected override void PerformOperation(string name, Action action)
    {
        // Operations run under the engine's guard; when there is no engine, the action is silently
        // not run.
        _clientSession.ClientEngine?.PerformGuardedOperation(name, action);
    }

    /// <summary>
    /// The session this connector is "attached to".
    /// </summary>
    [NotNull]
    private readonly UAClientSessionBase _clientSession;
}
