using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Widgets.Licensing;
using BriviNex.Easy.Internal;
using BriviNex.EasyOpc.UA.OperationModel;

#nullable enable

namespace BriviNex.EasyOpc.UA.LiveMapping
{
    #region Class UAClientMapper - Internal methods

    partial class UAClientMapper
    {
        /// <summary>
        /// Holds the license option checked on each client call; it is set to LiveMapping in the
        /// main constructor.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        internal string OptionName
        {
            // Private getter: other assembly code can change the option but not read it.
            private get => _optionName;
            set => _optionName = Check.PassThroughNonNull(value, nameof(value));
        }

        /// <summary>
        /// Assigned in every constructor path through OptionName.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _optionName;

        /// <summary>
        /// Forwards to the configured function. Its result is asserted non-null with ! and is not
        /// checked.
        /// </summary>
        [NotNull]
        internal object DeferredMapNode([NotNull] UAMappingContext mappingContext, [NotNull] Type nodeType)
        {
            // Pre-conditions
            if (DeferredMapNodeFunction == null)
            {
                throw new MappingException(Resource1.UAMapper_DeferredMapNode_NotConfigured)
                    .SetErrorId("BriviNex.{785DFB63}");
            }

            return DeferredMapNodeFunction(mappingContext, nodeType)!;
        }

        /// <summary>
        /// For serializing access to mapping - useful for ensuring serial subscription/unsubscription.
        /// </summary>
        /// <value>
        /// The client mapping serializing locker.
        /// </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private object Serialize => _serialize;

        [NotNull]
        private UAClientMapper DeepClone()
        {
            return new UAClientMapper(this);
        }

        /// <summary>
        /// Applies the mapper-wide floor to the sampling interval. For example, a mapping at 100
        /// with a FastestSamplingInterval of 500 is sampled at 500, and one at 1000 stays at 1000.
        /// </summary>
        [NotNull]
        private EasyUAMonitoredItemArguments CreateMonitoredItemSubscriptionArguments(
            [NotNull] UAClientDataMappingSource dataMappingSource)
        {
            // Give priority to the mapper sampling interval over individual mapping sampling interval
            var monitoringParameters = dataMappingSource.MonitoringParameters;
            if (FastestSamplingInterval > 0)
            {
                // Cloned before changing, so the parameters shared with the data source are not
                // modified.
                monitoringParameters = monitoringParameters.TypedClone();
                monitoringParameters.SamplingInterval = Math.Max(monitoringParameters.SamplingInterval, FastestSamplingInterval);
            }

            var subscriptionParameters = dataMappingSource.SubscriptionParameters;

            // ReSharper disable once RedundantArgumentDefaultValue
            var monitoredItemArguments = new EasyUAMonitoredItemArguments(dataMappingSource.DataChangeNotification,
                this, dataMappingSource.EndpointDescriptor, dataMappingSource.NodeDescriptor,
                monitoringParameters, subscriptionParameters);
            return monitoredItemArguments;
        }

        /// <summary>
        /// Returns the client only after the license option check passes. Every batched call goes
        /// through here, so each read, write, subscribe or unsubscribe is checked.
        /// </summary>
        [NotNull]
        [Throws(typeof(LicensingException))]
        private IEasyUAClient GetLicensedClient()
        {
            var client = Client;
            // This license check must be here (in this method). If it were only in Client setter, only smart programmers who thought of calling
            // the setter to upcast the client, would discover they need to have a license.
            EasyOpcCapabilities.Current.ValidateLicenseOption(
                this.GetStaticType(), this, OptionName,
                string.Format(CultureInfo.CurrentCulture, "An OPC-UA Client Mapper license is not granted " +
                                                          "for option \"{0}\". Obtain and install proper license to resolve this error.", OptionName),
                "BriviNex.{A785C6DF}");
            return client;
        }

