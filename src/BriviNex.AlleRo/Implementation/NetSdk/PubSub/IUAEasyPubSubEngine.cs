using System;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.PubSub.Services.Implementation;
using BriviNex.EasyOpc.UA.PubSub.Services.OperationModel;
using BriviNex.BaseLib.Aliasing;
using BriviNex.EasyOpc.UA.PubSub.Engine;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;

namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.PubSub;

/// <summary>
/// The engine that drives the <see cref="NetSdkEasyUASubscriber"/>. It creates and maintains the UA subscriptions
/// and dispatches OPC UA PubSub dataset messages.
/// </summary>
internal interface IUAEasyPubSubEngine
{
    /// <summary>
    /// Allows getting or setting the adaptable parameters.
    /// </summary>
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    EasyUASubscriberAdaptableParameters AdaptableParameters { get; set; }

    /// <summary>
    /// Determines whether the underlying <see cref="MarshaledResource"/> was already released,
    /// i.e. disposed (or in the process of being disposed).
    /// </summary>
    bool IsDisposed { get; }

    /// <summary>
    /// Allows getting or setting the shared parameters.
    /// </summary>
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    EasyUASubscriberSharedParameters SharedParameters { get; set; }

    /// <summary>
    /// Changes a dataset subscription.
    /// </summary>
    /// <param name="easySubscriber">The client object.</param>
    /// <param name="dataSetSubscriptionChangeArguments">The change arguments.</param>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    void ChangeDataSet([NotNull] NetSdkEasyUASubscriber easySubscriber, [NotNull] EasyUADataSetSubscriptionChangeArguments dataSetSubscriptionChangeArguments);

    /// <summary>
    /// Gets dataset entry index of a dataset based on a given dataset handle.
    /// </summary>
    /// <param name="easySubscriber">The client object.</param>
    /// <param name="dataSetHandle">The dataset handle.</param>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [NotNull]
    EasyUADataSetEntry GetDataSetEntry([CanBeNull] NetSdkEasyUASubscriber easySubscriber, int dataSetHandle);

    /// <summary>
    /// Determines whether a capture entry based on a given capture handle is known to the engine.
    /// </summary>
    /// <param name="sniffer">The sniffer client object.</param>
    /// <param name="captureHandle">The capture handle.</param>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    bool HasCaptureEntry([NotNull] NetSdkUAPubSubSniffer sniffer, int captureHandle);

    /// <summary>
    /// Determines whether a dataset entry based on a given dataset handle is known to the engine.
    /// </summary>
    /// <param name="easySubscriber">The client object.</param>
    /// <param name="dataSetHandle">The dataset handle.</param>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    bool HasDataSetEntry([NotNull] NetSdkEasyUASubscriber easySubscriber, int dataSetHandle);

    /// <summary>
    /// Registers subscriber.
    /// </summary>
    /// <param name="easySubscriber">The client object.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    void RegisterSubscriber([NotNull] NetSdkEasyUASubscriber easySubscriber);

    /// <summary>
    /// Subscribes a sniffer capture.
    /// </summary>
    /// <param name="sniffer">The sniffer client object.</param>
    /// <param name="subscribeCaptureArguments">The subscribe capture arguments.</param>
    /// <param name="adaptableParameters">The adaptable parameters.</param>
    /// <param name="aliasProvider">The alias provider.</param>
    /// <returns>The capture handle.</returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    int SubscribeCapture([NotNull] NetSdkUAPubSubSniffer sniffer, [NotNull] UAPubSubSubscribeCaptureArguments subscribeCaptureArguments,
        [NotNull] EasyUASubscriberAdaptableParameters adaptableParameters, [NotNull] IAliasProvider aliasProvider);

    /// <summary>
    /// Subscribes a dataset.
    /// </summary>
    /// <param name="easySubscriber">The client object.</param>
    /// <param name="subscribeDataSetArguments">The subscribe dataset arguments.</param>
    /// <param name="adaptableParameters">The adaptable parameters.</param>
    /// <param name="aliasProvider">The alias provider.</param>
    /// <returns>The dataset handle.</returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    int SubscribeDataSet([NotNull] NetSdkEasyUASubscriber easySubscriber, [NotNull] EasyUASubscribeDataSetArguments subscribeDataSetArguments,
        [NotNull] EasyUASubscriberAdaptableParameters adaptableParameters, [NotNull] IAliasProvider aliasProvider);

    /// <summary>
    /// Unregisters subscriber.
    /// </summary>
    /// <param name="easySubscriber">The client object.</param>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ObjectDisposedException))]
    void UnregisterSubscriber([NotNull] NetSdkEasyUASubscriber easySubscriber);

    /// <summary>
    /// Unsubscribes a sniffer capture.
    /// </summary>
    /// <param name="sniffer">The sniffer client object.</param>
    /// <param name="handle">The capture handle.</param>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    void UnsubscribeCapture([NotNull] NetSdkUAPubSubSniffer sniffer, int handle);

    /// <summary>
    /// Unsubscribes a dataset.
    /// </summary>
    /// <param name="easySubscriber">The client object.</param>
    /// <param name="handle">The dataset handle.</param>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    void UnsubscribeDataSet([NotNull] NetSdkEasyUASubscriber easySubscriber, int handle);
}
