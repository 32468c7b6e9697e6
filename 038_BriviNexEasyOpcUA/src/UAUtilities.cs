using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Identification;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// A static class implementing general helper functions for OPC UA.
    /// </summary>
    [ComVisible(false)]
    public static class UAUtilities
    {
        /// <summary>
        /// The standard OPC UA namespace index.
        /// </summary>
        public const int OpcUANamespaceIndex = 0;

        /// <summary>
        /// The URI of the OPC UA namespace.
        /// </summary>
        public const string OpcUANamespaceUriString = @"http://opcfoundation.org/UA/";

        /// <summary>
        /// A read-only property returning a shared collection of node IDs for standard server properties.
        /// </summary>
        [NotNull]
        public static INamedValues StandardNamedValues
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<INamedValues>();

                // The table is built once, on first access, and the same instance is then shared
                // by every caller. Lazy's default mode keeps construction thread-safe.
                return LazyStandardNamedValues.Value;
            }
        }

        /// <summary>
        /// A summary method to validate whether a value represents a valid deadband.
        /// </summary>
        /// <param name="deadbandValue">The value to test.</param>
        /// <returns>True if the value is valid.</returns>
        [JetBrains.Annotations.Pure]
        [System.Diagnostics.Contracts.Pure]
        public static bool IsValidDeadbandValue(double deadbandValue)
        {
            // Negative values are rejected, as is positive infinity. NaN also fails, because every
            // comparison with NaN is false. Zero is accepted.
            return
                (deadbandValue >= 0.0)
                && (!double.IsPositiveInfinity(deadbandValue));
        }

        /// <summary>
        /// A summary method to validate whether a value represents a valid maximum age.
        /// </summary>
        /// <param name="maximumAge">The value to test.</param>
        /// <returns>True if the value is valid.</returns>
        [JetBrains.Annotations.Pure]
        [System.Diagnostics.Contracts.Pure]
        public static bool IsValidMaximumAge(double maximumAge)
        {
            // The age must fit into a non-negative int. For example, 2147483647.0 is accepted and
            // 2147483648.0 is rejected. The NaN test is listed explicitly, although the
            // comparisons would reject NaN anyway.
            return
                !double.IsNaN(maximumAge)
                && (0.0 <= maximumAge)
                && (maximumAge <= int.MaxValue);
        }

        /// <summary>
        /// A summary method to validate whether a value represents a valid namespace index.
        /// </summary>
        /// <param name="namespaceIndex">The value to test.</param>
        /// <returns>True if the value is valid.</returns>
        [JetBrains.Annotations.Pure]
        [System.Diagnostics.Contracts.Pure]
        public static bool IsValidNamespaceIndex(int namespaceIndex)
        {
            // The index must fit into an unsigned 16-bit value: 0 through 65535 inclusive.
            return
                (0 <= namespaceIndex)
                && !(namespaceIndex > ushort.MaxValue);
        }

        /// <summary>
        /// A method to test whether a value represents a valid sampling interval.
        /// </summary>
        /// <param name="samplingInterval">The value to test.</param>
        /// <returns>True if the value is valid.</returns>
        [JetBrains.Annotations.Pure]
        [System.Diagnostics.Contracts.Pure]
        public static bool IsValidSamplingInterval(int samplingInterval)
        {
            // Minus one is allowed in addition to zero and positive values; any value below -1 is
            // rejected.
            return samplingInterval >= -1;
        }

        /// <summary>
        /// A method to test whether a value represents a valid publishing interval.
        /// </summary>
        /// <param name="publishingInterval">The value to test.</param>
        /// <returns>True if the value is valid.</returns>
        [JetBrains.Annotations.Pure]
        [System.Diagnostics.Contracts.Pure]
        public static bool IsValidPublishingInterval(int publishingInterval)
        {
            // Zero is accepted; only negative values are rejected.
            return publishingInterval >= 0;
        }

        /// <summary>
        /// A method to test whether a value represents a valid (subscription) queue size.
        /// </summary>
        /// <param name="queueSize">The value to test.</param>
        /// <returns>True if the value is valid.</returns>
        [JetBrains.Annotations.Pure]
        [System.Diagnostics.Contracts.Pure]
        public static bool IsValidQueueSize(int queueSize)
        {
            // Zero is accepted; only negative values are rejected.
            return queueSize >= 0;
        }

        /// <summary>
        /// A method to test whether a date-time value represents a valid UA time.
        /// </summary>
        /// <param name="time">The value to test.</param>
        /// <returns>True if the value is valid.</returns>
        [JetBrains.Annotations.Pure]
        [System.Diagnostics.Contracts.Pure]
        public static bool IsValidTime(DateTime time)
        {
            // MinValue and MaxValue are accepted whatever their Kind, so they can act as sentinel
            // values. Every other value must be UTC.
            return (time == DateTime.MinValue) || (time == DateTime.MaxValue) || (time.Kind == DateTimeKind.Utc);
        }

        /// <summary>
        /// A method to test whether a date-time value represents a valid local time.
        /// </summary>
        /// <param name="time">The value to test.</param>
        /// <returns>True if the value is valid.</returns>
        [JetBrains.Annotations.Pure]
        [System.Diagnostics.Contracts.Pure]
        public static bool IsValidTimeLocal(DateTime time)
        {
            // MinValue and MaxValue are accepted whatever their Kind. Every other value must be
            // Local.
            return (time == DateTime.MinValue) || (time == DateTime.MaxValue) || (time.Kind == DateTimeKind.Local);
        }

        /// <summary>
        /// A method to test whether a date-time value represents a valid UA time, in a "weak" way (Unspecified is OK too).
        /// </summary>
        /// <param name="time">The value to test.</param>
        /// <returns>True if the value is valid.</returns>
        [JetBrains.Annotations.Pure]
        [System.Diagnostics.Contracts.Pure]
        public static bool IsValidTimeWeak(DateTime time)
        {
            // Unlike IsValidTime, this has no MinValue or MaxValue exemption. Only the Kind is
            // checked, and only Local is rejected.
            return (time.Kind == DateTimeKind.Unspecified) || (time.Kind == DateTimeKind.Utc);
        }

        /// <summary>
        /// A method to test whether a date-time value represents a valid local time, in a "weak" way (Unspecified is OK too).
        /// </summary>
        /// <param name="time">The value to test.</param>
        /// <returns>True if the value is valid.</returns>
        [JetBrains.Annotations.Pure]
        [System.Diagnostics.Contracts.Pure]
        public static bool IsValidTimeWeakLocal(DateTime time)
        {
            // Only the Kind is checked here, and only Utc is rejected.
            return (time.Kind == DateTimeKind.Unspecified) || (time.Kind == DateTimeKind.Local);
        }

        /// <summary>
        /// A function to validate a value as a valid UA maximum age, while throwing an exception if not.
        /// </summary>
        /// <param name="maximumAge">A value of the maximum age parameter.</param>
        /// <param name="paramName">Name of the parameter as indicated in the exception thrown in case the precondition
        /// is not met.</param>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [ContractAbbreviator]
        public static void ValidateMaximumAge(double maximumAge, [InvokerParameterName, NotNull] string paramName)
        {
            // Under ContractAbbreviator, the Code Contracts rewriter inlines these preconditions
            // into the calling method. The first line supplies the exception type and parameter
            // name used at run time; the second gives the static checker a plain precondition.
            Contract.Requires<ArgumentOutOfRangeException>(IsValidMaximumAge(maximumAge), paramName);
            Contract.Requires(IsValidMaximumAge(maximumAge));
        }

        /// <summary>
        /// A function to validate a value as a valid queue size, while throwing an exception if not.
        /// </summary>
        /// <param name="queueSize">A value of the queue size parameter.</param>
        /// <param name="paramName">Name of the parameter as indicated in the exception thrown in case the precondition
        /// is not met.</param>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [ContractAbbreviator]
        public static void ValidateQueueSize(int queueSize, [InvokerParameterName, NotNull] string paramName)
        {
            // The int argument is widened to double for this check.
            Contract.Requires<ArgumentOutOfRangeException>(IsValidMaximumAge(queueSize), paramName);
            Contract.Requires(IsValidQueueSize(queueSize));
        }

        /// <summary>
        /// A function to validate a value as a valid UA time, while throwing an exception if not.
        /// </summary>
        /// <param name="time">A value of the time parameter.</param>
        /// <param name="paramName">Name of the parameter as indicated in the exception thrown in case the precondition
        /// is not met.</param>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [ContractAbbreviator]
        public static void ValidateTime(DateTime time, [InvokerParameterName, NotNull] string paramName)
        {
            // The exception type is ArgumentException rather than ArgumentOutOfRangeException,
            // because a wrong DateTimeKind is not a range problem.
            Contract.Requires<ArgumentException>(IsValidTime(time), paramName);
            Contract.Requires(IsValidTime(time));
        }

        /// <summary>
        /// A function to validate a value as a valid local time, while throwing an exception if not.
        /// </summary>
        /// <param name="time">A value of the time parameter.</param>
        /// <param name="paramName">Name of the parameter as indicated in the exception thrown in case the precondition
        /// is not met.</param>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [ContractAbbreviator]
        public static void ValidateTimeLocal(DateTime time, [InvokerParameterName, NotNull] string paramName)
        {
            Contract.Requires<ArgumentException>(IsValidTimeLocal(time), paramName);
            Contract.Requires(IsValidTimeLocal(time));
        }

        /// <summary>
        /// A function to validate a value as a valid UA time, in a "weak" way, while throwing an exception if not.
        /// </summary>
        /// <param name="time">A value of the time parameter.</param>
        /// <param name="paramName">Name of the parameter as indicated in the exception thrown in case the precondition
        /// is not met.</param>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [ContractAbbreviator]
        public static void ValidateTimeWeak(DateTime time, [InvokerParameterName, NotNull] string paramName)
        {
            Contract.Requires<ArgumentException>(IsValidTimeWeak(time), paramName);
            Contract.Requires(IsValidTimeWeak(time));
        }

        /// <summary>
        /// A function to validate a value as a valid local time, in a "weak" way, while throwing an exception if not.
        /// </summary>
        /// <param name="time">A value of the time parameter.</param>
        /// <param name="paramName">Name of the parameter as indicated in the exception thrown in case the precondition
        /// is not met.</param>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [ContractAbbreviator]
        public static void ValidateTimeWeakLocal(DateTime time, [InvokerParameterName, NotNull] string paramName)
        {
            Contract.Requires<ArgumentException>(IsValidTimeWeakLocal(time), paramName);
            Contract.Requires(IsValidTimeWeakLocal(time));
        }

        /// <summary>
        /// A summary method to validate whether an unsigned integer value represents a valid integer part
        /// of an object ID. 
        /// </summary>
        /// <param name="integerId">The value to test.</param>
        /// <returns>True if the value is valid.</returns>
        [JetBrains.Annotations.Pure]
        [System.Diagnostics.Contracts.Pure]
        internal static bool IsValidIntegerId(uint integerId)
        {
            // Zero is the only value that is rejected; every other unsigned value is accepted.
            return integerId != 0;
        }

        /// <summary>
        /// Class invariant.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            // The invariant holds because the field is static readonly and is initialized where it
            // is declared.
            Contract.Invariant(LazyStandardNamedValues != null);
        }

        /// <summary>
        /// A helper method to create a standard collection of node IDs.
        /// </summary>
        [NotNull]
        private static BaseLib.Identification.INamedValues CreateStandardNamedValues()
        {
            ContractUtils.EnsuresNotNullResult<BaseLib.Identification.INamedValues>();

            var namedValues = new NamedValues();
            namedValues.Add("AccessLevel", NodeId.GetStandardId((uint)UAObjectTypeId.AccessLevel));
            namedValues.Add("AccessRestrictions", NodeId.GetStandardId((uint)UAObjectTypeId.AccessRestrictions));
            namedValues.Add("AggregateFunctions", NodeId.GetStandardId((uint)UAObjectTypeId.AggregateFunctions));
            namedValues.Add("AliasName", NodeId.GetStandardId((uint)UAObjectTypeId.AliasName));
            namedValues.Add("ArrayDimensions", NodeId.GetStandardId((uint)UAObjectTypeId.ArrayDimensions));
            namedValues.Add("BrowseDirection", NodeId.GetStandardId((uint)UAObjectTypeId.BrowseDirection));
            namedValues.Add("BrowseName", NodeId.GetStandardId((uint)UAObjectTypeId.BrowseName));
            namedValues.Add("ClientProcessingCapabilities", NodeId.GetStandardId((uint)UAObjectTypeId.ClientProcessingCapabilities));
            namedValues.Add("ConfigurationRevision", NodeId.GetStandardId((uint)UAObjectTypeId.ConfigurationRevision));
            namedValues.Add("ConfigurationVersions", NodeId.GetStandardId((uint)UAObjectTypeId.ConfigurationVersions));
            namedValues.Add("Contains", NodeId.GetStandardId((uint)UAObjectTypeId.Contains));
            namedValues.Add("Description", NodeId.GetStandardId((uint)UAObjectTypeId.Description));
            namedValues.Add("DisplayName", NodeId.GetStandardId((uint)UAObjectTypeId.DisplayName));
            namedValues.Add("EventNotifier", NodeId.GetStandardId((uint)UAObjectTypeId.EventNotifier));
            namedValues.Add("ExceptionDeviationFormat", NodeId.GetStandardId((uint)UAObjectTypeId.ExceptionDeviationFormat));
            namedValues.Add("ExecutableAttributes", NodeId.GetStandardId((uint)UAObjectTypeId.ExecutableAttributes));
            namedValues.Add("HasSubtype", NodeId.GetStandardId((uint)UAObjectTypeId.HasSubtype));
            namedValues.Add("InputArguments", NodeId.GetStandardId((uint)UAObjectTypeId.InputArguments));
            namedValues.Add("InverseName", NodeId.GetStandardId((uint)UAObjectTypeId.InverseName));
            namedValues.Add("IsAbstract", NodeId.GetStandardId((uint)UAObjectTypeId.IsAbstract));
            namedValues.Add("IsUpdateable", NodeId.GetStandardId((uint)UAObjectTypeId.IsUpdateable));
            namedValues.Add("IsForward", NodeId.GetStandardId((uint)UAObjectTypeId.IsForward));
            namedValues.Add("LocalTime", NodeId.GetStandardId((uint)UAObjectTypeId.LocalTime));
            namedValues.Add("Locale", NodeId.GetStandardId((uint)UAObjectTypeId.Locale));
            namedValues.Add("Locales", NodeId.GetStandardId((uint)UAObjectTypeId.Locales));
            namedValues.Add("LocaleId", NodeId.GetStandardId((uint)UAObjectTypeId.LocaleId));
            namedValues.Add("MaximumByteStringLength", NodeId.GetStandardId((uint)UAObjectTypeId.MaximumByteStringLength));
            namedValues.Add("MaximumStringLength", NodeId.GetStandardId((uint)UAObjectTypeId.MaximumStringLength));
            // Unlike the other entries, this identifier is computed from a neighbouring constant,
            // as one less than Server_ServerCapabilities, instead of being named directly.
            namedValues.Add("MaxClientSessions", NodeId.GetStandardId((uint)(UAObjectTypeId.Server_ServerCapabilities) - 1));
            namedValues.Add("MaxLocaleIdsPerSession", NodeId.GetStandardId((uint)UAObjectTypeId.MaxLocaleIdsPerSession));
            namedValues.Add("MinimumSamplingInterval", NodeId.GetStandardId((uint)UAObjectTypeId.MinimumSamplingInterval));
            namedValues.Add("MinimumSamplingIntervals", NodeId.GetStandardId((uint)UAObjectTypeId.MinimumSamplingIntervals));
            namedValues.Add("MethodDeclarationId", NodeId.GetStandardId((uint)UAObjectTypeId.MethodDeclarationId));
            namedValues.Add("ModelChangeStructureVersion", NodeId.GetStandardId((uint)UAObjectTypeId.ModelChangeStructureVersion));
            namedValues.Add("MultiStateDiscrete", NodeId.GetStandardId((uint)UAObjectTypeId.MultiStateDiscrete));
            // The key drops the "Type" suffix that the enum member carries.
            namedValues.Add("MultiStateValueDiscrete", NodeId.GetStandardId((uint)UAObjectTypeId.MultiStateValueDiscreteType));
            namedValues.Add("NamespaceArray", NodeId.GetStandardId((uint)UAObjectTypeId.NamespaceArray));
            // The key spells URI in capitals, while the enum member is NamespaceUri; lookups must
            // use the key exactly as written here.
            namedValues.Add("NamespaceURI", NodeId.GetStandardId((uint)UAObjectTypeId.NamespaceUri));
            namedValues.Add("NodeClass", NodeId.GetStandardId((uint)UAObjectTypeId.NodeClass));
            namedValues.Add("NodeId", NodeId.GetStandardId((uint)UAObjectTypeId.NodeId));
            namedValues.Add("OperationLimits", NodeId.GetStandardId((uint)UAObjectTypeId.OperationLimits));
            namedValues.Add("OutputArguments", NodeId.GetStandardId((uint)UAObjectTypeId.OutputArguments));
            namedValues.Add("ProductName", NodeId.GetStandardId((uint)UAObjectTypeId.ProductName));
            namedValues.Add("ProductUri", NodeId.GetStandardId((uint)UAObjectTypeId.ProductUri));
            namedValues.Add("ReferenceTypeId", NodeId.GetStandardId((uint)UAObjectTypeId.ReferenceTypeId));
            namedValues.Add("ServerArray", NodeId.GetStandardId((uint)UAObjectTypeId.ServerArray));
            namedValues.Add("ServerCapabilities", NodeId.GetStandardId((uint)UAObjectTypeId.ServerCapabilities));
            namedValues.Add("ServerDiagnostics", NodeId.GetStandardId((uint)UAObjectTypeId.ServerDiagnostics));
            namedValues.Add("ServerRedundancy", NodeId.GetStandardId((uint)UAObjectTypeId.ServerRedundancy));
            namedValues.Add("ServerStatus", NodeId.GetStandardId((uint)UAObjectTypeId.ServerStatus));
            namedValues.Add("ServerStatusCurrentTime", NodeId.GetStandardId((uint)UAObjectTypeId.ServerStatus_CurrentTime));
            // The key does not match the enum member's name. Lookups go through the key
            // "ServerStatusState".
            namedValues.Add("ServerStatusState", NodeId.GetStandardId((uint)UAObjectTypeId.StateZero));
            namedValues.Add("ServerTimestamp", NodeId.GetStandardId((uint)UAObjectTypeId.ServerTimestamp));
            namedValues.Add("ServerType", NodeId.GetStandardId((uint)UAObjectTypeId.ServerType));
            namedValues.Add("ServiceFault", NodeId.GetStandardId((uint)UAObjectTypeId.ServiceFault));
            namedValues.Add("SourceTimestamp", NodeId.GetStandardId((uint)UAObjectTypeId.SourceTimestamp));
            namedValues.Add("StartTime", NodeId.GetStandardId((uint)UAObjectTypeId.StartTime));
            namedValues.Add("State", NodeId.GetStandardId((uint)UAObjectTypeId.State));
            namedValues.Add("StatusCode", NodeId.GetStandardId((uint)UAObjectTypeId.StatusCode));
            namedValues.Add("Symmetric", NodeId.GetStandardId((uint)UAObjectTypeId.Symmetric));
            namedValues.Add("Syncset", NodeId.GetStandardId((uint)UAObjectTypeId.Syncset));
            namedValues.Add("TimeFirstChange", NodeId.GetStandardId((uint)UAObjectTypeId.TimeFirstChange));
            namedValues.Add("TimezoneDatum", NodeId.GetStandardId((uint)UAObjectTypeId.TimezoneDatum));
            namedValues.Add("TimeZone", NodeId.GetStandardId((uint)UAObjectTypeId.TimeZone));
            namedValues.Add("TranslationId", NodeId.GetStandardId((uint)UAObjectTypeId.TranslationId));
            namedValues.Add("TrueState", NodeId.GetStandardId((uint)UAObjectTypeId.TrueState));
            namedValues.Add("UserAccessLevel", NodeId.GetStandardId((uint)UAObjectTypeId.UserAccessLevel));
            namedValues.Add("UserExecutable", NodeId.GetStandardId((uint)UAObjectTypeId.UserExecutable));
            namedValues.Add("UserWriteMask", NodeId.GetStandardId((uint)UAObjectTypeId.UserWriteMask));
            namedValues.Add("Value", NodeId.GetStandardId((uint)UAObjectTypeId.Value));
            namedValues.Add("ValuePrecision", NodeId.GetStandardId((uint)UAObjectTypeId.ValuePrecision));
            namedValues.Add("VendorServerInfo", NodeId.GetStandardId((uint)UAObjectTypeId.VendorServerInfo));
            namedValues.Add("WriteMask", NodeId.GetStandardId((uint)UAObjectTypeId.WriteMask));
            namedValues.Add("XmlSchema", NodeId.GetStandardId((uint)UAObjectTypeId.XmlSchema));

            // The table is built only through the Lazy field below, so this method runs at most
            // once per process.
            return namedValues;
        }

        // Private fields

        [NotNull]
        private static readonly System.Lazy<INamedValues> LazyStandardNamedValues =
            new System.Lazy<INamedValues>(CreateStandardNamedValues);
    }
}
