/*
 * Holds Code Contracts preconditions for the _EasyClientParameters interface; the ContractClassFor
 * attribute ties this abstract class to it, so each setter check written here applies to that
 * property in every implementation. Only the three reconnect delays and the status check period
 * carry checks; the abstract members impose no rule.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Threading.Utilities;

namespace BriviNex.EasyOpc.Engine
{
    [ContractClassFor(typeof(_EasyClientParameters))]
    // ReSharper disable once InconsistentNaming
    abstract class EasyClientParametersContract : _EasyClientParameters
    {
        /// <summary>
        /// The explicit interface member is answered by object.GetType, so a caller going through
        /// the interface gets the runtime type of the implementing object.
        /// </summary>
        Type _EasyClientParameters.GetType()
        {
            return GetType();
        }

        public abstract string DisplayString { get; }

        public abstract string StandardName { get; set; }

        /// <summary>
        /// Zero is allowed: 0 passes, while -1 throws ArgumentOutOfRangeException. The two server
        /// delays below use the same bound.
        /// </summary>
        public int ClientReconnectDelay
        {
            set { Contract.Requires<ArgumentOutOfRangeException>(value >= 0); }
        }

        public abstract int ExecutionContext { get; set; }

        public int ServerFailedReconnectDelay
        {
            set { Contract.Requires<ArgumentOutOfRangeException>(value >= 0); }
        }

        public int ServerShutdownReconnectDelay
        {
            set { Contract.Requires<ArgumentOutOfRangeException>(value >= 0); }
        }

        public int ServerStatusCheckPeriod
        {
            // Unlike the delays, this period is accepted only when
            // TimeoutUtilities.IsNonzeroTimeout returns true for the value.
            set { Contract.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsNonzeroTimeout(value)); }
        }

        public abstract bool TurnOffActivationSecurity { get; set; }

        public abstract bool TurnOffCallSecurity { get; set; }

        public abstract bool UseCustomSecurity { get; set; }
    }
}
