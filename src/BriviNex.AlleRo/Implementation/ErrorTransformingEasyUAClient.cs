using System;
using System.Runtime.CompilerServices;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Transformation;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.OperationModel;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Generic;

// ReSharper disable once CheckNamespace; the type is intentionally in an auxiliary place
namespace BriviNex.EasyOpc.UA.Implementation
{
    internal abstract class ErrorTransformingEasyUAClient : DelegatingEasyUAClient, IExceptionTransformer
    {
        protected ErrorTransformingEasyUAClient([NotNull] IEasyUAClient innerClient) : base(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
        {
        }

        /// <summary>
        ///   Transforms the exception, using the specified data item retrieval function.
        /// </summary>
        /// <param name="reverseExceptionPath">
        ///   In ascending order, the exception path from the innermost "cause" exception to outer exceptions.
        /// </param>
        /// <param name="getDataItemFunction">
        ///   The function used to get a data item.
        /// </param>
        /// <param name="operandCount">
        ///   The number of operands used in the operation that resulted in the specified exception.
        ///   If the operation is not binary with a separate operand for every operation argument,
        ///   use <c>-1</c>.
        /// </param>
        /// <param name="methodOrEventName">
        ///   The name of the method or event from which this operation is invoked.
        /// </param>
        public abstract Exception TransformException(FunctionalList<Exception> reverseExceptionPath, [NotNull] Func<object, object> getDataItemFunction, int operandCount, [CallerMemberName] string methodOrEventName = "");

        [CanBeNull]
        internal static object GetDataItem([CanBeNull] IEasyUAClient? client, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] object key)
        {
            // Keys are compared as strings; a key of any other type falls through to the default
            // and yields null.
            switch (key as string)
            {
                // The policy on the endpoint descriptor wins; only when it is null is the session
                // default of the client used, and with no client or no adaptable parameters
                // service the result is null.
                case "EffectiveEndpointSelectionPolicy":
                    // We need the parameters that were passed to the constructor; we need to get them from the client, if we can
                    var effectiveEndpointSelectionPolicy = endpointDescriptor.EndpointSelectionPolicy
                                                           ?? client?.GetService<UAClientAdaptableParameters>()?.SessionParameters.EndpointSelectionPolicy;
                    return effectiveEndpointSelectionPolicy;
                case "EndpointDescriptor":
                    return endpointDescriptor;
                default:
                    return null;
            }
        }

        [CanBeNull]
        internal static object GetDataItem([NotNull] IEasyUAClient client, [NotNull] UAReadArguments readArguments, [NotNull] object key)
        {
            // Lookups run from the most general arguments down: endpoint and node keys are tried
            // first, and a non-null hit there is returned before any read-specific key is
            // considered.
            var dataItem = GetDataItem(client, (UAAttributeArguments) readArguments, key);
            if (dataItem != null) return dataItem;

            switch (key as string)
            {
                case nameof(UAReadParameters.EncodingName):
                    return readArguments.ReadParameters.EncodingName;
                case nameof(UAReadParameters.MaximumAge):
                    return readArguments.ReadParameters.MaximumAge;
                default:
                    return null;
            }
        }

        [CanBeNull]
        private static object GetDataItem([NotNull] IEasyUAClient client, [NotNull] UAMonitoredItemArguments monitoredItemArguments, [NotNull] object key)
        {
            // Monitored item keys fall back in three steps: attribute and node keys, then
            // AutoConditionRefresh, then the monitoring parameters.
            var dataItem = GetDataItem(client, (UAAttributeArguments) monitoredItemArguments, key);
            if (dataItem != null) return dataItem;

            if (key as string == nameof(monitoredItemArguments.AutoConditionRefresh))
                return monitoredItemArguments.AutoConditionRefresh;

            // Monitoring parameters are consulted last, so a key such as EncodingName found there
            // never overrides a non-null value from the attribute arguments.
            return GetDataItem(monitoredItemArguments.MonitoringParameters, key);
        }

