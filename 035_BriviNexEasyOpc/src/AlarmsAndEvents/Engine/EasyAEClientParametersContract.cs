/*
 * Abstract Code Contracts class for _EasyAEClientParameters: the inherited properties stay
 * abstract and unconstrained, while five setter-only properties add range preconditions on
 * assigned values.
 */
using System;
using System.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine
{

    #region Contract class for _EasyAEClientParameters Interface

    /// <summary>
    /// Contract class for <see cref="_EasyAEClientParameters"/> interface.
    /// </summary>
    [ContractClassFor(typeof(_EasyAEClientParameters))]
    internal abstract class EasyAEClientParametersContract : _EasyAEClientParameters
    {
        #region _EasyAEClientParameters Members

        public abstract string DisplayString {get;}
        public abstract string StandardName {get; set;}
        public abstract int ClientReconnectDelay {get; set;}
        public abstract int ExecutionContext {get; set;}
        public abstract int ServerFailedReconnectDelay {get; set;}
        public abstract int ServerShutdownReconnectDelay {get; set;}
        public abstract int ServerStatusCheckPeriod {get; set;}
        public abstract bool TurnOffActivationSecurity {get; set;}
        public abstract bool TurnOffCallSecurity {get; set;}
        public abstract bool UseCustomSecurity {get; set;}

        #endregion


        #region Public Interface

        /// <summary>
        /// This queue size and the two below must each be at least 1: assigning 0 or a negative
        /// value fails Requires and raises ArgumentOutOfRangeException, while 1 passes.
        /// </summary>
        public int RequestQueueSize { set { Contract.Requires<ArgumentOutOfRangeException>(value >= 1); } }

        public int LinkCallbackQueueSize { set { Contract.Requires<ArgumentOutOfRangeException>(value >= 1); } }

        public int ResponseQueueSize { set { Contract.Requires<ArgumentOutOfRangeException>(value >= 1); } }

        /// <summary>
        /// Chunk size follows the same rule, so 1 is the smallest accepted value.
        /// </summary>
        public int BrowseNodesChunk { set { Contract.Requires<ArgumentOutOfRangeException>(value >= 1); } }

        /// <summary>
        /// Unlike the sizes above, a retrial period of 0 is allowed; only negative values such as
        /// -1 throw ArgumentOutOfRangeException.
        /// </summary>
        public int LinkRetrialPeriod { set { Contract.Requires<ArgumentOutOfRangeException>(value >= 0); } }

        #endregion

        #region _EasyAEClientParameters Members

        /// <summary>
        /// Explicit member returning the runtime type, so it does not clash with object.GetType.
        /// </summary>
        Type _EasyAEClientParameters.GetType() {return GetType();}

        #endregion
    }

    #endregion

}