        /// <summary>
        /// Empty hook, reached only by reflection.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// For internal use - For reading data from <see cref="UAMapping"/>-s.
        /// </summary>
        /// <param name="operationContext">The operation context.</param>
        [Throws(typeof(LicensingException))]
        private void ProcessReads([NotNull] UAClientOperationContext operationContext)
        {
            // Convert dictionary to arrays arguments
            // ReSharper disable ArgumentsStyleLiteral
            var uaReadOperationArgumentsArray =
                operationContext.ReadDataDictionary.Select(
                    sourceToMappings =>
                        new BriviNex.EasyOpc.UA.OperationModel.UAReadArguments(
                            sourceToMappings.Key.EndpointDescriptor, sourceToMappings.Key.NodeDescriptor,
                            sourceToMappings.Key.AttributeId, sourceToMappings.Key.IndexRangeList, sourceToMappings.Key.ReadParameters)
                        {
                            State = sourceToMappings.Value
                        }
                    ).ToArray();
            // ReSharper restore ArgumentsStyleLiteral

            if (uaReadOperationArgumentsArray.Length == 0)
                return;

            // Make the call (no Try needed)
            // Has to succeed at least at the level of [] so that we can put the Exception in each of them and
            // then deliver the error to individual mappings.
            var readDataResults = GetLicensedClient().ReadMultiple(uaReadOperationArgumentsArray);

            // Distribute the results to the mappings
            int count = uaReadOperationArgumentsArray.Length;
            // The results array is indexed in step with the arguments array, so ReadMultiple must
            // return one result per argument in the same order.
            for (int index = 0; index < count; index++)
            {
                // Copy all
                foreach (UAClientDataMapping dataMapping in (List<UAClientDataMapping>)uaReadOperationArgumentsArray[index].State!)
                {
                    // The try is per mapping, so one mapping failing to accept its result does not
                    // stop the rest or the other sources.
                    try
                    {
                        // Copy parameters to properties
                        var readDataResult = readDataResults[index];
                        dataMapping.SetResult(readDataResult);
                    }
                    catch (Exception exception)
                    {
                        // Notify
                        RaiseUpdateFailure(exception, dataMapping.MappingSource);
                    }
                }
            }
        }

        /// <summary>
        /// For internal use - For subscribing to data change notifications of <see cref="UAMapping"/>-s.
        /// </summary>
        /// <param name="operationContext">The operation context.</param>
        [Throws(typeof(LicensingException))]
        private void ProcessSubscribes([NotNull] UAClientOperationContext operationContext)
        {
            // Serialize the subscribing to avoid race conditions.
            lock (Serialize)
            {
                // For subscribes, we will ignore those sources that are already created and subscribed.
                var alreadySubscribedSourcesToMappings =
                    operationContext.SubscribeDataDictionary.Where(
                        sourceToMappings => sourceToMappings.Key.SubscribedCount == 0).ToList();

                // Get the arrays as input, from the dictionary, but only for those items, which need subscribing.
                var dataMappingSources = alreadySubscribedSourcesToMappings.Select(sourceToMappings => sourceToMappings.Key).ToArray();
                // Count covers only sources with a zero SubscribedCount, which are the ones not
                // yet subscribed, so already active sources are neither subscribed twice nor
                // counted twice.
                int count = dataMappingSources.Length;
                // Built before the mappings are marked subscribed, because marking them is
                // expected to raise SubscribedCount and would hide new sources from the filter.
                var uaSubscribeOperationArgumentsArray =
                    alreadySubscribedSourcesToMappings.Select(sourceToMappings => CreateMonitoredItemSubscriptionArguments(sourceToMappings.Key)).ToArray();

                // Mark all the mappings as subscribed.
                foreach (var mapping in operationContext.SubscribeDataDictionary.Values.SelectMany(dataMappings => dataMappings))
                    mapping.Subscribed = true;

                // Make the call, if there is anything to subscribe.
                if (count != 0)
                {
                    // No try needed
                    var subscribeDataResults = GetLicensedClient().SubscribeMultipleMonitoredItems(uaSubscribeOperationArgumentsArray);

                    // Set handle returned in subscription results.
                    for (int index = 0; index < count; index++)
                        dataMappingSources[index].SubscriptionHandle = subscribeDataResults[index];
                }

                // Update subscribed monitored item count.
                SubscribedMonitoredItemCount += count;
            }
        }

        /// <summary>
        /// For internal use - For unsubscribing from data change notifications of <see cref="UAMapping"/>-s.
        /// </summary>
        /// <param name="operationContext">The operation context.</param>
        [Throws(typeof(LicensingException))]
        private void ProcessUnsubscribes([NotNull] UAClientOperationContext operationContext)
        {
            // Serialize the unsubscribing to avoid race conditions.
            lock (Serialize)
            {
                // Mark all the mappings as unsubscribed.
                foreach (var mapping in operationContext.UnsubscribeDataDictionary.Values.SelectMany(dataMappings => dataMappings))
                    mapping.Subscribed = false;

                // For unsubscribes, we will ignore those sources that are still subscribed. (Because of other mappings that did not switch off.)
                // Get the arrays as input, from the dictionary, but only for those items, which need unsubscribing.
                int[] subscriptionHandles = operationContext.UnsubscribeDataDictionary
                    .Where(sourceToMappings => sourceToMappings.Key.SubscribedCount == 0)
                    .Select(sourceToMappings => sourceToMappings.Key.SubscriptionHandle).ToArray();

                // Filtered after marking mappings unsubscribed, so only sources whose last mapping
                // just switched off are released.
                var count = subscriptionHandles.Length;
                // The count is decremented even when the client call throws afterwards? No: an
                // exception leaves the method before the decrement, and the count still includes
                // these items.
                if (count != 0)
                {
                    // Make the call. No Try needed.
                    GetLicensedClient().UnsubscribeMultipleMonitoredItems(subscriptionHandles);
                }

                // Update subscribed monitored item count.
                SubscribedMonitoredItemCount -= count;
            }
        }

