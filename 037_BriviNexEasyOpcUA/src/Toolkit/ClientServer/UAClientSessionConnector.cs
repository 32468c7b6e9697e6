/*
 * Adapts a client session to the generic session connector by supplying connect, disconnect and
 * exception callbacks. It records in the session whether the connector opened it, and runs each
 * connector operation through the engine's guarded operation helper.
 */
using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Threading;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer
{
    /// <summary>
    /// Connector for client sessions.
    /// </summary>
    internal class UAClientSessionConnector : SessionConnector
    {
        /// <summary />
        public UAClientSessionConnector(
            [NotNull] UAClientSessionBase clientSession)
            : base(
                () =>
                {
                    var result = Check.PassThroughNonNull(clientSession).Connect();
                    // A null result from Connect counts as success, and only then is the session
                    // marked as opened by the connector.
                    if (result == null)
                        clientSession.ConnectedByTheConnector = true;
                    return result;
                },
                () =>
                {
                    // The flag is cleared before disconnecting, so it is already false if
                    // Disconnect throws.
                    clientSession.ConnectedByTheConnector = false;
                    Check.PassThroughNonNull(clientSession).Disconnect();
                },
                exception =>
                {
                    clientSession.SessionException = exception;
                })
        {
        }

        /// <summary />
        protected override void PerformOperation(string name, Action action)
        {
            UAEngineBase.PerformGuardedOperation(name, action);
        }
    } // UAClientSessionConnector
} // BriviNex.EasyOpc.UA.Toolkit.ClientServer
