using System.Linq;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.EasyOpc.UA.PubSub.Services;

/// <summary>
/// Extensions to the <see cref="IUAPubSubSniffer"/> interface.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public static class IPubSubSnifferExtension
{
	/// <summary>
	/// Subscribed to PubSub captures, with specified dataSet and event handler.
	/// </summary>
	/// <param name="sniffer">Object that implements the service.</param>
	/// <param name="subscribeDataSetArguments">Arguments of the Subscribe to dataSet subscription containing information such as PubSub domain locator and additional/advanced subscription arguments.</param>
	/// <param name="callback">The event handler with callback.</param>
	/// <returns>
	/// A subscription handle that the caller can use later to get the state or to unsubscribe.
	/// </returns>
	/// <exception cref="ArgumentNullException">The value of <paramref name="sniffer"/> cannot be null.</exception>
	/// <exception cref="ArgumentNullException">The value of <paramref name="subscribeDataSetArguments"/> cannot be null.</exception>
	[BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
	public static int SubscribeCapture([JetBrains.Annotations.NotNull] this IUAPubSubSniffer sniffer,
		[JetBrains.Annotations.NotNull] BriviNex.EasyOpc.UA.PubSub.OperationModel.UASubscribeDataSetArguments subscribeDataSetArguments,
		[JetBrains.Annotations.CanBeNull] UAPubSubCaptureEventHandler callback)
	{
		// Checked here so a null sniffer fails with an argument error instead of a null reference
		// on the call below.
		BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(sniffer);
		BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(subscribeDataSetArguments);

		// The callback and data set arguments are wrapped with the default capture types, which
		// are all types.
		return (sniffer.SubscribeCapture(new OperationModel.UAPubSubSubscribeCaptureArguments(callback,
			subscribeDataSetArguments)));
	}

	/// <summary>
	/// Subscribed to PubSub captures, with specified dataSet and event handler.
	/// </summary>
	/// <param name="sniffer">Object that implements the service.</param>
	/// <param name="subscribeDataSetArguments">Arguments of the Subscribe to dataSet subscription containing information such as PubSub domain locator and additional/advanced subscription arguments.</param>
	/// <param name="captureTypes">Types of captures to subscribe to.</param>
	/// <param name="callback">The event handler with callback.</param>
	/// <returns>
	/// A subscription handle that the caller can use later to get the state or to unsubscribe.
	/// </returns>
	/// <exception cref="ArgumentNullException">The value of <paramref name="sniffer"/> cannot be null.</exception>
	/// <exception cref="ArgumentNullException">The value of <paramref name="subscribeDataSetArguments"/> cannot be null.</exception>
	[BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
	public static int SubscribeCapture([JetBrains.Annotations.NotNull] this IUAPubSubSniffer sniffer,
		[JetBrains.Annotations.NotNull] BriviNex.EasyOpc.UA.PubSub.OperationModel.UASubscribeDataSetArguments subscribeDataSetArguments, UAPubSubCaptureTypes captureTypes,
		[JetBrains.Annotations.CanBeNull] UAPubSubCaptureEventHandler callback)
	{
		BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(sniffer);
		BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(subscribeDataSetArguments);

		// Same as the overload above, except the caller's capture types are passed through
		// unchanged.
		return (sniffer.SubscribeCapture(new OperationModel.UAPubSubSubscribeCaptureArguments(callback,
			subscribeDataSetArguments, captureTypes)));
	}

	/// <summary>
	/// Subscribes to multiple PubSub captures.
	/// </summary>
	/// <param name="sniffer">Object that implements the service.</param>
	/// <param name="subscribeCaptureArgumentsArray">Parameter containing PubSub capture subscription specifications.</param>
	/// <returns>
	/// Subscription handles that the caller can use later to get the state or to unsubscribe.
	/// </returns>
	/// <exception cref="ArgumentNullException">The value of <paramref name="sniffer"/> cannot be null.</exception>
	/// <exception cref="ArgumentNullException">The value of <paramref name="subscribeCaptureArgumentsArray"/> cannot be null.</exception>
	/// <exception cref="ArgumentNullException">One of the items in parameter <paramref name="subscribeCaptureArgumentsArray"/> cannot be null.</exception>
	[BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
	[JetBrains.Annotations.NotNull]
	public static int[] SubscribeMultipleCaptures([JetBrains.Annotations.NotNull] this IUAPubSubSniffer sniffer,
		[JetBrains.Annotations.NotNull, JetBrains.Annotations.ItemNotNull] OperationModel.UAPubSubSubscribeCaptureArguments[] subscribeCaptureArgumentsArray)
	{
		BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(sniffer);
		// Every element is checked before any subscription is made, so one null entry means no
		// subscriptions are created at all.
		BriviNex.BaseLib.Diagnostics.Always.RequiresAllNotNull(subscribeCaptureArgumentsArray);

		// AsOrdered keeps the result aligned with the input, so handle i belongs to arguments i
		// even though the subscribe calls run in parallel. An empty array gives an empty handle
		// array.
		return (subscribeCaptureArgumentsArray.AsParallel().AsOrdered()
			.Select(sniffer.SubscribeCapture).ToArray());
	}

	/// <summary>
	/// Unsubscribes from multiple PubSub captures.
	/// </summary>
	/// <param name="sniffer">Object that implements the service.</param>
	/// <param name="captureSubscriptionHandleArray">Specifies Handle of the subscription to be released.</param>
	/// <exception cref="ArgumentNullException">The value of <paramref name="sniffer"/> cannot be null.</exception>
	/// <exception cref="ArgumentNullException">The value of <paramref name="captureSubscriptionHandleArray"/> cannot be null.</exception>
	/// <exception cref="ArgumentException">One of the handles in <paramref name="captureSubscriptionHandleArray"/> is not a known PubSub capture subscription handle.</exception>
	/// <exception cref="AggregateException">Unsubscribing from PubSub capture subscription failed for one or more of the captureSubscriptionHandle - whereas some of the captures may have actually been unsubscribed.</exception>
	[BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentException))]
	[BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
	public static void UnsubscribeMultipleCaptures([JetBrains.Annotations.NotNull] this IUAPubSubSniffer sniffer,
		[JetBrains.Annotations.NotNull] int[] captureSubscriptionHandleArray)
	{
		BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(sniffer);
		BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(captureSubscriptionHandleArray);

		// Pre-check
		for (int i = 0; i < captureSubscriptionHandleArray.Length; i++)
		{
			// All handles are checked before any is released, so an unknown handle means nothing
			// at all is unsubscribed.
			int subscriptionHandle = captureSubscriptionHandleArray[i];
			// The check and the later unsubscribe are separate calls, so a handle released
			// elsewhere in between can still fail in the parallel step.
			if (!sniffer.IsKnownCaptureSubscriptionHandle(subscriptionHandle))
			{
				// The index is in the message so the caller can find the bad entry when the array
				// holds duplicates or many handles.
				throw new System.ArgumentException(string.Format(
					System.Globalization.CultureInfo.CurrentCulture,
					"Attempt to unsubscribe a capture subscription using an unknown handle {0} at index {1} in OPC UA PubSub sniffer extension.", subscriptionHandle, i)).SetErrorId("BriviNex.{AA538B40}");
			}
		}

		// Unsubscribe
		BriviNex.BaseLib.Threading.Tasks.ParallelUtilities.OptimizedForEach(captureSubscriptionHandleArray, sniffer.UnsubscribeCapture);
	}
}