        /// <summary>
        /// Picks one of three supported shapes: whole attribute, value with status code and both
        /// timestamps, or value alone. Failures building arguments go to RaiseUpdateFailure for
        /// this source. Any other non-empty combination throws and aborts the whole write. A source
        /// with none of these kinds is skipped silently.
        /// </summary>
        private void ProcessWriteMappings(
            [NotNull] UAClientDataMappingSource dataMappingSource,
            [CanBeNull] UAClientDataMapping? attributeDataMapping,
            [CanBeNull] UAClientDataMapping? valueMapping,
            [CanBeNull] UAClientDataMapping? sourceTimestampMapping,
            [CanBeNull] UAClientDataMapping? sourceTimestampLocalMapping,
            [CanBeNull] UAClientDataMapping? serverTimestampMapping,
            [CanBeNull] UAClientDataMapping? serverTimestampLocalMapping,
            [CanBeNull] UAClientDataMapping? statusCodeMapping,
            [NotNull] [ItemNotNull] List<UAClientDataMapping> dataMappings,
            [NotNull] [ItemNotNull] List<BriviNex.EasyOpc.UA.OperationModel.UAWriteValueArguments> writeValueArgumentsList,
            [NotNull] [ItemNotNull] List<BriviNex.EasyOpc.UA.OperationModel.UAWriteArguments> writeArgumentsList)
        {
            bool hasAttributeDataMapping = attributeDataMapping != null;
            // Each timestamp flag is set by either its UTC or its local mapping.
            bool hasServerTimestampMapping = serverTimestampMapping != null || serverTimestampLocalMapping != null;
            bool hasSourceTimestampMapping = sourceTimestampMapping != null || sourceTimestampLocalMapping != null;
            bool hasStatusCodeMapping = statusCodeMapping != null;
            bool hasValueMapping = valueMapping != null;

// Normal case. Write *Attribute* values (Value and perhaps StatusCode).
            if (hasAttributeDataMapping && !hasValueMapping && !hasServerTimestampMapping && !hasSourceTimestampMapping && !hasStatusCodeMapping
            )
            {
                try
                {
                    var arguments = ObtainWriteArguments(dataMappingSource,
                        attributeDataMapping!, dataMappings);
                    writeArgumentsList.Add(arguments);
                }
                catch (Exception exception)
                {
                    RaiseUpdateFailure(exception, dataMappingSource);
                }
                return;
            }

// Extended case. Write *Value* (StatusCode.) together with Timestamps.
            if (!hasAttributeDataMapping && hasValueMapping && hasServerTimestampMapping && hasSourceTimestampMapping &&
                hasStatusCodeMapping
            )
            {
                try
                {
                    var arguments = ObtainWriteArguments(dataMappingSource, valueMapping!,
                        sourceTimestampMapping, sourceTimestampLocalMapping, serverTimestampMapping, serverTimestampLocalMapping,
                        statusCodeMapping!, dataMappings);
                    writeArgumentsList.Add(arguments);
                }
                catch (Exception exception)
                {
                    RaiseUpdateFailure(exception, dataMappingSource);
                }
                return;
            }

// Bulk case. Write *Value* only.
            if (!hasAttributeDataMapping && hasValueMapping && !hasServerTimestampMapping && !hasSourceTimestampMapping &&
                !hasStatusCodeMapping
            )
            {
                try
                {
                    var arguments = ObtainWriteValueArguments(dataMappingSource, valueMapping!, dataMappings);
                    writeValueArgumentsList.Add(arguments);
                }
                catch (Exception exception)
                {
                    RaiseUpdateFailure(exception, dataMappingSource);
                }
                return;
            }

// Some other combination
            if (hasAttributeDataMapping || hasValueMapping || hasServerTimestampMapping || hasSourceTimestampMapping || hasStatusCodeMapping)
            {
                // This throw is outside any try, so it stops ProcessWrites before any write call,
                // unlike argument errors, which are reported per source.
                throw new ExecutionException(Resource1.UAMapper_Write_ImproperCombinationOfMappings)
                    .SetErrorId("BriviNex.{41AB70BF}");
            }
        }

