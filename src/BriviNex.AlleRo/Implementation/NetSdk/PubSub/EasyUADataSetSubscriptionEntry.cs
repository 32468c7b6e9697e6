/*
 * A data set subscription entry that keeps the caller's subscribe arguments and reports empty
 * messages to the subscriber as data set message events. RaiseEmptyMessage checks the message
 * filter of the subscription descriptor and returns without raising anything when that filter
 * blocks both data and event messages. Otherwise CreateMessageEventArgs builds the event arguments
 * from four parts: the operation result, the locators, the stored arguments and the base class's
 * resolved descriptor. EasySubscriber then raises the event.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.PubSub.Engine;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;


namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.PubSub
{

internal sealed class EasyUADataSetSubscriptionEntry : UADataSetSubscriptionEntry
{
    /// <summary>
    /// Each argument is null-checked inline before it reaches the base constructor. The arguments
    /// object is also kept here with its full type.
    /// </summary>
    public EasyUADataSetSubscriptionEntry(
        [NotNull] NetSdkEasyUASubscriber easySubscriber,
        [NotNull] EasyUASubscribeDataSetArguments easySubscribeDataSetArguments,
        [NotNull] EasyUASubscriberAdaptableParameters adaptableParameters) :
        base(Check.PassThroughNonNull(easySubscriber, nameof(easySubscriber)),
            Check.PassThroughNonNull(easySubscribeDataSetArguments, nameof(easySubscribeDataSetArguments)),
            Check.PassThroughNonNull(adaptableParameters, nameof(adaptableParameters)))
    {
        this.EasySubscribeDataSetArguments = easySubscribeDataSetArguments;
    }

    /// <summary>
    /// Fixed at false for every instance of this type.
    /// </summary>
    public override bool CaptureMode => false;

    [NotNull]
    public EasyUASubscribeDataSetArguments EasySubscribeDataSetArguments { get; }

    public override void RaiseEmptyMessage(long tick, DateTimeOffset dateTimeOffset, OperationResult operationResult, UAPubSubLocators pubSubLocators)
    {
        var filter = this.EasySubscribeDataSetArguments.DataSetSubscriptionDescriptor.Filter;
        // Only the case where both flags are false returns. If either data or event messages are
        // allowed, the event is raised.
        if (!filter.AllowDataMessages && !filter.AllowEventMessages)
        {
            return;
        }
        // The event receives the result of TypedClone rather than the locators instance passed in.
        var easyDataSetMessageEventArgs = this.CreateMessageEventArgs(operationResult,
            pubSubLocators.TypedClone());
        this.EasySubscriber.RaiseDataSetMessage(easyDataSetMessageEventArgs);
    }

    /// <summary>
    /// ResolvedDataSetSubscriptionDescriptor comes from the base class, so the event holds both the
    /// requested and the resolved descriptor.
    /// </summary>
    [NotNull]
    internal EasyUADataSetMessageEventArgs CreateMessageEventArgs(
        [NotNull] OperationResult operationResult,
        [NotNull] UAPubSubLocators pubSubLocators)
    {
        return new EasyUADataSetMessageEventArgs(operationResult, this.EasySubscribeDataSetArguments,
            this.ResolvedDataSetSubscriptionDescriptor, pubSubLocators);
    }
}

}
