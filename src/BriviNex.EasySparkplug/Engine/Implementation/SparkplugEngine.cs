using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.EasySparkplug.Engine.Implementation
{
    /// <summary>
    /// A static class that provides engine-related helper methods.
    /// </summary>
    internal static class SparkplugEngine
    {
        /// <summary>
        /// Creates a new exception used to indicate inherently invalid Sparkplug application state, such as not
        /// calling Start.
        /// </summary>
        [MustUseReturnValue]
        [NotNull]
        public static SparkplugEngineException CreateApplicationNotStartedException()
        {
            // Codes are grouped by range: 1 and 2 for SDK exceptions, 1001 to 1003 for systems,
            // 2001 to 2003 for connection state, 3001 to 3010 for producers and metrics, 4001 and
            // 4002 for edge nodes and devices, and 6001 for the application. Applications may
            // switch on these numbers, so the values must not change or be reused.
            return new SparkplugEngineException(6001, "The Sparkplug application is not started.");
        }

        /// <summary>
        /// Creates a new exception used to indicate that the application is offline.
        /// </summary>
        [MustUseReturnValue]
        [NotNull]
        public static SparkplugEngineException CreateApplicationOfflineException()
        {
            return new SparkplugEngineException(3002, "The Sparkplug application is offline.");
        }

        /// <summary>
        /// Creates a new exception used to indicate that the Sparkplug component is not connected.
        /// </summary>
        [MustUseReturnValue]
        [NotNull]
        public static SparkplugEngineException CreateComponentNotConnectedException()
        {
            // AddDetail returns the base exception type, so the cast back is needed to return this
            // type.
            return (SparkplugEngineException)new SparkplugEngineException(2001, "The Sparkplug component is not connected.")
                .AddDetail("In Sparkplug consumers, it could be because the host application is not started.");
        }

        /// <summary>
        /// Creates a new exception used to indicate that the Sparkplug component has disconnected.
        /// </summary>
        [MustUseReturnValue]
        [NotNull]
        public static SparkplugEngineException CreateComponentDisconnectedException([NotNull] string reasonDisplayName)
        {
            // The display name is put into the message as it is; a null value just leaves the
            // reason empty.
            return new SparkplugEngineException(2002, "The Sparkplug component has disconnected. Reason: " + reasonDisplayName + ".");
        }

        /// <summary>
        /// Creates a new exception used to indicate that the Sparkplug component is disconnecting, or it has been disconnected.
        /// </summary>
        [MustUseReturnValue]
        [NotNull]
        public static SparkplugEngineException CreateComponentDisconnectedOrDisconnectingException([CanBeNull] Exception innerException)
        {
            return new SparkplugEngineException(2003, "The Sparkplug component is disconnecting, or it has disconnected.", innerException);
        }

        /// <summary>
        /// Creates a new exception used to indicate a problem connecting to a Custom Data Source.
        /// </summary>
        [MustUseReturnValue]
        [NotNull]
        public static SparkplugEngineException CreateCustomDataSourceConnectionFailureException([NotNull] string message)
        {
            // Only this factory checks its message for null here; the others build their own
            // message text.
            return new SparkplugEngineException(3003, Check.PassThroughNonNull(message, nameof(message)));
        }

        /// <summary>
        /// Creates a new exception used to indicate that a Sparkplug device with the given ID is not found.
        /// </summary>
        [MustUseReturnValue]
        [NotNull]
        public static SparkplugEngineException CreateDeviceNotFoundException([NotNull] string deviceId)
        {
            return new SparkplugEngineException(4002, "Sparkplug device \"" + deviceId + "\" not found.");
        }

        /// <summary>
        /// Creates a new exception used to indicate that the Sparkplug edge node is not started.
        /// </summary>
        [MustUseReturnValue]
        [NotNull]
        public static SparkplugEngineException CreateEdgeNodeNotStartedException()
        {
            return new SparkplugEngineException(4001, "The Sparkplug edge node is not started.");
        }

        /// <summary>
        /// Creates a new exception used to indicate that the Sparkplug edge node is performing a rebirth function,
        /// and data messages are paused.
        /// </summary>
        [MustUseReturnValue]
        [NotNull]
        public static SparkplugEngineException CreateEdgeNodePerformingRebirthException()
        {
            // This error is used while a rebirth pauses data messages, so callers can retry after
            // the rebirth ends.
            return new SparkplugEngineException(3010, "Sending data messages is paused because the Sparkplug edge node is performing a rebirth.");
        }

        /// <summary>
        /// Creates a new exception used to indicate a Sparkplug SDK problem.
        /// </summary>
        [MustUseReturnValue]
        [NotNull]
        public static SparkplugEngineException CreateExceptionFromSdkException([NotNull] string name,
            [NotNull] Exception innerException)
        {
            // The inner exception's error Id and the first line of its message are combined with
            // the name, so the message stays on one line even if the SDK message has several.
            string errorId = innerException.GetErrorId();
            // A null SDK message gives a null first line, which the concatenation turns into empty
            // text.
            string firstLine = innerException.Message?.FirstLine();
            return new SparkplugEngineException(1,
                "Sparkplug SDK error (" + errorId + ") in '" + name + "'. " + firstLine, innerException);
        }

        /// <summary>
        /// Creates a new exception used to indicate that a metric with the given name is not found.
        /// </summary>
        [MustUseReturnValue]
        [NotNull]
        public static SparkplugEngineException CreateMetricNotFoundException([NotNull] string metricName)
        {
            return new SparkplugEngineException(3004, "Sparkplug metric \"" + metricName + "\" not found.");
        }

        /// <summary>
        /// Creates a new exception used to indicate that the designated metric is not readable.
        /// </summary>
        [MustUseReturnValue]
        [NotNull]
        public static SparkplugEngineException CreateMetricNotReadableException([NotNull] string metricName)
        {
            return new SparkplugEngineException(3005, "Attempt to read from Sparkplug metric \"" + metricName + "\" that is not readable.");
        }

        /// <summary>
        /// Creates a new exception used to indicate that the designated metric is not writable.
        /// </summary>
        [MustUseReturnValue]
        [NotNull]
        public static SparkplugEngineException CreateMetricNotWritableException([NotNull] string metricName)
        {
            return new SparkplugEngineException(3006, "Attempt to write to Sparkplug metric \"" + metricName + "\" that is not writable.");
        }

        /// <summary>
        /// Creates a new exception used to indicate that the Sparkplug metric cannot write, for a generic reason.
        /// </summary>
        [MustUseReturnValue]
        [NotNull]
        public static SparkplugEngineException CreateMetricWriteFailureException([NotNull] string metricName)
        {
            return new SparkplugEngineException(3009, "Generic failure writing to Sparkplug metric \"" + metricName + "\".");
        }

        /// <summary>
        /// Creates a new exception used to indicate that the Sparkplug producer is offline.
        /// </summary>
        [MustUseReturnValue]
        [NotNull]
        public static SparkplugEngineException CreateProducerOfflineException()
        {
            return new SparkplugEngineException(3001, "The Sparkplug producer is offline.");
        }

        /// <summary>
        /// Creates a new exception used to indicate a connection descriptor mismatch when a system is returned from a given ID.
        /// </summary>
        [MustUseReturnValue]
        [NotNull]
        public static SparkplugEngineException CreateSystemConnectionDescriptorMismatchException(
            [NotNull] string systemId)
        {
            return new SparkplugEngineException(1003,
                "Found Sparkplug system with system ID \"" + systemId + "\", but the connection descriptor of the system is different from the requested connection descriptor.");
        }

        /// <summary>
        /// Creates a new exception used to indicate that a Sparkplug system with the specified connection descriptor is not found.
        /// </summary>
        [MustUseReturnValue]
        [NotNull]
        public static SparkplugEngineException CreateSystemNotFoundByConnectionDescriptorException(
            [NotNull] SparkplugConnectionDescriptor connectionDescriptor, SparkplugVersions sparkplugVersion)
        {
            // The version is part of the message because a system is looked up by descriptor and
            // version together.
            return new SparkplugEngineException(1002,
                $"Sparkplug system with connection descriptor \"{connectionDescriptor}\" and Sparkplug version '{sparkplugVersion}' not found" +
                " in Sparkplug infrastructure, and auto-creation of systems is not enabled.");
        }

        /// <summary>
        /// Creates a new exception used to indicate that a Sparkplug system with given ID is not found.
        /// </summary>
        [MustUseReturnValue]
        [NotNull]
        public static SparkplugEngineException CreateSystemNotFoundBySystemIdException([NotNull] string systemId)
        {
            return new SparkplugEngineException(1001,
                "Sparkplug system with system ID \"" + systemId + "\" not found in Sparkplug infrastructure, and auto-creation of systems is not enabled.");
        }

        /// <summary>
        /// Creates a new exception used to indicate an unhandled (and previously unknown) Sparkplug SDK exception.
        /// </summary>
        [MustUseReturnValue]
        [NotNull]
        public static SparkplugEngineException CreateUnexpectedSdkExceptionException([NotNull] Exception innerException)
        {
            // Code 2 marks SDK exceptions that were not mapped to a specific code; the type name
            // in the message helps to tell them apart.
            return new SparkplugEngineException(2,
                $"UNEXPECTED SPARKPLUG SDK EXCEPTION ({innerException.GetType()}).", innerException);
        }

        /// <summary>
        /// Creates a new exception used to indicate a data type mismatch when writing to the metric.
        /// </summary>
        [MustUseReturnValue]
        [NotNull]
        public static SparkplugEngineException CreateWriteDataTypeMismatchException([NotNull] string metricName,
            SparkplugDataType writeDataType, SparkplugDataType metricDataType)
        {
            return new SparkplugEngineException(3008,
                $"Data type mismatch writing '{writeDataType}' to Sparkplug metric \"{metricName}\" with data type '{metricDataType}'.");
        }

        /// <summary>
        /// Creates a new exception used to indicate that an attempt has been made to write historical data.
        /// </summary>
        [MustUseReturnValue]
        [NotNull]
        public static SparkplugEngineException CreateWriteHistoricalDataException([NotNull] string metricName)
        {
            return new SparkplugEngineException(3007, "Attempt to write historical data to Sparkplug metric \"" + metricName + "\".");
        }
    }
}