        /// <summary>
        /// For internal use - For writing data from <see cref="UAMapping"/>-s.
        /// </summary>
        /// <param name="operationContext">The operation context.</param>
        [Throws(typeof(LicensingException))]
        private void ProcessWrites([NotNull] UAClientOperationContext operationContext)
        {
            // Build the grand structure of argument arrays.
            var uaWriteValueOperationArgumentsList = new List<BriviNex.EasyOpc.UA.OperationModel.UAWriteValueArguments>();
            // Value-only writes and full attribute writes go through different client calls, so
            // they are collected separately.
            var uaWriteOperationArgumentsList = new List<BriviNex.EasyOpc.UA.OperationModel.UAWriteArguments>();
            // Every source is validated and built before any client call, so a bad combination on
            // one source prevents every write.
            foreach (var sourceToMappings in operationContext.WriteDataDictionary)
            {
                // Get the information from the dictionary.
                var dataMappingSource = sourceToMappings.Key;
                var dataMappings = sourceToMappings.Value;

                // Collect the relevant mappings
                CollectWriteMappings(dataMappings,
                    out var attributeDataMapping, out var valueMapping, out var serverTimestampMapping, out var serverTimestampLocalMapping,
                    out var sourceTimestampMapping, out var sourceTimestampLocalMapping, out var statusCodeMapping);

                // Handle the combinations of mappings.
                ProcessWriteMappings(dataMappingSource, attributeDataMapping, valueMapping, sourceTimestampMapping,
                    sourceTimestampLocalMapping, serverTimestampMapping, serverTimestampLocalMapping, statusCodeMapping, dataMappings,
                    uaWriteValueOperationArgumentsList, uaWriteOperationArgumentsList);
            }

            // Make the operations calls.
            if (uaWriteValueOperationArgumentsList.Count != 0)
            {
                // Value-only writes are sent before attribute writes; these are two separate
                // calls, so the first can succeed while the second throws.
                var uaWriteOperationArgumentsArray = uaWriteValueOperationArgumentsList.ToArray();
                // Make the call. No Try needed.
                var writeResults = GetLicensedClient().WriteMultipleValues(uaWriteOperationArgumentsArray);

                // Store returned values in mappings. (Because the "written attribute" is an encapsulation
                // of value AND attributes such as StatusCode, which come back with the write results.
                // Show these values however in the Updated() event.
                for (int index1 = 0; index1 < uaWriteOperationArgumentsArray.Length; index1++)
                {
                    // State was set to the data mappings list while building the arguments, so
                    // this cast matches it.
                    var dataMappings = (List<UAClientDataMapping>)uaWriteOperationArgumentsArray[index1].State!;
                    // Copy results to all mappings.
                    var writeResult = writeResults[index1];
                    foreach (var dataMapping in dataMappings)
                    {
                        try
                        {
                            // Each mapping of the source gets the same result.
                            dataMapping.SetResult(writeResult);
                        }
                        catch (Exception exception)
                        {
                            RaiseUpdateFailure(exception, dataMapping.MappingSource);
                        }
                    }
                }
            }

            // Sent even when the value-only batch had entries.
            if (uaWriteOperationArgumentsList.Count != 0)
            {
                var uaWriteOperationArgumentsArray = uaWriteOperationArgumentsList.ToArray();
                // Make the call. No Try needed.
                var writeResults = GetLicensedClient().WriteMultiple(uaWriteOperationArgumentsArray);

                // Store returned values in mappings. (Because the "written attribute" is an encapsulation
                // of value AND attributes such as StatusCode, which come back with the write results.
                // Show these values however in the Updated() event.
                for (int index1 = 0; index1 < uaWriteOperationArgumentsArray.Length; index1++)
                {
                    // Same State contract as the value batch.
                    var dataMappings = (List<UAClientDataMapping>)uaWriteOperationArgumentsArray[index1].State!;
                    // Copy results to all mappings.
                    var writeResult = writeResults[index1];
                    foreach (var dataMapping in dataMappings)
                    {
                        try
                        {
                            dataMapping.SetResult(writeResult);
                        }
                        catch (Exception exception)
                        {
                            RaiseUpdateFailure(exception, dataMapping.MappingSource);
                        }
                    }
                }
            }
        }
    }
    #endregion
}
