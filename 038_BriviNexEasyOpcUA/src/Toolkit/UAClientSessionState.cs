/*
 * Retry state for a client session. The session's Serialize object is given to the base class at
 * construction. On failure it disconnects the session, lets the base class record the failure, and
 * then logs the planned reconnection. The wait before each retry comes from the session's own
 * parameters, not from the exception.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Algorithms;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Toolkit.Diagnostics;

namespace BriviNex.EasyOpc.UA.Toolkit
{
    [InheritTesters(false)]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class UAClientSessionState : LockingRetriableState
    {
            #region // Construction

            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            public UAClientSessionState([NotNull] UAClientSessionBase clientSession)
                : base(clientSession.Serialize)
            {
                ContractUtils.RequiresNotNull(clientSession, nameof(clientSession));
                ClientSession = clientSession;
            }

            #endregion
        

        #region // Public properties

        /// <summary>
        /// Referenced client session.
        /// </summary>

        [NotNull]
        public UAClientSessionBase ClientSession
        {
            get; private set;
        }

        #endregion


        #region // Protected methods

        /// <summary>
        /// The exception is ignored, so every kind of failure waits the same RetrialDelay set in
        /// the session parameters.
        /// </summary>
        protected override int DetermineRetrialDelay(Exception exception)
        {
            return this.ClientSession.ClientSessionParameters.RetrialDelay;
        }

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void Failed(Exception exception)
        {
            ClientSession.DisconnectWait(-1);
            // The log call follows base.Failed, so FailureTick and RetrialDelay are read only
            // after the base class has handled this failure.
            base.Failed(exception);

            UAEngineEventSource.Log.SessionReconnectionPlan(
                this.ClientSession.EndpointDescriptor.UrlString, this.FailureTick, this.RetrialDelay);
        }

        #endregion

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            System.Diagnostics.Contracts.Contract.Invariant(
                this.ClientSession != null);
        }
    }
}
