using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.OperationModel;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.Toolkit
{
    /// <summary>
    /// Client part of accessing the UA server.
    /// </summary>
    [SecuritySafeCritical]
    internal partial class UAClientEngine : UAClientEngineBase
    {
        /// <summary>
        /// Converts a value to a specific type.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <param name="targetType">Target type.</param>
        /// <param name="convertedValue">[out] Converted value.</param>
        /// <returns>Null if conversion was successful, exception otherwise.</returns>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters",
            MessageId = "2#")]
        [SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate")]
        public static Exception ConvertValue([CanBeNull] object value, [NotNull] Type targetType,
            [CanBeNull] out object convertedValue)
        {
            // A null targetType fails here, before TypeDescriptor is asked for a converter.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(targetType, "targetType"); // Contract

            // Get an instance of the TypeConverter
            // Hint: value == null implies that this code does nothing
            var converter = TypeDescriptor.GetConverter(targetType);
            // Try to convert
            try
            {
                // Hint: In ConvertValue, null converter is not a problem
                convertedValue = converter.ConvertFrom(value);
                // A null return means success; callers test the returned exception rather than
                // catching one, so conversion failures never propagate as thrown exceptions.
                return null; // No exception
            }
            catch (Exception exception)
            {
                // The out parameter must be assigned on every path; null is reported alongside the
                // exception so callers never read a partially converted value.
                convertedValue = null; // Could have been modified during exception
                // Every exception from the converter is captured and returned, including
                // unsupported conversions and format errors, so the caller decides how to report
                // it.
                return exception;
            }
        }

        /// <summary>
        /// Creates a AddressSpace-specific <see cref="UACallServiceException"/> based on the SDK-specific exception.
        /// </summary>
        /// <param name="sdkServiceResult">SDK-specific ServiceResult.</param>
        /// <returns>Newly created exception, or null if the exception could not be created.</returns>
        [CanBeNull]
        public static UACallServiceException CreateCallServiceException([NotNull] ServiceResult sdkServiceResult)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(sdkServiceResult, "sdkServiceResult"); // Contract

            // Both factory methods derive the status code the same way, so call and service
            // exceptions built from the same result carry the same code.
            StatusCode statusCode = GetStatusCodeForException(sdkServiceResult);
            // Always returns a new exception here, although the signature allows null.
            return new UACallServiceException(statusCode);
        }

        /// <summary>
        /// Creates a AddressSpace-specific <see cref="UAServiceException"/> based on the SDK-specific exception.
        /// </summary>
        /// <param name="sdkServiceResult">SDK-specific ServiceResult.</param>
        /// <returns>Newly created exception, or null if the exception could not be created.</returns>
        [CanBeNull]
        public static UAServiceException CreateServiceException([NotNull] ServiceResult sdkServiceResult)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(sdkServiceResult, "sdkServiceResult"); // Contract

            StatusCode statusCode = GetStatusCodeForException(sdkServiceResult);
            // The status code is the only part of the service result that is carried into the
            // exception.
            return new UAServiceException(statusCode);
        }

        /// <summary>
        /// Determines if a ServiceResult is a "result" (or presence of SUCCESS severity bit)
        /// </summary>
        /// <param name="sdkServiceResult">SDK-specific ServiceResult.</param>
        /// <returns>True is the value indicates either "result" or "success".</returns>
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        public static bool IsGoodServiceResult([NotNull] ServiceResult sdkServiceResult)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(sdkServiceResult, "sdkServiceResult"); // Contract

            // Only the severity of the result is tested; a good result with an uncertain or
            // informational subcode still counts as good.
            bool isGood = ServiceResult.IsGood(sdkServiceResult);
            return isGood;
        }

        /// <summary>
        /// Uninstall the application.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public void UninstallApplication()
        {
        }

        /// <summary>
        /// Attempts to obtain a double value and convert to an exception if fails.
        /// </summary>
        /// <param name="attributeDataResult">Result of a data access of an Attribute.</param>
        /// <param name="doubleValue">[out] The double value.</param>
        /// <returns>Exception if conversion failed, null if it succeeded.</returns>
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        [CanBeNull]
        internal static Exception ObtainDouble(
            [NotNull] UAAttributeDataResult attributeDataResult,
            out double doubleValue)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(attributeDataResult, "attributeDataResult"); // Contract

            object convertedValue;
            // The raw attribute value goes through the type converter for double, so a value is
            // only accepted when that converter can produce a double from its type.
            var exception = ConvertValue(attributeDataResult.Value, typeof (double), out convertedValue);

            if (exception != null)
            {
                // The out value is zero whenever an exception is returned; callers must check the
                // exception before using it.
                doubleValue = default(double); // Keep the compiler happy
                return exception;
            }

            // Hint: convertedValue == null is not expected
            doubleValue = (double) convertedValue;
            return null; // No exception
        }

        /// <summary>
        /// Attempts to obtain an integer number value and convert to an exception if fails.
        /// </summary>
        /// <param name="attributeDataResult">Result of a data access of an Attribute.</param>
        /// <param name="int32Value">[out] The integer value.</param>
        /// <returns>Exception if conversion failed, null if it succeeded.</returns>
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        [CanBeNull]
        internal static Exception ObtainInt32(
            [NotNull] UAAttributeDataResult attributeDataResult,
            out int int32Value)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(attributeDataResult, "attributeDataResult"); // Contract

            object convertedValue;
            // Conversion goes through the converter for int; a value outside the Int32 range comes
            // back as the returned exception rather than being truncated.
            var exception = ConvertValue(attributeDataResult.Value, typeof (int), out convertedValue);

            if (exception != null)
            {
                int32Value = default(int); // Keep the compiler happy
                return exception;
            }

            // Hint: convertedValue == null is not expected
            int32Value = (int) convertedValue;
            return null; // No exception
        }

        /// <summary>
        /// Attempts to obtain an ServerState typed value and convert to an exception if fails.
        /// </summary>
        /// <param name="attributeDataResult">Result of a data access of an Attribute.</param>
        /// <param name="serverState">[out] Resulting OPC UA ServerState type value.</param>
        /// <returns>Exception if conversion failed, null if it succeeded.</returns>
        [CanBeNull]
        internal static Exception ObtainUAServerState(
            [NotNull] UAAttributeDataResult attributeDataResult,
            out UAServerState serverState)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(attributeDataResult, "attributeDataResult"); // Contract

            object convertedValue;
            // The value is converted to the stack's ServerState type first and only then wrapped,
            // so the toolkit type never sees an unconverted value.
            var exception = ConvertValue(attributeDataResult.Value, typeof (Opc.Ua.ServerState), out convertedValue);

            if (exception != null)
            {
                serverState = default(UAServerState); // Keep the compiler happy
                return exception;
            }

            // Hint: convertedValue == null is not expected
            serverState = new UAServerState((Opc.Ua.ServerState) convertedValue);
            return null; // No exception
        }

        /// <summary>
        /// Attempts to obtain an integer number value and convert to an exception if fails.
        /// </summary>
        /// <param name="attributeDataResult">Result of a data access of an Attribute.</param>
        /// <param name="int64Value">[out] The integer value.</param>
        /// <returns>Exception if conversion failed, null if it succeeded.</returns>
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        [CanBeNull]
        internal static Exception ObtainInt64(
            [NotNull] UAAttributeDataResult attributeDataResult,
            out long int64Value)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(attributeDataResult, "attributeDataResult"); // Contract

            object convertedValue;
            // Same pattern as the Int32 case, but targeting long, so larger integer values are
            // accepted.
            var exception = ConvertValue(attributeDataResult.Value, typeof (long), out convertedValue);

            if (exception != null)
            {
                int64Value = default(long); // Keep the compiler happy
                return exception;
            }

            // Hint: convertedValue == null is not expected
            int64Value = (long) convertedValue;
            return null; // No exception
        }
    }
}