        [CanBeNull]
        private static object GetDataItem([NotNull] UAMonitoringParameters monitoringParameters, [NotNull] object key)
        {
            if (key as string == nameof(monitoringParameters.EncodingName))
                return monitoringParameters.EncodingName;

            if (key as string == nameof(monitoringParameters.EventFilter))
                return monitoringParameters.EventFilter;

            return null;
        }

        [CanBeNull]
        private static object GetDataItem([NotNull] IEasyUAClient client, [NotNull] UAAttributeArguments attributeArguments, [NotNull] object key)
        {
            var dataItem = GetDataItem(client, (UANodeArguments) attributeArguments, key);
            if (dataItem != null) return dataItem;

            switch (key as string)
            {
                case nameof(attributeArguments.AttributeId):
                    return attributeArguments.AttributeId;
                case nameof(attributeArguments.IndexRangeList):
                    return attributeArguments.IndexRangeList;
                default:
                    return null;
            }
        }

        [CanBeNull]
        private static object GetDataItem([NotNull] IEasyUAClient client, [NotNull] UACallArguments callArguments, [NotNull] object key)
        {
            var dataItem = GetDataItem(client, (UANodeArguments) callArguments, key);
            if (dataItem != null) return dataItem;

            switch (key as string)
            {
                case nameof(callArguments.InputArguments):
                    // The cast hands the input arguments on as a plain object array; a null list
                    // stays null.
                    return (object[]) callArguments.InputArguments;
                case nameof(callArguments.MethodNodeDescriptor):
                    return callArguments.MethodNodeDescriptor;
                default:
                    return null;
            }
        }

        [CanBeNull]
        private static object GetDataItem([NotNull] UADiscoveryQuery discoveryQuery, [NotNull] object key)
        {
            // Only the four known query kinds give data; any other query type yields null for
            // every key.
            switch (discoveryQuery)
            {
                case UAGlobalApplicationDiscoveryQuery globalApplicationDiscoveryQuery:
                    return GetDataItem(globalApplicationDiscoveryQuery, key);
                case UALocalApplicationDiscoveryQuery localApplicationDiscoveryQuery:
                    return GetDataItem(localApplicationDiscoveryQuery, key);
                case UALocalEndpointDiscoveryQuery localEndpointDiscoveryQuery:
                    return GetDataItem(localEndpointDiscoveryQuery, key);
                case UANetworkServerDiscoveryQuery networkServerDiscoveryQuery:
                    return GetDataItem(networkServerDiscoveryQuery, key);
                default:
                    return null;
            }
        }

        [CanBeNull]
        private static object GetDataItem([NotNull] UAGlobalApplicationDiscoveryQuery globalApplicationDiscoveryQuery, [NotNull] object key)
        {
            switch (key as string)
            {
                // For global discovery the endpoint key maps to the GDS endpoint, so the
                // transformer can report the server it actually contacted.
                case "EndpointDescriptor":
                    return globalApplicationDiscoveryQuery.GdsEndpointDescriptor;
                default:
                    return null;
            }
        }

        [CanBeNull]
        private static object GetDataItem([NotNull] UALdsDiscoveryQuery ldsDiscoveryQuery, [NotNull] object key)
        {
            switch (key as string)
            {
                case nameof(ldsDiscoveryQuery.DiscoveryHost):
                    return ldsDiscoveryQuery.DiscoveryHost;
                default:
                    return null;
            }
        }

        [CanBeNull]
        private static object GetDataItem([NotNull] UALocalApplicationDiscoveryQuery localApplicationDiscoveryQuery, [NotNull] object key)
        {
            // Local application and network server queries share the LDS lookup, which only knows
            // DiscoveryHost.
            return GetDataItem((UALdsDiscoveryQuery) localApplicationDiscoveryQuery, key);
        }

        [CanBeNull]
        private static object GetDataItem([NotNull] UALocalEndpointDiscoveryQuery localEndpointDiscoveryQuery, [NotNull] object key)
        {
            // Local endpoint discovery offers no extra data, so every key yields null.
            return null;
        }

