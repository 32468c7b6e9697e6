/*
 * A base class that turns subscriber-side events into messages for one data set subscription. It
 * keeps the subscriber, the subscribe arguments and the adaptable parameters given at
 * construction, plus a resolved descriptor that is assigned later. RaiseInitialMessages first
 * raises an empty message carrying the reader result. If that result succeeded, it passes each
 * publisher state entry the subscriber holds for the reader's connection through
 * RaisePublisherStateChangedMessage. That method drops operational states and publishers that do
 * not match the descriptor's filter, and reports the rest as a failed empty message. Derived
 * classes decide how RaiseEmptyMessage delivers messages.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Portable;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.PubSub.Engine;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;
using BriviNex.EasyOpc.UA.Toolkit.PubSub;
using PubSubState = Opc.Ua.PubSubState;

namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.PubSub;

/// <summary>
/// Entry of a Data Set subscription.
/// </summary>
[PublicAPI]
[ComVisible(false)]
[Designable(false)]
[CLSCompliant(false)]
public abstract class UADataSetSubscriptionEntry : Object2
{
    [DisplayName("Capture Mode")]
    public abstract bool CaptureMode { get; }

    /// <summary>
    /// Initializes the class instance.
    /// </summary>
    /// <param name="easySubscriber">EasySubscriber.</param>
    /// <param name="subscribeDataSetArguments">Arguments for subscribing Data Sets, as an object.</param>
    /// <param name="adaptableParameters">Adaptable parameters of the EasyUASubscription instance.</param>
    protected UADataSetSubscriptionEntry(NetSdkEasyUASubscriber easySubscriber,
        UASubscribeDataSetArguments subscribeDataSetArguments, EasyUASubscriberAdaptableParameters adaptableParameters)
    {
        // All three dependencies are checked with Always.RequiresNotNull before any of them is
        // stored.
        Always.RequiresNotNull(easySubscriber);
        Always.RequiresNotNull(subscribeDataSetArguments);
        Always.RequiresNotNull(adaptableParameters);

        this.AdaptableParameters = adaptableParameters;
        this.EasySubscriber = easySubscriber;
        this.SubscribeDataSetArguments = subscribeDataSetArguments;
    }

    /// <summary>
    /// Adaptable parameters of the EasyUASubscription instance.
    /// </summary>
    [PublicAPI]
    public EasyUASubscriberAdaptableParameters AdaptableParameters { get; }

    /// <summary>
    /// EasySubscriber.
    /// </summary>
    [PublicAPI]
    public NetSdkEasyUASubscriber EasySubscriber { get; }

    /// <summary>
    /// Resolved Data Set subscription descriptor.
    /// </summary>
    [PublicAPI]
    public UADataSetSubscriptionDescriptor? ResolvedDataSetSubscriptionDescriptor { get; set; }

    /// <summary>
    /// Arguments for subscribing Data Sets, as an object.
    /// </summary>
    [PublicAPI]
    public UASubscribeDataSetArguments SubscribeDataSetArguments { get; }

    /// <summary>
    /// Both the empty message and the replayed state messages carry the same tick and
    /// dateTimeOffset, so they belong to one initial batch.
    /// </summary>
    public void RaiseInitialMessages(long tick, DateTimeOffset dateTimeOffset, UAPubSubSmartDataSetReader smartDataSetReader)
    {
        Always.RequiresNotNull(smartDataSetReader);

        Always.RequiresNotNull(smartDataSetReader);

        // Empty message, with the definition...
        this.RaiseEmptyMessage(tick, dateTimeOffset, smartDataSetReader.ReaderResult, smartDataSetReader.PubSubLocators);

        // Publisher State Changed messages, if ReaderResult indicates success...
        if (smartDataSetReader.ReaderResult.Succeeded)
        {
            // Publisher states are looked up through the reader's group connection, so only
            // publishers seen on that connection are replayed.
            var smartConnection = smartDataSetReader.SmartReaderGroup.SmartConnection;
            var publisherStateRefreshEventArgsList = EasySubscriber.GetPublisherStateRefreshEventArgsList(smartConnection);
            foreach (var publisherStateRefreshEventArgs in publisherStateRefreshEventArgsList)
            {
                // Each replayed state goes through the same operational and filter checks as a
                // live state change.
                RaisePublisherStateChangedMessage(tick, dateTimeOffset, UAPublisherId.FromInternalValue(publisherStateRefreshEventArgs.PublisherId),
                    publisherStateRefreshEventArgs.PublisherState, publisherStateRefreshEventArgs.Timestamp, publisherStateRefreshEventArgs.MessageMappingName);
            }
        }
    }

    public void RaisePublisherStateChangedMessage(long tick, DateTimeOffset dateTimeOffset,
        UAPublisherId publisherId, PubSubState sdkPublisherState, DateTime timestamp, string messageMappingName)
    {
        Always.RequiresNotNull(publisherId);
        Always.RequiresNotNull(messageMappingName);

        // A publisher that returns to Operational therefore produces no message from this method.
        if (sdkPublisherState == PubSubState.Operational)
        {
            // Only non-operational states are relevant.
            return;
        }

        // The descriptor is read once into a local, so the null check and the filter use see the
        // same instance; without a descriptor nothing is raised.
        var resolvedDataSetSubscriptionDescriptor = this.ResolvedDataSetSubscriptionDescriptor;
        if (resolvedDataSetSubscriptionDescriptor is null)
        {
            return;
        }

        var filter = resolvedDataSetSubscriptionDescriptor.Filter;
        if (filter.HasPublisherId)
        {
            // For the Json mapping, the ids are compared through ToStringPublisherId rather than
            // with the != operator used for every other mapping.
            if (messageMappingName == "Json")
            {
                if (publisherId.ToStringPublisherId() != filter.PublisherId!.ToStringPublisherId())
                {
                    return;
                }
            }
            else
            {
                if (publisherId != filter.PublisherId)
                {
                    return;
                }
            }
        }
        // The state is reported as a failed operation result whose message names the publisher's
        // internal value, the state and the timestamp.
        var operationResult = OperationResult.FromException(
            new CustomException($"Publisher '{publisherId.InternalValue}' is in '{sdkPublisherState}' state (not operational) at {timestamp}.")
            .SetErrorId("BriviNex.{73B12230}"));
        // The locators carry only the publisher id, because this message is not tied to a
        // particular reader.
        var pubSubLocators = new UAPubSubLocators(publisherId);
        RaiseEmptyMessage(tick, dateTimeOffset, operationResult, pubSubLocators);
    }

    /// <summary>
    /// This is called both for the initial message with the reader's result and for each
    /// non-operational publisher state that passes the filter.
    /// </summary>
    public abstract void RaiseEmptyMessage(long tick, DateTimeOffset dateTimeOffset, OperationResult operationResult,
        UAPubSubLocators pubSubLocators);
}
