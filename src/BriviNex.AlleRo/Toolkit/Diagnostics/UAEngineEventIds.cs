namespace BriviNex.EasyOpc.UA.Toolkit.Diagnostics
{
    /// <summary>
    /// Event IDs in a <see cref="UAEngineBase"/> component.
    /// </summary>
    /// <remarks>
    /// The value 2000 is reserved for EasyOPC TraceSource operation.
    /// </remarks>
    internal static class UAEngineEventIds
    {
        /// <summary>
        /// Event ID: Engine internal error.
        /// </summary>
        public const int EngineInternalError = 1;

        /// <summary>
        /// Event ID: Engine internal warning.
        /// </summary>
        public const int EngineInternalWarning = 2;

        /// <summary>
        /// Event ID: Client connecting.
        /// </summary>
        public const int EngineConnecting = 101;

        /// <summary>
        /// Event ID: Client connection failure.
        /// </summary>
        public const int EngineConnectFailure = 102;

        /// <summary>
        /// Event ID: Client connection success.
        /// </summary>
        public const int EngineConnectSuccess = 103;

        /// <summary>
        /// Event ID: Client disconnecting.
        /// </summary>
        public const int EngineDisconnecting = 104;

        /// <summary>
        /// Event ID: Client disconnected.
        /// </summary>
        public const int EngineDisconnected = 105;

        /// <summary>
        /// Event ID: Client reconnection plan.
        /// </summary>
        public const int EngineReconnectionPlan = 106;

        /// <summary>
        /// Event ID: Client connection failure details.
        /// </summary>
        public const int EngineConnectFailureDetails = 107;

        /// <summary>
        /// Event ID: Client application information.
        /// </summary>
        public const int EngineApplicationInfo = 111;

        /// <summary>
        /// Event ID: Configuration: Multiple occurrences of the same section.
        /// </summary>
        public const int ConfigurationSectionErrors = 121;

        /// <summary>
        /// Event ID: Configuration: Cast failure.
        /// </summary>
        public const int ConfigurationCastFailure = 122;
    }
}