        [CanBeNull]
        private static object GetDataItem([NotNull] UANetworkServerDiscoveryQuery networkServerDiscoveryQuery, [NotNull] object key)
        {
            return GetDataItem((UALdsDiscoveryQuery) networkServerDiscoveryQuery, key);
        }

        [CanBeNull]
        private static object GetDataItem([NotNull] IEasyUAClient client, [NotNull] UANodeArguments nodeArguments, [NotNull] object key)
        {
            // The endpoint is checked before the node, so endpoint keys resolve even when the node
            // descriptor is present.
            var dataItem = GetDataItem(client, nodeArguments.EndpointDescriptor, key);
            if (dataItem != null) return dataItem;

            switch (key as string)
            {
                case nameof(nodeArguments.NodeDescriptor):
                    return nodeArguments.NodeDescriptor;
                default:
                    return null;
            }
        }

        [CanBeNull]
        private static object GetDataItem([NotNull] IEasyUAClient client, [NotNull] UAWriteArguments writeArguments, [NotNull] object key)
        {
            var dataItem = GetDataItem(client, (UAAttributeArguments) writeArguments, key);
            if (dataItem != null) return dataItem;

            switch (key as string)
            {
                case nameof(writeArguments.AttributeData):
                    return writeArguments.AttributeData;
                case nameof(writeArguments.ValueType):
                    return writeArguments.ValueType;
                default:
                    return null;
            }
        }

        [CanBeNull]
        private static object GetElementDataItem([NotNull] IEasyUAClient client, [NotNull] [ItemNotNull] UAAttributeArguments[] argumentsArray, int index, [NotNull] object key)
        {
            // The index comes from the position of the failing result, which matches the arguments
            // array because results have the same length as the input.
            var primaryArguments = argumentsArray[index];
            return GetDataItem(client, primaryArguments, key);
        }

        [CanBeNull]
        private static object GetElementDataItem([NotNull] IEasyUAClient client, [NotNull] [ItemNotNull] UACallArguments[] argumentsArray, int index, [NotNull] object key)
        {
            var primaryArguments = argumentsArray[index];
            return GetDataItem(client, primaryArguments, key);
        }

        [CanBeNull]
        private static object GetElementDataItem([NotNull] IEasyUAClient client, [NotNull] [ItemNotNull] UANodeArguments[] argumentsArray, int index, [NotNull] object key)
        {
            var primaryArguments = argumentsArray[index];
            return GetDataItem(client, primaryArguments, key);
        }

        [CanBeNull]
        private static object GetElementDataItem([NotNull] IEasyUAClient client, [NotNull] [ItemNotNull] UAWriteArguments[] argumentsArray, int index, [NotNull] object key)
        {
            var primaryArguments = argumentsArray[index];
            return GetDataItem(client, primaryArguments, key);
        }

        /// <summary>
        /// Performs the actual operation.
        /// </summary>
        /// <param name="browseArgumentsArray">
        ///   An array of <see cref="UABrowseArguments"/> structures,
        ///   each containing information about one node to be browsed.
        /// </param>
        /// <returns>
        /// Array of <see cref="UANodeElementCollectionResult"/> structures containing the result of the operation.
        /// Has the same number of members as the input array.
        /// </returns>
        public override UANodeElementCollectionResult[] BrowseMultiple(UABrowseArguments[] browseArgumentsArray)
        {
            // Every element is checked for null before the call, since the data item lookups later
            // index into this array and dereference each entry.
            Always.RequiresAllNotNull(browseArgumentsArray, nameof(browseArgumentsArray));

            var resultArray = base.BrowseMultiple(browseArgumentsArray);
            // The results are viewed as OperationResult so one Process routine can rewrite
            // Exception on any result type; writes through this array change the returned results
            // in place.
            OperationResult[] operationResultArray = resultArray; // implicitly cast
            Process(operationResultArray, (i, key) => GetElementDataItem(InnerClient, browseArgumentsArray, i, key), browseArgumentsArray.Length);
            return resultArray;
        }

