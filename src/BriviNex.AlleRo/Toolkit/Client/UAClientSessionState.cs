using JetBrains.Annotations;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Toolkit.Client.Diagnostics;
using BriviNex.BaseLib.Algorithms;

namespace BriviNex.EasyOpc.UA.Toolkit.Client;

/// <summary>
/// State of the UA client session supplying a retry-enhanced session services that can be used repeatedly.
/// </summary>
[InheritTesters(false)]
internal class UAClientSessionState : LockingRetriableState
{
    /// <summary>
    /// Creates state of the UA client session supplying a retry service.
    /// </summary>
    /// <param name="clientSession">The client session this state is "attached to".</param>
    public UAClientSessionState([NotNull] UAClientSessionBase clientSession)
        : base(Check.PassThroughNonNull(clientSession, nameof(clientSession)).Serialize)
    {
        // Trivial assignments
        ClientSession = clientSession;
    }

    /// <summary>
    /// The client session this state is "attached to".
    /// </summary>
    [NotNull]
    public UAClientSessionBase ClientSession { get; }

    /// <summary>
    /// Determines <see cref="RetriableState.RetrialDelay"/>, when the exception requires a retrial.
    /// </summary>
    public override int DetermineRetrialDelay(Exception exception)
    {
        // Let us retry as soon as possible, session does not go "out of service"
        return ClientSession.ClientSessionParameters.RetrialDelay;
    }

    /// <summary>
    /// Null when no engine event source is available; event reporting is then skipped.
    /// </summary>
    [CanBeNull]
    protected UAClientEngineEventSource EngineEventSource => ClientSession.EngineEventSource;

    /// <summary>
    /// On failure, a session the connector opened is dropped first, so the connector reconnects it
    /// after the retrial delay.
    /// </summary>
    protected override void OnFailed(Exception exception)
    {
        // If we are failed, let the connector take this over
        if (ClientSession.ConnectedByTheConnector)
        {
            // The -1 makes this wait without a timeout until the disconnect completes, so the base
            // failure handling sees a disconnected session.
            ClientSession.DisconnectWait(-1);
        }

        // Call default implementation
        base.OnFailed(exception);

        // Provide event info
        EngineEventSource?.SessionReconnectionPlan(ClientSession.EndpointDescriptor.UrlString, FailureTick, RetrialDelay);
    }

    // Object Invariant
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
