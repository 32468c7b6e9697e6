using System.Diagnostics;
using BriviNex.EasyOpc.UA.Implementation.NetSdk.PubSub;
using BriviNex.EasyOpc.UA.PubSub.Services.OperationModel;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA.PubSub.Services.Implementation;

/// <summary>
/// Provides notifications about any captures delivered to the machine and otherwise not available for consumption.
/// </summary>
/// <remarks>
/// <para>
/// The difference between this interface and <see cref="IUAPubSubReceiver"/> is that
/// this &quot;sniffer&quot; will allow several subscribers to coexist in the same application,
/// where each subscriber may use different resolving logic.
/// </para>
/// </remarks>
[ComVisible(false)]
public class NetSdkUAPubSubSniffer : IUAPubSubSniffer
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="netSdkSubscriber">The associated NET-SDK subscriber.</param>
    public NetSdkUAPubSubSniffer([NotNull] NetSdkEasyUASubscriber netSdkSubscriber)
    {
        Always.RequiresNotNull(netSdkSubscriber, nameof(netSdkSubscriber));
        NetSdkSubscriber = netSdkSubscriber;
    }

    /// <inheritdoc />
    public bool IsKnownCaptureSubscriptionHandle(int captureSubscriptionHandle)
    {
        // The engine is queried with this sniffer, so a handle issued through another sniffer
        // counts as unknown here.
        return NetSdkSubscriber.SubscriberEngine.HasCaptureEntry(this, captureSubscriptionHandle);
    }

    /// <inheritdoc />
    [field: NonSerialized]
    public event UAPubSubCaptureEventHandler? Capture;

    /// <inheritdoc />
    public int SubscribeCapture(UAPubSubSubscribeCaptureArguments subscribeCaptureArguments)
    {
        Always.RequiresNotNull(subscribeCaptureArguments, nameof(subscribeCaptureArguments));

        // This is to make sure the arguments are never changed after they are set.
        var argumentsCopy = new UAPubSubSubscribeCaptureArguments(subscribeCaptureArguments);
        // The subscriber's current effective parameters and alias provider are used at the time of
        // subscribing.
        return NetSdkSubscriber.SubscriberEngine
            .SubscribeCapture(this, argumentsCopy, NetSdkSubscriber.EffectiveAdaptableParameters, NetSdkSubscriber.AliasProvider);
    }

    /// <inheritdoc />
    public void UnsubscribeCapture(int captureSubscriptionHandle)
    {
        NetSdkSubscriber.SubscriberEngine.UnsubscribeCapture(this, captureSubscriptionHandle);
    }

    /// <summary>
    /// Gets a reference to the associated NET-SDK subscriber.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    internal NetSdkEasyUASubscriber NetSdkSubscriber { get; }

    // ReSharper disable once UnusedParameter.Global
    internal void RaiseCapture([NotNull] UAPubSubCaptureEventArgs eventArgs)
    {
        var subscribeCaptureArguments = eventArgs.Arguments;
        // The subscription's own callback runs before the shared Capture event handlers.
        RaiseCapture(subscribeCaptureArguments.Callback, eventArgs);
        // The same event-args instance goes to both handlers, so changes the callback makes to it
        // are seen by the Capture handlers, and an exception thrown by the callback means the
        // event is never raised.
        RaiseCapture(Capture, eventArgs);

    }

    private void RaiseCapture(
        [CanBeNull] UAPubSubCaptureEventHandler? handler,
        [NotNull] UAPubSubCaptureEventArgs eventArgs)
    {
        // A null handler is skipped, so a subscription with no callback or an event with no
        // subscribers simply does nothing.
        if (handler != null)
        {
            handler(this, eventArgs);
        }
    }
}