        public override ValueArrayResult[] CallMultipleMethods(UACallArguments[] callArgumentsArray)
        {
            Always.RequiresAllNotNull(callArgumentsArray, nameof(callArgumentsArray));

            var resultArray = base.CallMultipleMethods(callArgumentsArray);
            OperationResult[] operationResultArray = resultArray; // implicitly cast
            Process(operationResultArray, (i, key) => GetElementDataItem(InnerClient, callArgumentsArray, i, key), callArgumentsArray.Length);
            return resultArray;
        }

        public override UADiscoveryElementCollection Discover(UADiscoveryQuery discoveryQuery)
        {
            Always.RequiresNotNull(discoveryQuery, nameof(discoveryQuery));

            try
            {
                return base.Discover(discoveryQuery);
            }
            catch (UAException expandedException)
            {
                // In this case, there is no sourceException, only an InnerException, so use this one as the source for transformation
                var transformedCause = TransformException(FunctionalList.One(expandedException.InnerException),
                    key => GetDataItem(discoveryQuery, key), -1);

                // When the transformer hands back the same instance it made no change, so the
                // original exception is rethrown with its stack trace intact instead of being
                // wrapped again.
                if (ReferenceEquals(transformedCause, expandedException.InnerException))
                {
                    // Do not replace the original exception
                    throw;
                }
                else
                {
                    // Insert a new exception below the original one
                    throw new UAException(expandedException.Message ?? String.Empty, transformedCause)
                        .SetErrorId(expandedException.GetErrorId());
                }
            }
        }

        /// <summary>
        ///   Performs the actual operation.
        /// </summary>
        /// <param name="readArgumentsArray">
        ///   An array of <see cref="UAReadArguments"/> structures,
        ///   each containing information about one node, whose attribute should be read.
        /// </param>
        /// <returns>
        ///   Array of <see cref="UAAttributeDataResult"/> structures containing the result of the operation.
        ///   Has the same number of members as the input array.
        /// </returns>
        public override UAAttributeDataResult[] ReadMultiple(UAReadArguments[] readArgumentsArray)
        {
            Always.RequiresAllNotNull(readArgumentsArray, nameof(readArgumentsArray));

            var resultArray = base.ReadMultiple(readArgumentsArray);
            OperationResult[] operationResultArray = resultArray; // implicitly cast
            Process(operationResultArray, (i, key) => GetElementDataItem(InnerClient, readArgumentsArray, i, key), readArgumentsArray.Length);
            return resultArray;
        }

        /// <summary>
        ///   Performs the actual operation.
        /// </summary>
        /// <param name="writeArgumentsArray">
        ///   An array of <see cref="UAWriteArguments"/> structures,
        ///   each containing information about one node, whose attribute should be written.
        /// </param>
        /// <returns>
        ///   Array of <see cref="UAWriteResult"/> structures containing the result of the operation.
        ///   Has the same number of members as the input array.
        /// </returns>
        public override UAWriteResult[] WriteMultiple(UAWriteArguments[] writeArgumentsArray)
        {
            Always.RequiresAllNotNull(writeArgumentsArray, nameof(writeArgumentsArray));

            var resultArray = base.WriteMultiple(writeArgumentsArray);
            OperationResult[] operationResultArray = resultArray; // implicitly cast
            Process(operationResultArray, (i, key) => GetElementDataItem(InnerClient, writeArgumentsArray, i, key), writeArgumentsArray.Length);
            return resultArray;
        }

        /// <summary>
        ///   <c>true</c> if TransformBackDataChangeNotificationEventArgsExceptArguments is really performing
        ///   any transformation.
        /// </summary>
        protected override bool DoesTransformBackDataChangeNotificationEventArgsExceptArguments
        {
            // True makes the base class route every data change notification through the override
            // below.
            get { return true; }
        }

        /// <summary>
        ///   <c>true</c> if <see cref="TransformBackEventNotificationEventArgsExceptArguments"/>
        ///   is really performing any transformation.
        /// </summary>
        protected override bool DoesTransformBackEventNotificationEventArgsExceptArguments
        {
            get { return true; }
        }

        protected override bool MonitoredItemArgumentsTransformationCanFail
        {
            // Returning false tells the base class that turning monitored item arguments back
            // never throws.
            get { return false; }
        }

