/*
 * Data set subscription entry that passes its subscriber, subscribe arguments and adaptable
 * parameters to the base after null checks. It keeps the arguments and, on an empty-message
 * notification, raises a data set message event on the subscriber, unless the subscription filter
 * admits neither data nor event messages.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.Implementation.NetSdk;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.PubSub.Engine;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;
using PubSubOperationModel = BriviNex.EasyOpc.UA.PubSub.OperationModel;


namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.PubSub
{
    internal sealed class EasyUADataSetSubscriptionEntry : UADataSetSubscriptionEntry
    {
        // --- Construction -------------------------------------------------

        public EasyUADataSetSubscriptionEntry(
            [NotNull] NetSdkEasyUASubscriber easySubscriber,
            [NotNull] EasyUASubscribeDataSetArguments easySubscribeDataSetArguments,
            [NotNull] EasyUASubscriberAdaptableParameters adaptableParameters)
            : base(Check.PassThroughNonNull(easySubscriber, nameof(easySubscriber)), Check.PassThroughNonNull(easySubscribeDataSetArguments, nameof(easySubscribeDataSetArguments)), Check.PassThroughNonNull(adaptableParameters, nameof(adaptableParameters)))
        {
            // The arguments are kept here because the filter they carry is read on every
            // empty-message notification.
            this.EasySubscribeDataSetArguments = easySubscribeDataSetArguments;
        }

        public override bool CaptureMode => false;

        [NotNull]
        public EasyUASubscribeDataSetArguments EasySubscribeDataSetArguments { get; }

        public override void RaiseEmptyMessage(long tick, System.DateTimeOffset dateTimeOffset,
            OperationResult operationResult, UAPubSubLocators pubSubLocators)
        {
            UASubscribeDataSetFilter filter = this.EasySubscribeDataSetArguments.DataSetSubscriptionDescriptor.Filter;
            // If the filter admits neither data nor event messages, no empty message is sent, so
            // such a subscriber also gets no error notifications.
            if (!filter.AllowDataMessages && !filter.AllowEventMessages)
            {
                return;
            }

            // The locators are cloned so the event args keep their own copy, apart from the
            // caller's object.
            var args = new EasyUADataSetMessageEventArgs(operationResult, this, pubSubLocators.TypedClone());
            this.EasySubscriber.RaiseDataSetMessage(args);
        }
    }

}
