#region Using directives

using System;
using System.Diagnostics.Contracts;

using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

using BriviNex.BaseLib.Algorithms;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Toolkit.Diagnostics;

#endregion

namespace BriviNex.EasyOpc.UA.Toolkit
{
    /// <summary>
    /// Class containing the information about a client engine session state.
    /// </summary>
    [InheritTesters(false)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class UAClientEngineState : LockingRetriableState
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="clientEngine">The client engine.</param>
        public UAClientEngineState([NotNull] UAClientEngineBase clientEngine)
        {
            // Contract
            ContractUtils.RequiresNotNull(clientEngine, "clientEngine");

            // Never reassigned after this point, which keeps the object invariant below true for
            // the object's lifetime.
            ClientEngine = clientEngine;
        }

        /// <summary>Gets the client engine.</summary>
        [NotNull]
        public UAClientEngineBase ClientEngine { get; private set; }

        /// <summary>
        /// <para>Determines the retrial delay.</para>
        /// </summary>
        /// <param name="exception">Exception leading to the retrial (can be null).</param>
        /// <returns>
        /// <para>The retrial delay.</para>
        /// </returns>
        protected override int DetermineRetrialDelay(Exception exception)
        {
            // Every failure gets the same configured delay; the exception, which may be null, does
            // not change it.
            return ClientEngine.ClientEngineParameters.RetrialDelay;
        }

        /// <summary>
        /// <para>Signals a failure that has occurred and enters the failed state.</para>
        /// </summary>
        /// <param name="exception">Exception that caused the failure.</param>
        /// <contract>
        /// <requires name="exception" condition="not null" />
        /// <ensures name="FailureTicks" condition="not zero" />
        /// </contract>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void Failed(Exception exception)
        {
            // The engine is disconnected and waited for before the base class records the failure,
            // so the failed state is entered only after the session is down.
            ClientEngine.DisconnectWait();
            base.Failed(exception);
            // Logged after the base call because the failure tick and retrial delay are read here
            // and must already reflect this failure.
            UAEngineEventSource.Log.EngineReconnectionPlan(FailureTick, RetrialDelay);
        }

        /// <summary>
        /// Checked by the Code Contracts tools and not called directly.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            System.Diagnostics.Contracts.Contract.Invariant(ClientEngine != null);
        }
    }
}
