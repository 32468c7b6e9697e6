/*
 * Chooses how long a session waits before retrying after a failure: engine exceptions with error
 * code 2504 use the configured server-shutdown delay, and all other errors follow the base rule.
 */
using System;

using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.BaseLib.Diagnostics;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer
{
    [InheritTesters(false)]
    internal class UAEnhancedClientSessionState : UAClientSessionState
    {
        public UAEnhancedClientSessionState([NotNull] UAEnhancedClientSessionBase enhancedClientSession) :
            base(Check.PassThroughNonNull(enhancedClientSession, nameof(enhancedClientSession)))
        {
        }

        [NotNull]
        protected UAEnhancedClientSessionBase EnhancedClientSession
        {
            get { return (UAEnhancedClientSessionBase)ClientSession; }
        }

        protected override int DetermineRetrialDelay(Exception exception)
        {
            if (exception is UAEngineException uaEngineException)
            {
                switch (uaEngineException.ErrorCode)
                {
                    // The delay is read from the owning session's current
                    // EnhancedSessionParameters at each retry, so changing those parameters
                    // changes later retry delays.
                    case 2504:
                        return EnhancedClientSession.EnhancedSessionParameters.ServerShutdownRetrialDelay;
                }
            }
            return base.DetermineRetrialDelay(exception);
        }
    }
}