        protected override object GetService(Type serviceType, bool isRequired)
        {
            // Requests for IExceptionTransformer resolve to this instance, so services created
            // below can route their own errors back through this same transformer.
            if (serviceType == typeof(IExceptionTransformer))
            {
                return this;
            }

            // Other services come from the inner client; a missing service yields null here
            // instead of being wrapped.
            var innerService = base.GetService(serviceType, isRequired);
            if (innerService is null) return null;

            // The factory builds a proxy for the requested interface only when the interface's
            // attributes ask for exception transformation; this instance acts as both transformer
            // and owner of the proxy.
            var transformedInterface = AttributeBasedTransformedInterfaceFactory.Instance.Create(
                serviceType, serviceType.One<Type>(), typeof (IExceptionTransformer), innerService,
                this, this);

            if (transformedInterface != null) return transformedInterface;

            // No transformation of this service type needed, use the original service implementation.
            return innerService;
        }

        protected override EasyUADataChangeNotificationEventArgs TransformBackDataChangeNotificationEventArgsExceptArguments(EasyUADataChangeNotificationEventArgs dataChangeNotificationEventArgs)
        {
            // The base transformation runs first, so the exception rewritten here is the one the
            // subscriber will finally receive.
            dataChangeNotificationEventArgs = base.TransformBackDataChangeNotificationEventArgsExceptArguments(dataChangeNotificationEventArgs);

            // Even though TransformBackMonitoredItemChangedEventArgs should perhaps be only invoked in
            // case the Exception is null, seems better than nothing.
            ProcessMonitoredItemChangedEventArgs(dataChangeNotificationEventArgs, "DataChangeNotification");

            return dataChangeNotificationEventArgs;
        }

        protected override EasyUAEventNotificationEventArgs TransformBackEventNotificationEventArgsExceptArguments(EasyUAEventNotificationEventArgs eventNotificationEventArgs)
        {
            eventNotificationEventArgs = base.TransformBackEventNotificationEventArgsExceptArguments(eventNotificationEventArgs);

            // Even though TransformBackMonitoredItemChangedEventArgs should perhaps be only invoked in
            // case the Exception is null, seems better than nothing.
            ProcessMonitoredItemChangedEventArgs(eventNotificationEventArgs, "EventNotification");

            return eventNotificationEventArgs;
        }

        private void Process([ItemNotNull] [NotNull] OperationResult[] operationResultArray, [NotNull] Func<int, object, object> getElementDataItemFunction, int operandCount, [CallerMemberName] [NotNull] string methodOrEventName = "")
        {
            // Only elements whose Exception is set are touched; successful results and their order
            // stay as returned, so the result array keeps the same length and indexing as the
            // arguments array.
            for (var i = 0; i < operationResultArray.Length; ++i)
            {
                var operationException = operationResultArray[i].Exception;
                if (operationException == null) continue;

                // The loop variable is copied so that the lambda, which the transformer may call
                // later, sees this element's index and not whatever i holds at that time.
                var iCopy = i;
                operationResultArray[i].Exception = TransformException(FunctionalList.One(operationException), key => getElementDataItemFunction(iCopy, key),
                    operandCount, methodOrEventName);
            }
        }

        private void ProcessMonitoredItemChangedEventArgs([NotNull] EasyUAMonitoredItemChangedEventArgs monitoredItemChangedEventArgs, [NotNull] string methodOrEventName)
        {
            var exception = monitoredItemChangedEventArgs.Exception;

            if (exception != null)
            {
                // Notifications carry no array, so operand count is -1 and the data item lookup
                // goes through the monitored item arguments attached to the event; the cast
                // assumes Arguments is a UAMonitoredItemArguments.
                monitoredItemChangedEventArgs.Exception = TransformException(FunctionalList.One(exception), key => GetDataItem(InnerClient, (UAMonitoredItemArguments) monitoredItemChangedEventArgs.Arguments, key), -1, 
                    methodOrEventName: methodOrEventName);
            }
        }
    }
}
