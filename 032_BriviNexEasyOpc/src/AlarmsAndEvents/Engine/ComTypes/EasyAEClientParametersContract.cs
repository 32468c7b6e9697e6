/*
 * Pairs with _EasyAEClientParameters through ContractClassFor so Code Contracts looks here for the
 * interface's conditions. Every member is abstract, so implementations get no precondition or
 * postcondition from this class.
 */
using System;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.EasyOpc.Engine.ComTypes;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine.ComTypes
{
    // ReSharper disable once InconsistentNaming
    [ContractClassFor(typeof(_EasyAEClientParameters))]
    [CLSCompliant(false)]
    abstract class EasyAEClientParametersContract : _EasyAEClientParameters
    {
        public abstract string DisplayString { get; }

        public abstract object Clone();

        public abstract string StandardName { get; set; }

        /// <summary>
        /// The millisecond delays and queue or chunk sizes are plain ints, and this contract sets
        /// no range, so zero or negative values pass through unchecked.
        /// </summary>
        public abstract int ClientReconnectDelay { get; set; }

        public abstract int ExecutionContext { get; set; }

        public abstract int ServerFailedReconnectDelay { get; set; }

        public abstract int ServerShutdownReconnectDelay { get; set; }

        public abstract int ServerStatusCheckPeriod { get; set; }

        public abstract bool TurnOffActivationSecurity { get; set; }

        public abstract bool TurnOffCallSecurity { get; set; }

        public abstract bool UseCustomSecurity { get; set; }

        public abstract int RequestQueueSize { get; set; }

        public abstract int LinkCallbackQueueSize { get; set; }

        public abstract int ResponseQueueSize { get; set; }

        public abstract int BrowseNodesChunk { get; set; }

        public abstract int LinkRetrialPeriod { get; set; }
    }
}
