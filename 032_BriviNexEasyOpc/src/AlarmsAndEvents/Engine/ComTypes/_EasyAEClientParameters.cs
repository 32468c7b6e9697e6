using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.EasyOpc.Engine.ComTypes;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine.ComTypes
{
    /// <summary>
    /// Contains parameters that influence operations that target a specific OPC server a whole.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [ContractClass(typeof(EasyAEClientParametersContract))]
    [Description("Contains parameters that influence operations that target a specific OPC server a whole.")]
    [Guid("82B958B9-55EA-4843-BBC2-3F3362AF377C")]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.AdaptableParameters)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(_EasyClientParameters))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _EasyAEClientParameters
    {
        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString
        {
            // Dispatch ID zero makes this the default member for late-bound COM callers.
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        /// <summary>
        /// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
        /// </summary>
        [NotNull]
        string StandardName
        {
            [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            get;
            [param: CanBeNull]
            set;
        }

        /// <summary>
        /// Client reconnect delay. Number of milliseconds.
        /// </summary>
        int ClientReconnectDelay
        {
            // Milliseconds, so a value of 5000 means a five-second delay; no range is enforced by
            // the shown contract.
            [Description("Client reconnect delay. Number of milliseconds.")]
            get;
            set;
        }

        /// <summary>
        /// Indicates execution contexts in which the OPC server object is to be run.
        /// </summary>
        int ExecutionContext
        {
            // This is a plain int, so any flag values are not checked here.
            [Description("Indicates execution contexts in which the OPC server object is to be run.")]
            get;
            set;
        }

        /// <summary>
        /// Server failed reconnect delay. Number of milliseconds.
        /// </summary>
        int ServerFailedReconnectDelay
        {
            // Milliseconds; this is kept separate from the shutdown delay so a failure and an
            // orderly shutdown can be retried at different rates.
            [Description("Server failed reconnect delay. Number of milliseconds.")]
            get;
            set;
        }

        /// <summary>
        /// Server shutdown reconnect delay. Number of milliseconds.
        /// </summary>
        int ServerShutdownReconnectDelay
        {
            // Milliseconds, applied when the server has shut down rather than failed.
            [Description("Server shutdown reconnect delay. Number of milliseconds.")]
            get;
            set;
        }

        /// <summary>
        /// Server status check period. Number of milliseconds.
        /// </summary>
        int ServerStatusCheckPeriod
        {
            // Milliseconds between status checks; 1000 means one check per second.
            [Description("Server status check period. Number of milliseconds.")]
            get;
            set;
        }

        /// <summary>
        /// Indicates that activation security should be turned off when the OPC server object is created.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        bool TurnOffActivationSecurity
        {
            // No contract restricts combining this with the other security switches.
            [Description("Indicates that activation security should be turned off when the OPC server object is created.")]
            get;
            set;
        }

        /// <summary>
        /// Sets the authentication level for COM object access to None.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        bool TurnOffCallSecurity
        {
            // Setting this to true lowers COM call authentication to None for object access.
            [Description("Sets the authentication level for COM object access to None.")]
            get;
            set;
        }

        /// <summary>
        /// Indicates that custom security settings should be used for COM object access.
        /// </summary>
        bool UseCustomSecurity
        {
            // No contract links this flag to the two turn-off flags, so any combination can be
            // set.
            [Description("Indicates that custom security settings should be used for COM object access.")]
            get;
            set;
        }

        /// <summary>
        /// The maximum number of requests in a global queue.
        /// </summary>
        int RequestQueueSize
        {
            // This sets the queue's capacity as a count of requests, not a byte size.
            [Description("The maximum number of requests in a global queue.")]
            get;
            set;
        }

        /// <summary>
        /// Size of the internal queue that holds callback data from the OPC server.
        /// </summary>
        int LinkCallbackQueueSize
        {
            // This is a count of entries; no lower bound is enforced by the shown contract.
            [Description("Size of the internal queue that holds callback data from the OPC server.")]
            get;
            set;
        }

        /// <summary>
        /// The maximum number of responses in a global queue.
        /// </summary>
        int ResponseQueueSize
        {
            // This sets the queue's capacity as a count of responses.
            [Description("The maximum number of responses in a global queue.")]
            get;
            set;
        }

        /// <summary>
        /// Number of nodes requested in one call when browsing for OPC areas or sources.
        /// </summary>
        int BrowseNodesChunk
        {
            // Browsing 1000 nodes with a chunk of 100 takes ten calls; a smaller chunk means more
            // round trips.
            [Description("Number of nodes requested in one call when browsing for OPC areas or sources.")]
            get;
            set;
        }

        /// <summary>
        /// Link retrial period. Number of milliseconds.
        /// </summary>
        int LinkRetrialPeriod
        {
            // Milliseconds; this is the period of the retrial, distinct from the link's retrial
            // delay.
            [Description("Link retrial period. Number of milliseconds.")]
            get;
            set;
        }
    }
}
