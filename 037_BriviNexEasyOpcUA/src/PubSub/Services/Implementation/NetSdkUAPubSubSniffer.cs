using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.Implementation.NetSdk.PubSub;
using BriviNex.EasyOpc.UA.PubSub.Services.OperationModel;

namespace BriviNex.EasyOpc.UA.PubSub.Services.Implementation;

/// <summary>
/// Service object that subscribes to and sniffs PubSub captures (the .NET native Client implementation).
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public class NetSdkUAPubSubSniffer : IUAPubSubSniffer
{
	/// <summary>
	/// The <see cref="NetSdkEasyUASubscriber"/> that this object belongs to.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	[JetBrains.Annotations.NotNull]
	internal NetSdkEasyUASubscriber NetSdkSubscriber { get; }

	/// <summary>
	/// The constructor.
	/// </summary>
	/// <param name="netSdkSubscriber">The <see cref="NetSdkEasyUASubscriber"/> that this object belongs to.</param>
	public NetSdkUAPubSubSniffer([JetBrains.Annotations.NotNull] NetSdkEasyUASubscriber netSdkSubscriber)
	{
		Always.RequiresNotNull(netSdkSubscriber);

		NetSdkSubscriber = netSdkSubscriber;
	}

	/// <summary>
	/// Determines whether the specified <paramref name="captureSubscriptionHandle"/> is known as one of captures of this service object.
	/// </summary>
	/// <param name="captureSubscriptionHandle">Handle.</param>
	/// <returns>True if the handle is known.</returns>
	public bool IsKnownCaptureSubscriptionHandle(int captureSubscriptionHandle)
	{
		// Handles are looked up for this sniffer instance, so a handle from another sniffer counts
		// as unknown.
		var state = NetSdkSubscriber.SubscriberEngine.HasCaptureEntry(this, captureSubscriptionHandle);

		return state;
	}

	/// <summary>
	/// Subscribes to PubSub captures.
	/// </summary>
	/// <param name="subscribeCaptureArguments">Arguments for subscription.</param>
	/// <returns>
	/// A subscription handle that the caller can use later to get the state or to unsubscribe.
	/// </returns>
	/// <exception cref="ArgumentNullException">The value of <paramref name="subscribeCaptureArguments"/> cannot be null.</exception>
	public int SubscribeCapture(UAPubSubSubscribeCaptureArguments subscribeCaptureArguments)
	{
		Always.RequiresNotNull(subscribeCaptureArguments);

		// A copy is passed to the engine, so later changes to the caller's arguments cannot change
		// an active subscription.
		var subscribeCaptureArgumentsCopy = new UAPubSubSubscribeCaptureArguments(subscribeCaptureArguments);

		var handle = NetSdkSubscriber.SubscriberEngine.SubscribeCapture(this, subscribeCaptureArgumentsCopy,
			NetSdkSubscriber.EffectiveAdaptableParameters, NetSdkSubscriber.AliasProvider);

		return handle;
	}

	/// <summary>
	/// Unsubscribes a capture.
	/// </summary>
	/// <param name="captureSubscriptionHandle">Capture subscription handle.</param>
	/// <exception cref="ArgumentException">
	///   The value of <paramref name="captureSubscriptionHandle"/> is not a known capture subscription handle.
	/// </exception>
	public void UnsubscribeCapture(int captureSubscriptionHandle)
		=> NetSdkSubscriber.SubscriberEngine.UnsubscribeCapture(this, captureSubscriptionHandle);

	/// <summary>
	/// Event raised when a capture is received from PubSub writer.
	/// </summary>
	[field: System.NonSerialized]
	public event UAPubSubCaptureEventHandler? Capture;

	/// <summary>
	/// Raise the <see cref="Capture"/> event, runs all the event handlers appropriately.
	/// </summary>
	/// <param name="eventArgs">Event arguments for the event.</param>
	internal void RaiseCapture([JetBrains.Annotations.NotNull] UAPubSubCaptureEventArgs eventArgs)
	{
		// Invoke the callback provided in subscription arguments
		UAPubSubSubscribeCaptureArguments subscribeCaptureArguments = eventArgs.Arguments;
		// The per-subscription callback always runs before the shared Capture event handlers. If
		// it throws, the event handlers are not run for this capture.
		RaiseCapture(subscribeCaptureArguments.Callback, eventArgs);

		// Invoke the event handlers
		RaiseCapture(Capture, eventArgs);
	}

	/// <summary>
	/// Raise the Capture event, runs all the event handlers appropriately.
	/// </summary>
	/// <param name="handler">Event handler.</param>
	/// <param name="eventArgs">Event arguments for the event.</param>
	private void RaiseCapture([JetBrains.Annotations.CanBeNull] UAPubSubCaptureEventHandler? handler,
		[JetBrains.Annotations.NotNull] UAPubSubCaptureEventArgs eventArgs)
	{
		// The delegate is read once into a parameter, so an unsubscribe on another thread cannot
		// turn it null between the check and the call.
		handler?.Invoke(this, eventArgs);
	}

}
