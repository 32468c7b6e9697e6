/*
 * Pulls typed values out of attribute data results and runs the engine's discovery operations,
 * reporting failures as returned exceptions rather than thrown ones. The typed Obtain helpers form
 * a chain: ObtainValue surfaces a stored exception or a bad status, ObtainNonNullValue adds a null
 * check, and each typed helper adds a runtime type check. Each helper sets its out value to a
 * default before anything else, so the value is meaningful only when null is returned. The
 * discovery methods share one sequence: an optional early exit for empty input, ExternalConnect,
 * then work under the Serialize lock that first checks EngineException and then hands off to a
 * fresh UAHostSession or UADiscovery wired to this engine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using Opc.Ua;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Browsing;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Subscribing;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;
using BriviNex.EasyOpc.UA.Toolkit.Sdk;
using BriviNex.EasyOpc.UA.Toolkit.Utilities;

namespace BriviNex.EasyOpc.UA.Toolkit.Client
{
    /// <summary>
    /// A client-side OPC UA engine.
    /// </summary>
    internal class UAClientEngine : UAClientEngineBase
    {
        // ----------------------------------------------------------------------------------------
        // Constructor
        // ----------------------------------------------------------------------------------------

        /// <summary>
        /// Default constructor.
        /// </summary>
        public UAClientEngine()
            : this(BaseLib.Internal.NullServiceProvider.Instance)
        { }

        /// <summary>
        /// Constructor for internal use.
        /// </summary>
        /// <param name="serviceProvider">An object providing services in the current context</param>
        public UAClientEngine([NotNull] IServiceProvider serviceProvider)
            : base(Check.PassThroughNonNull(serviceProvider, nameof(serviceProvider)))
        { }

        // ----------------------------------------------------------------------------------------
        // Methods
        // ----------------------------------------------------------------------------------------

        /// <summary>
        /// Obtain a non-null string array from the attribute data result.
        /// </summary>
        [CanBeNull]
        internal static Exception ObtainArrayOfString([NotNull] UAAttributeDataResult attributeDataResult,
            [CanBeNull] [ItemCanBeNull] out string[] arrayOfStringValue)
        {
            // Reset first so that every early return below leaves the out value null. Callers must
            // test the returned exception before reading the array.
            arrayOfStringValue = null;
            var exception = ObtainNonNullValue(attributeDataResult, out var value);
            if (exception != null)
                return exception;
            // Only a value whose runtime type is string[] passes. The elements themselves are not
            // checked, so an individual entry may be null. The error carries the actual runtime
            // type.
            if (!(value is string[] stringArray))
                return UAEngineException.Create(UACoreErrorCodes.ExpectedArrayOfString, null, value.GetType());
            arrayOfStringValue = stringArray;
            return null;
        }

        /// <summary>
        /// Obtain a non-null date/time value from the attribute data result.
        /// </summary>
        [CanBeNull]
        internal static Exception ObtainDateTime([NotNull] UAAttributeDataResult attributeDataResult, out DateTime dateTimeValue)
        {
            // On any failure the caller receives default(DateTime), which cannot be told apart
            // from a real value without checking the returned exception.
            dateTimeValue = default;
            var exception = ObtainNonNullValue(attributeDataResult, out var value);
            if (exception != null)
                return exception;
            DateTime dateTime;
            // There is no conversion here. A value of any other type, such as a string holding a
            // date, is rejected with ExpectedDouble's counterpart ExpectedDateTime.
            if (value is DateTime value2)
                dateTime = value2;
            else
                return UAEngineException.Create(UACoreErrorCodes.ExpectedDateTime, null, value.GetType());
            dateTimeValue = dateTime;
            return null;
        }

        /// <summary>
        /// Obtain a non-null double value from the attribute data result.
        /// </summary>
        [CanBeNull]
        internal static Exception ObtainDouble([NotNull] UAAttributeDataResult attributeDataResult, out double doubleValue)
        {
            doubleValue = 0d;
            var exception = ObtainNonNullValue(attributeDataResult, out var value);
            if (exception != null)
                return exception;
            double value2;
            // The type test is exact and does not widen. For example, a boxed int 5 or a boxed
            // float fails this check and produces ExpectedDouble instead of 5.0.
            if (value is double)
                value2 = (double)value;
            else
                return UAEngineException.Create(UACoreErrorCodes.ExpectedDouble, null, value.GetType());
            doubleValue = value2;
            return null;
        }

        /// <summary>
        /// Obtain a non-null int32 value from the attribute data result.
        /// </summary>
        [CanBeNull]
        internal static Exception ObtainInt32([NotNull] UAAttributeDataResult attributeDataResult, out int int32Value)
        {
            int32Value = 0;
            var exception = ObtainNonNullValue(attributeDataResult, out var value);
            if (exception != null)
                return exception;
            int value2;
            // Only a boxed Int32 passes. Boxed Int16, UInt32 or Int64 values are rejected rather
            // than converted.
            if (value is Int32)
                value2 = (Int32)value;
            else
                return UAEngineException.Create(UACoreErrorCodes.ExpectedInt32, null, value.GetType());
            int32Value = value2;
            return null;
        }

        /// <summary>
        /// Obtain a non-null value from the attribute data result.
        /// </summary>
        [CanBeNull]
        internal static Exception ObtainNonNullValue([NotNull] UAAttributeDataResult attributeDataResult, [CanBeNull] out object value)
        {
            // This is the base of every typed helper in this class. Because null is turned into
            // ExpectedValue here, the value.GetType() calls in those helpers never receive null.
            value = null;
            var exception = ObtainValue(attributeDataResult, out var tempValue);
            if (exception != null)
                return exception;
            // A good read whose value is null still counts as a failure at this level. Callers
            // that accept null should use ObtainValue directly.
            if (tempValue == null)
                return UAEngineException.Create(UACoreErrorCodes.ExpectedValue);
            value = tempValue;
            return null;
        }

        /// <summary>
        /// Obtain a non-null int64 value from the attribute data result.
        /// </summary>
        [CanBeNull]
        internal static Exception ObtainInt64([NotNull] UAAttributeDataResult attributeDataResult, out long int64Value)
        {
            int64Value = 0L;
            var exception = ObtainNonNullValue(attributeDataResult, out var value);
            if (exception != null)
                return exception;
            long value2;
            // Exact match again: a boxed Int32 is not promoted to Int64 and yields ExpectedInt64.
            if (value is Int64)
                value2 = (Int64)value;
            else
                return UAEngineException.Create(UACoreErrorCodes.ExpectedInt64, null, value.GetType());
            int64Value = value2;
            return null;
        }

        /// <summary>
        /// Obtain a non-null structure value from the attribute data result.
        /// </summary>
        [CanBeNull]
        internal static Exception ObtainStructure<TValue>([NotNull] UAAttributeDataResult attributeDataResult, [CanBeNull] out TValue structureValue)
            where TValue : class
        {
            structureValue = default;
            var exception = ObtainNonNullValue(attributeDataResult, out var value);
            if (exception != null)
                return exception;
            // The test accepts TValue or any type derived from it. The error reports both the
            // actual type and the requested typeof(TValue).
            if (!(value is TValue structureValue2))
                return UAEngineException.Create(UACoreErrorCodes.ExpectedStructure, null, value.GetType(), typeof(TValue));
            structureValue = structureValue2;
            return null;
        }

        /// <summary>
        /// Obtain a non-null NodeId value from the attribute data result.
        /// </summary>
        [CanBeNull]
        internal static Exception ObtainUANodeId([NotNull] UAAttributeDataResult attributeDataResult, [CanBeNull] out UANodeId nodeId)
        {
            nodeId = null;
            var exception = ObtainNonNullValue(attributeDataResult, out var value);
            if (exception != null)
                return exception;
            // The value must be a UANodeId instance; a value of any other type fails with
            // ExpectedNodeId.
            if (!(value is UANodeId nodeId2))
                return UAEngineException.Create(UACoreErrorCodes.ExpectedNodeId, null, value.GetType());
            nodeId = nodeId2;
            return null;
        }

        /// <summary>
        /// Obtain a non-null <c>State</c> component of <c>ServerState</c> encoded as an 'Int32' value from the attribute data result.
        /// </summary>
        [CanBeNull]
        internal static Exception ObtainUAServerState([NotNull] UAAttributeDataResult attributeDataResult, out UAServerState serverState)
        {
            // On failure the out value stays Running, so it must not be taken as a sign that the
            // server is running unless null was returned.
            serverState = UAServerState.Running;
            var exception = ObtainInt32(attributeDataResult, out var int32Value);
            if (exception != null)
                return exception;
            // The Int32 is cast straight to the enum. The cast does not check the number against
            // the enum's declared members.
            serverState = (UAServerState)int32Value;
            return null;
        }

        /// <summary>
        /// Obtain the value from the specified customized data result.
        /// </summary>
        [CanBeNull]
        internal static Exception ObtainValue([NotNull] UAAttributeDataResult attributeDataResult, [CanBeNull] out object value)
        {
            value = null;
            // An exception already stored on the result takes precedence. In that case the
            // attribute data is not inspected at all.
            var exception = attributeDataResult.Exception;
            if (exception != null)
                return exception;
            var attributeData = attributeDataResult.AttributeData;
            // A non-good status becomes a ReadFailed error that carries the status code.
            if (!attributeData.HasGoodStatus)
                return UAEngineException.Create(UACoreErrorCodes.ReadFailed, null, attributeData.StatusCode);
            // The value may still be null here. Null handling is left to ObtainNonNullValue.
            value = attributeData.Value;
            return null;
        }

        /// <summary>
        /// Create a new exception wrapping CallServiceResult.
        /// </summary>
        /// <param name="sdkServiceResult">The "bad" service result object.</param>
        /// <returns>The created exception, or null if the specified service result represents "good" status.</returns>
        [CanBeNull]
        public UACallServiceException CreateCallServiceException([NotNull] ServiceResult sdkServiceResult)
        {
            // Despite the parameter description, a good result is accepted and simply yields null.
            // That lets callers pass any result and test the return value.
            if (IsGoodServiceResult(sdkServiceResult))
                return null;
            else
                return new UACallServiceException(UAServiceResultUtilities.FromSdkServiceResult(sdkServiceResult));
        }

        /// <summary>
        /// Create a new exception wrapping ServiceResult.
        /// </summary>
        /// <param name="sdkServiceResult">The "bad" service result object.</param>
        /// <returns>The created exception, or null if the specified service result represents "good" status.</returns>
        [CanBeNull]
        // ReSharper disable once MemberCanBePrivate.Global
        // ReSharper disable once MemberCanBeMadeStatic.Global
        public UAServiceException CreateServiceException([NotNull] ServiceResult sdkServiceResult)
        {
            if (IsGoodServiceResult(sdkServiceResult))
                return null;
            else
                return new UAServiceException(UAServiceResultUtilities.FromSdkServiceResult(sdkServiceResult));
        }

        /// <summary>
        /// Implementation of the method <see cref="UADiscoveryService.DiscoverApplications(UAHostParameters,UADiscoveryParameters,UAApplicationTypes,bool,out UADiscoveryElementCollection)"/>.
        /// </summary>
        [CanBeNull]
        public Exception DiscoverApplications([NotNull] string discoveryHost, [NotNull] UAHostParameters hostParameters,
            [NotNull] UADiscoveryParameters discoveryParameters, UAApplicationTypes applicationTypes, bool flatten,
            [CanBeNull] [ItemNotNull] out UADiscoveryElementCollection discoveryElementCollection)
        {
            // Zero means no application type flags are requested. An empty collection is returned
            // without connecting or taking the lock.
            if (applicationTypes == 0)
            {
                discoveryElementCollection = new UADiscoveryElementCollection();
                return null;
            }
            // ExternalConnect runs before the lock. The out value is cleared afterwards so that
            // the EngineException return inside the lock leaves it null.
            ExternalConnect();
            discoveryElementCollection = null;
            // ReSharper disable once InconsistentlySynchronizedField
            lock (Serialize)
            {
                // Any failure stored on the engine short-circuits the call. It is returned as the
                // result before any discovery work starts.
                if (EngineException != null)
                    return EngineException;
                // A new host session is built for each call. Setting ClientEngine to this routes
                // the session's work back through this engine.
                var session = new UAHostSession(discoveryHost)
                {
                    HostParameters = hostParameters,
                    DiscoveryParameters = discoveryParameters,
                    ClientEngine = this
                };
                return session.DiscoveryFindServers(applicationTypes, flatten, out discoveryElementCollection);
            }
        }

        /// <summary>
        /// Implementation of the method <see cref="UADiscoveryService.DiscoverApplicationsOnNetwork(UAHostParameters,UADiscoveryParameters,bool,out UADiscoveryElementCollection)"/>.
        /// </summary>
        [CanBeNull]
        public Exception DiscoverApplicationsOnNetwork([NotNull] string discoveryHost, [NotNull] IEnumerable<string> serverCapabilityFilter,
            [NotNull] UAHostParameters hostParameters, [NotNull] UADiscoveryParameters discoveryParameters,
            bool deepen, [CanBeNull] [ItemNotNull] out UADiscoveryElementCollection discoveryElementCollection)
        {
            ExternalConnect();
            discoveryElementCollection = null;
            // ReSharper disable once InconsistentlySynchronizedField
            lock (Serialize)
            {
                if (EngineException != null)
                    return EngineException;
                var session = new UAHostSession(discoveryHost)
                {
                    HostParameters = hostParameters,
                    DiscoveryParameters = discoveryParameters,
                    ClientEngine = this
                };
                // Errors from the network query are returned unchanged, and the out value stays
                // null.
                var exception = session.DiscoveryFindServersOnNetwork(serverCapabilityFilter, out var tempDiscoveryElementCollection);
                if (exception != null)
                    return exception;
                // When deepen is true, the flat result is restructured through
                // DeepenByApplicationOrServerName. Otherwise it is returned as produced.
                discoveryElementCollection = deepen
                    ? UADiscoveryElementCollection.DeepenByApplicationOrServerName(tempDiscoveryElementCollection)
                    : tempDiscoveryElementCollection;
                return null;
            }
        }

        /// <summary>
        /// Implementation of the method <see cref="UADiscoveryService.FindApplications"/>.
        /// </summary>
        [CanBeNull]
        public Exception FindApplications([NotNull] IEnumerable<string> discoveryUriStrings, [NotNull] UADiscoveryParameters discoveryParameters,
            UAApplicationTypes applicationTypes, bool flatten, [CanBeNull] [ItemNotNull] out UADiscoveryElementCollection discoveryElementCollection)
        {
            // Unlike GetEndpoints, there is no early exit for an empty URI sequence. The input
            // goes to UADiscovery.FindServers as given.
            discoveryElementCollection = null;
            ExternalConnect();
            // ReSharper disable once InconsistentlySynchronizedField
            lock (Serialize)
            {
                if (EngineException != null)
                    return EngineException;
                var discovery = new UADiscovery()
                {
                    DiscoveryParameters = discoveryParameters,
                    ClientEngine = this
                };
                // The record is fetched while the Serialize lock is held and is passed with the
                // request to FindServers.
                var clientServerEngineRecord = GetClientServerEngineRecord();
                return discovery.FindServers(discoveryUriStrings, applicationTypes, flatten,
                    clientServerEngineRecord,
                    out discoveryElementCollection);
            }
        }

        /// <summary>
        /// Implementation of the method <see cref="UADiscoveryService.GetEndpoints"/>.
        /// </summary>
        [CanBeNull]
        public Exception GetEndpoints([NotNull] IEnumerable<string> discoveryUris, [NotNull] IEnumerable<string> transportProfileUriStrings,
            [NotNull] UADiscoveryParameters discoveryParameters, bool matchDiscoveryUriSchemes,
            [CanBeNull] [ItemNotNull] out UADiscoveryElementCollection discoveryElementCollection)
        {
            discoveryElementCollection = null;
            // The sequence is materialized once, so the emptiness test and the discovery call see
            // the same items and the input is enumerated only once.
            var discoveryUriStrings = discoveryUris.ToList();
            // With no discovery URIs, an empty collection is returned without ExternalConnect or
            // the lock.
            if (!discoveryUriStrings.Any())
            {
                discoveryElementCollection = new UADiscoveryElementCollection();
                return null;
            }
            ExternalConnect();
            // ReSharper disable once InconsistentlySynchronizedField
            lock (Serialize)
            {
                if (EngineException != null)
                    return EngineException;
                var discovery = new UADiscovery()
                {
                    DiscoveryParameters = discoveryParameters,
                    ClientEngine = this
                };
                var clientServerEngineRecord = GetClientServerEngineRecord();
                return discovery.GetEndpoints(discoveryUriStrings, transportProfileUriStrings,
                    matchDiscoveryUriSchemes, clientServerEngineRecord, out discoveryElementCollection);
            }
        }

        /// <summary>
        /// Returns whether the specified service result means that operation was successful.
        /// </summary>
        public bool IsGoodServiceResult([NotNull] ServiceResult sdkServiceResult)
        {
            // The flag is captured by the closures: the action lambda writes it and the second
            // diagnostics lambda reports it. The result of PerformSdkAction is not inspected, so
            // the method returns false whenever the assignment did not take place.
            var isGood = false;
            PerformSdkAction(UASdkCallType.Object, "static ServiceResult.IsGood",
                diagnostics => diagnostics.Details = $"status = \"{sdkServiceResult}\"",
                diagnostics => diagnostics.Details = $"@ = {isGood}",
                () => isGood = ServiceResult.IsGood(sdkServiceResult));
            return isGood;
        }

        // ----------------------------------------------------------------------------------------
        // Methods that can be overridden by a subclass
        // ----------------------------------------------------------------------------------------

        /// <summary>
        /// A virtual method adding engine-related data to the exception (where necessary).
        /// </summary>
        protected internal virtual void AddEngineDataToException([NotNull] Exception exception)
        { }
    }
}
