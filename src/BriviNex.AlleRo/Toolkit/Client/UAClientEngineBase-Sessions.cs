using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Threading.Extensions;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;
using System;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable 1591

namespace BriviNex.EasyOpc.UA.Toolkit.Client
{
partial class UAClientEngineBase
{
    // ------------------------------------------------------------------------
    //
    // Fields
    //
    // ------------------------------------------------------------------------

    #region Field association

    [ElementsNotNull]
    [NotNull]
    private readonly Dictionary<UAClientSessionBase, UAClientSessionInfo> _sessionInfoDictionary =
        new(ReferenceEqualityComparer<UAClientSessionBase>.Default);

    #endregion

    // ------------------------------------------------------------------------
    //
    // Protected properties
    //
    // ------------------------------------------------------------------------

    #region Protected properties

    [NotNull]
    protected internal IEnumerable<UAClientSession> ClientSessionSet => SessionSet.Cast<UAClientSession>();

    #endregion

    // ------------------------------------------------------------------------
    //
    // Protected methods
    //
    // ------------------------------------------------------------------------

    #region Protected methods

    protected override void AfterSessionAdded([NotNull] UASession session)
    {
        base.AfterSessionAdded(session);

        // NOTE: Just in case the exception change occurred after engine connection...
        var clientSession = (UAClientSession) session;
        var engineException = this.EngineException;
        if (engineException != null)
            clientSession.EngineExceptionChanged(this, null);
    }

    protected override void BeforeSessionRemoved([NotNull] UASession session)
    {
        var clientSession = (UAClientSession) session;
        // NOTE: It is required to disconnect the client session now (if possible).
        // Strictly speaking, this is not required in case only the client session
        // was removed (unless the client session is currently reconnecting - unintentionally
        // unbinding it from the engine). However, if the engine is subject of removal, it is required.
        // We shouldn't depend on engine to disconnect all sessions, because when the engine is removed,
        // there is nothing reliable that says "there will be no invocation to this clientSession from the engine again".
        if (this.GetSdkApplicationInstance() != null)
            clientSession.ExternalDisconnect();

        base.BeforeSessionRemoved(session);
    }

    #endregion

    // ------------------------------------------------------------------------
    //
    // Internal methods
    //
    // ------------------------------------------------------------------------

    #region Internal methods

    [CanBeNull]
    internal UAClientSessionInfo FindConnectedSessionInfo([CanBeNull] UAClientSessionBase excludedSession,
        [NotNull] Func<UAClientSessionInfo, bool> predicate)
    {
        // The lookup holds the same lock that guards adds and removes, so enumeration never
        // observes a concurrent change.
        lock (this._sessionInfoDictionary)
        {
            // When nothing matches, FirstOrDefault yields a default pair, so the method returns
            // null.
            var clientSessionInfo = this._sessionInfoDictionary.FirstOrDefault(
                pair => pair.Key != excludedSession && predicate(pair.Value));
            return clientSessionInfo.Value;
        }
    }

    internal void SessionConnected([NotNull] UAClientSessionBase clientSession)
    {
        var clientSessionInfo = clientSession.GetVirtualSession().CreateClientSessionInfo(clientSession);
        // NOTE: Use the dictionary lock, so we can safely enumerate the dictionary if we wish to.
        lock (this._sessionInfoDictionary)
        {
            // AddNew assumes the session is not already registered; each connect must be matched
            // by exactly one disconnect.
            this._sessionInfoDictionary.AddNew(clientSession, clientSessionInfo);
        }
    }

    internal void SessionDisconnected([NotNull] UAClientSessionBase clientSession)
    {
        // NOTE: Use the dictionary lock, so we can safely enumerate the dictionary if we wish to.
        lock (this._sessionInfoDictionary)
        {
            this._sessionInfoDictionary.RemoveExisting(clientSession);
        }
    }

    #endregion

    // ------------------------------------------------------------------------
    //
    // Private methods
    //
    // ------------------------------------------------------------------------

    #region Private methods

    private void DisconnectAllSessions()
    {
        // Sessions are disconnected in parallel, so a slow disconnect does not hold up the others.
        Parallelism.Maximum.ForEach(this.ClientSessionSet,
            clientSession => clientSession.Disconnect(false));
    }

    private void ForceRetrialAllSessions()
    {
        foreach (var clientSession in this.ClientSessionSet)
            clientSession.ForceRetrial();
    }

    private void NotifySessionsEngineExceptionChanged([CanBeNull] Exception oldValue)
    {
        foreach (var clientSession in this.ClientSessionSet)
            clientSession.EngineExceptionChanged(this, oldValue);
    }

    private void ReconnectAllSessions()
    {
        this.ReconnectSessions(this.GetClientSessionsToReconnect());
    }

    private void ReconnectSessions([NotNull] IEnumerable<UAClientSession> clientSessions)
    {
        // The sequence is materialized once so it is not enumerated twice.
        var clients = clientSessions as IList<UAClientSession> ?? clientSessions.ToList();
        if (!clients.Any())
            return;
        var asyncWaitHandleList = new List<System.Threading.WaitHandle>();
        foreach (var clientSession in clients)
        {
            // Reconnects are all started before any is awaited, so they run concurrently; sessions
            // that return no async result are not waited on.
            var asyncResult = clientSession.BeginReconnector(this, 1000, null);
            if (asyncResult != null)
                asyncWaitHandleList.Add(asyncResult.AsyncWaitHandle);
        }
        if (asyncWaitHandleList.Count == 0)
            return;
        // Blocks until every reconnect that was started has finished.
        WaitHandleUtilities.WaitAllBetter(asyncWaitHandleList.ToArray());
    }

    #endregion
}
}
