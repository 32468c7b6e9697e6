namespace BriviNex.EasySparkplug.Engine
{
    /// <summary>
    /// Defines error codes for use with the <see cref="SparkplugEngineException"/> exception.
    /// </summary>
    public static class SparkplugEngineErrorCodes
    {
        #region Common Errors (0-999)

        /// <summary>
        /// Exception from the Sparkplug .NET SDK (error code 1).
        /// </summary>
        public const int ExceptionFromSdk = 1;

        /// <summary>
        /// Unexpected exception from the Sparkplug .NET SDK (error code 2).
        /// </summary>
        public const int UnexpectedSdkException = 2;

        #endregion

        #region Methods for Component (1xxx-1999)
        /// <summary>
        /// System not found by SystemId (error code 1001).
        /// </summary>
        public const int SystemNotFoundBySystemId = 1001;

        /// <summary>
        /// System not found by SystemConnectionDescriptor (error code 1002).
        /// </summary>
        public const int SystemNotFoundByConnectionDescriptor = 1002;

        /// <summary>
        /// The descriptor of an existing system does not match the one in SystemConnectionDescriptor (error code 1003).
        /// </summary>
        public const int SystemConnectionDescriptorMismatch = 1003;

        #endregion

        #region Methods for Data Access (connection) (2xxx-2999)

        /// <summary>
        /// Subscription attempt has failed because the component is not connected (error code 2001).
        /// </summary>
        public const int ComponentNotConnected = 2001;

        /// <summary>
        /// Component has been disconnected (error code 2002).
        /// </summary>
        public const int ComponentDisconnected = 2002;

        /// <summary>
        /// Component is disconnected or disconnecting (error code 2003).
        /// </summary>
        public const int ComponentDisconnectedOrDisconnecting = 2003;

        #endregion

        #region Methods for Data Access (read, write) (3xxx-3999)

        /// <summary>
        /// The Sparkplug Edge Node is marked as offline. (Error code 3001.)
        /// </summary>
        public const int ProducerOffline = 3001;

        /// <summary>
        /// The Sparkplug host application is marked as offline. (Error code 3002.)
        /// </summary>
        public const int ApplicationOffline = 3002;

        /// <summary>
        /// Custom data source connection failure (error code 3003).
        /// </summary>
        public const int CustomDataSourceConnectionFailure = 3003;

        /// <summary>
        /// Metric not found in the metric list (error code 3004).
        /// </summary>
        public const int MetricNotFound = 3004;

        /// <summary>
        /// Metric not readable (error code 3005).
        /// </summary>
        public const int MetricNotReadable = 3005;

        /// <summary>
        /// Metric not writable (error code 3006).
        /// </summary>
        public const int MetricNotWritable = 3006;

        /// <summary>
        /// Attempted to write data to a control metric of a historical origin (error code 3007).
        /// </summary>
        public const int WriteHistoricalData = 3007;

        /// <summary>
        /// Data type mismatch (error code 3008).
        /// </summary>
        public const int WriteDataTypeMismatch = 3008;

        /// <summary>
        /// Write failure (error code 3009).
        /// </summary>
        /// <remarks>
        /// Generic error indicating that the write operation has failed.
        /// </remarks>
        public const int MetricWriteFailure = 3009;

        /// <summary>
        /// Designated edge node is currently performing a rebirth procedure, "busy" (error code 3010).
        /// </summary>
        public const int EdgeNodePerformingRebirth = 3010;

        #endregion

        #region Other Operations (4xxx-4999)

        /// <summary>
        /// Attempt to start publishing data when the Sparkplug Edge Node has not started. (Error code 4001.)
        /// </summary>
        public const int EdgeNodeNotStarted = 4001;

        /// <summary>
        /// Device not found in the Edge Node device list (error code 4002).
        /// </summary>
        public const int DeviceNotFound = 4002;

        #endregion

        #region Methods for Application (6xxx-6999)
        /// <summary>
        /// Sparkplug host application is in an incompatible state for a write operation. (Error code 6001.)
        /// </summary>
        public const int ApplicationNotStarted = 6001;

        #endregion

    }
}
