namespace BriviNex.EasyOpc.Implementation.NetApi
{
    /// <summary>
    /// The state of an OPC server as the OPC .NET API layer recognizes it.
    /// </summary>
    internal enum NetApiOpcServerState
    {
        /// <summary>The state has not been recognized yet.</summary>
        Unrecognized = 0,

        /// <summary>Getting the state failed with an exception.</summary>
        Exception,

        /// <summary>The server reported an unknown state.</summary>
        Unknown,

        /// <summary>The server reported a state value not defined by the specification.</summary>
        UnexpectedValue,

        /// <summary>The server is running.</summary>
        Running,

        /// <summary>The server has failed.</summary>
        Failed,

        /// <summary>The server has no configuration.</summary>
        NoConfig,

        /// <summary>The server is suspended.</summary>
        Suspended,

        /// <summary>The server is in test mode.</summary>
        Test,

        /// <summary>The server has a communication fault.</summary>
        CommFault,

        /// <summary>The server is shutting down.</summary>
        Shutdown,
    }
}
