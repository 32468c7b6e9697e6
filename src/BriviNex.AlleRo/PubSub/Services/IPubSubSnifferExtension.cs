using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Threading.Tasks;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;
using BriviNex.EasyOpc.UA.PubSub.Services.OperationModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.PubSub.Services;

/// <summary>
/// Provides extension methods to the <see cref="IUAPubSubSniffer"/> interface.
/// </summary>
[ComVisible(false)]
public static class IPubSubSnifferExtension
{
    /// <summary>
    /// Requests to get notified about any capture published by the this publisher's PubSub connection.
    /// </summary>
    /// <param name="sniffer">The sniffer.</param>
    /// <param name="subscribeDataSetArguments">Arguments that control subscription to a ReaderGroup or to a DataSetReader.</param>
    /// <param name="callback">A callback method to be invoked for each capture received.</param>
    /// <returns>
    /// An opaque value that can be passed in subsequent calls as parameter.
    /// </returns>
    /// <remarks>
    /// <para>
    /// The callback is executed only if the capture conforms to the combined treatment of subscription arguments and
    /// settings configured using all of &quot;Reader...&quot; parameters.
    /// </para>
    /// </remarks>
    /// <exception cref="ArgumentNullException"><paramref name="sniffer"/> or <paramref name="subscribeDataSetArguments"/> is <b>null</b>.</exception>
    [Throws(typeof(ArgumentNullException))]
    public static int SubscribeCapture([NotNull] this IUAPubSubSniffer sniffer,
        [NotNull] UASubscribeDataSetArguments subscribeDataSetArguments, [CanBeNull] UAPubSubCaptureEventHandler callback)
    {
        // The null checks run before any argument object is built, so a null sniffer fails here
        // rather than at the extension call below.
        Always.RequiresNotNull(sniffer, nameof(sniffer));
        Always.RequiresNotNull(subscribeDataSetArguments, nameof(subscribeDataSetArguments));

        // The callback may be null; the subscription then only feeds the sniffer's shared Capture
        // event, and the capture types take DefaultCaptureTypes.
        return sniffer.SubscribeCapture(new UAPubSubSubscribeCaptureArguments(
            callback,
            subscribeDataSetArguments
        ));
    }

    /// <summary>
    /// Requests to get notified about any capture published by the this publisher's PubSub connection.
    /// </summary>
    /// <param name="sniffer">The sniffer.</param>
    /// <param name="subscribeDataSetArguments">Arguments that control subscription to a ReaderGroup or to a DataSetReader.</param>
    /// <param name="captureTypes">The types of captures (or their groupings) to subscribe to.</param>
    /// <param name="callback">A callback method to be invoked for each capture received.</param>
    /// <returns>
    /// An opaque value that can be passed in subsequent calls as parameter.
    /// </returns>
    /// <remarks>
    /// <para>
    /// The callback is executed only if the capture conforms to the combined treatment of subscription arguments and
    /// settings configured using all of &quot;Reader...&quot; parameters.
    /// </para>
    /// </remarks>
    /// <exception cref="ArgumentNullException"><paramref name="sniffer"/> or <paramref name="subscribeDataSetArguments"/> is <b>null</b>.</exception>
    [Throws(typeof(ArgumentNullException))]
    public static int SubscribeCapture([NotNull] this IUAPubSubSniffer sniffer,
        [NotNull] UASubscribeDataSetArguments subscribeDataSetArguments,
        UAPubSubCaptureTypes captureTypes, [CanBeNull] UAPubSubCaptureEventHandler callback)
    {
        Always.RequiresNotNull(sniffer, nameof(sniffer));
        Always.RequiresNotNull(subscribeDataSetArguments, nameof(subscribeDataSetArguments));

        // Unlike the overload above, the caller's capture types are passed through unchanged
        // instead of DefaultCaptureTypes.
        return sniffer.SubscribeCapture(
            new UAPubSubSubscribeCaptureArguments(
                callback,
                subscribeDataSetArguments,
                captureTypes
            )
        );
    }

    /// <summary>
    /// Requests to get notified about any captures published in this PubSub connection
    /// </summary>
    /// <param name="sniffer">The sniffer.</param>
    /// <param name="subscribeCaptureArgumentsArray">Arguments that control publishing of a data set.</param>
    /// <returns>
    /// An opaque value that can be passed in subsequent calls as parameter.
    /// </returns>
    /// <exception cref="ArgumentNullException"><paramref name="subscribeCaptureArgumentsArray"/> is <b>null</b>.</exception>
    [Throws(typeof(ArgumentNullException))]
    [NotNull]
    public static int[] SubscribeMultipleCaptures([NotNull] this IUAPubSubSniffer sniffer,
        [ItemNotNull] [NotNull] UAPubSubSubscribeCaptureArguments[] subscribeCaptureArgumentsArray)
    {
        Always.RequiresNotNull(sniffer, nameof(sniffer));
        // Every element is checked as well as the array, so a null entry throws before any
        // subscription is made and nothing is left half-subscribed by a null.
        Always.RequiresAllNotNull(subscribeCaptureArgumentsArray, nameof(subscribeCaptureArgumentsArray));

        // Perform the action asynchronously.
        // ToArray() "materializes" the sequence and wait for all the tasks to complete before it is available.
        return subscribeCaptureArgumentsArray.AsParallel().AsOrdered().Select(
            sniffer.SubscribeCapture).ToArray();
    }

    /// <summary>
    /// Unsubscribes multiple captures.
    /// </summary>
    /// <param name="sniffer">The sniffer.</param>
    /// <param name="captureSubscriptionHandleArray">An array of opaque value returned from the <b>SubscribeCapture</b> methods.</param>
    /// <exception cref="ArgumentException">Some of the handle values are not known.</exception>
    /// <exception cref="ArgumentNullException"><paramref name="captureSubscriptionHandleArray"/> is <b>null</b>.</exception>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    public static void UnsubscribeMultipleCaptures([NotNull] this IUAPubSubSniffer sniffer,
        [NotNull] int[] captureSubscriptionHandleArray)
    {
        Always.RequiresNotNull(sniffer, nameof(sniffer));
        Always.RequiresNotNull(captureSubscriptionHandleArray, nameof(captureSubscriptionHandleArray));

        // Check whether all handles are known
        for (var index = 0; index < captureSubscriptionHandleArray.Length; index++)
        {
            var captureSubscriptionHandle = captureSubscriptionHandleArray[index];
            if (!sniffer.IsKnownCaptureSubscriptionHandle(captureSubscriptionHandle))
            {
                // The index in the message points to the first unknown handle; later unknown ones
                // are not reported.
                throw new ArgumentException(
                    $"Attempt to unsubscribe a capture subscription using an unknown handle {captureSubscriptionHandle} at index {index} in OPC UA PubSub sniffer extension."
                ).SetErrorId("BriviNex.{AA538B40}");
            }
        }

        // A handle repeated in the array passes the check above both times but is unsubscribed
        // twice; the second call sees a handle that has already been removed.
        captureSubscriptionHandleArray.OptimizedForEach(sniffer.UnsubscribeCapture);
    }
}
