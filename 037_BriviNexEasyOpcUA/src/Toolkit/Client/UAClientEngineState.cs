/*
 * Ties the lock-and-retry state to a client engine. The retry delay comes from the engine's
 * parameters. On failure, the engine is disconnected first, then the base class records the
 * failure, and then the reconnection plan is logged.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Toolkit.Diagnostics;

namespace BriviNex.EasyOpc.UA.Toolkit.Client
{
    /// <summary />
    [InheritTesters(false)]
    internal class UAClientEngineState : LockingRetriableState
    {
        /// <summary />
        public UAClientEngineState([NotNull] UAClientEngineBase clientEngine)
        {
            ClientEngine = clientEngine;
        }

        /// <summary />
        [NotNull]
        public UAClientEngineBase ClientEngine { get; }

        /// <summary />
        public override int DetermineRetrialDelay(System.Exception exception)
        {
            return ClientEngine.ClientEngineParameters.RetrialDelay;
        }

        /// <summary />
        protected override void Failed(System.Exception exception)
        {
            ClientEngine.DisconnectWait();
            base.Failed(exception);
            // This runs after base.Failed, so it logs whatever FailureTick and RetrialDelay hold
            // once the base class has handled the failure.
            UAEngineEventSource.Log.EngineReconnectionPlan(FailureTick, RetrialDelay);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
