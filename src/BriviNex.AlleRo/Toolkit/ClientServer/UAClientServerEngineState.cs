/*
 * Retry state for a client or server engine. The engine's parameters fix the delay before each
 * retrial. On failure the engine is disconnected, then the base state handles the failure, and
 * then the planned reconnection is traced.
 */
using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Toolkit.Diagnostics;
using BriviNex.BaseLib.Algorithms;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer;

/// <summary>
/// States of processing of a UA engine (client or server).
/// </summary>
[InheritTesters(false)]
internal class UAClientServerEngineState: LockingRetriableState
{
    [NotNull] public UAClientServerEngineBase ClientServerEngine { get; }

    public UAClientServerEngineState([NotNull] UAClientServerEngineBase clientServerEngine)
    {
        ClientServerEngine = clientServerEngine;
    }

    /// <summary>
    /// The delay is the same for every failure, and the exception is not consulted.
    /// </summary>
    public override int DetermineRetrialDelay(Exception exception)
    {
        return ClientServerEngine.ClientServerEngineParameters.RetrialDelay;
    }

    /// <summary>
    /// Engine's trace source.
    /// </summary>
    [CanBeNull]
    protected UAEngineEventSource? EngineEventSource =>
        ClientServerEngine.EventSource;

    /// <summary>
    /// The engine is disconnected and waited on before the base handling runs. The trace reads
    /// FailureTick and RetrialDelay after that handling, and it is skipped when there is no event
    /// source.
    /// </summary>
    protected override void OnFailed(Exception exception)
    {
        ClientServerEngine.DisconnectWait();
        base.OnFailed(exception);
        EngineEventSource?.EngineReconnectionPlan(FailureTick, RetrialDelay);
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

}
