/*
 * Carries a dataset subscription used in capture mode for the sniffer, owned by the subscriber
 * that the sniffer wraps. The entry reports CaptureMode as true. An empty message is turned into a
 * capture event and sent to the sniffer's RaiseCapture, not to the subscriber's data set message
 * path.
 */
using System;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.PubSub.Engine;
using BriviNex.EasyOpc.UA.PubSub.Services;
using BriviNex.EasyOpc.UA.PubSub.Services.Implementation;
using BriviNex.EasyOpc.UA.PubSub.Services.OperationModel;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.PubSub;

internal sealed class UACaptureSubscriptionEntry : UADataSetSubscriptionEntry
{
    /// <summary>
    /// The null checks run inside the base-constructor arguments, so a null argument fails before
    /// the base constructor runs. The sniffer's NetSdkSubscriber becomes the entry's owning
    /// subscriber.
    /// </summary>
    public UACaptureSubscriptionEntry(
        [NotNull] NetSdkUAPubSubSniffer sniffer,
        [NotNull] UAPubSubSubscribeCaptureArguments subscribeCaptureArguments,
        [NotNull] EasyUASubscriberAdaptableParameters adaptableParameters)
        : base(
            Check.PassThroughNonNull(sniffer, nameof(sniffer)).NetSdkSubscriber,
            Check.PassThroughNonNull(subscribeCaptureArguments, nameof(subscribeCaptureArguments)),
            Check.PassThroughNonNull(adaptableParameters, nameof(adaptableParameters)))
    {
        Sniffer = sniffer;
        SubscribeCaptureArguments = subscribeCaptureArguments;
    }

    #region Overrides of UADataSetSubscriptionEntry

    /// <summary>
    /// A fixed true marks this entry as a capture subscription, not an ordinary data set
    /// subscription.
    /// </summary>
    public override bool CaptureMode => true;

    #endregion

    #region Overrides of UADataSetSubscriptionEntry

    public override void RaiseEmptyMessage(long tick, DateTimeOffset dateTimeOffset, OperationResult operationResult, UAPubSubLocators pubSubLocators)
    {
        // The offset time is turned into a UTC DateTime, and the locators are wrapped in a capture
        // header with this entry as the source.
        var eventArgs = new UAPubSubCaptureEventArgs(tick, dateTimeOffset.UtcDateTime,
            operationResult, this, new UACaptureHeader(pubSubLocators));
        // Delivery goes through the sniffer, not the subscriber's data set message events.
        Sniffer.RaiseCapture(eventArgs);
    }

    #endregion

    #region Properties

    [NotNull]
    public NetSdkUAPubSubSniffer Sniffer { get; }

    [NotNull]
    public UAPubSubSubscribeCaptureArguments SubscribeCaptureArguments { get; }

    #endregion
}
