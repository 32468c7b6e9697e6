using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.ServiceModel;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;

namespace BriviNex.EasyOpc.UA.PubSub;

/// <summary>
/// Represents an OPC UA subscriber object.
/// </summary>
[ComVisible(false)]
[ServiceContract(Namespace = "http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc.UA.PubSub", SessionMode = SessionMode.Required)]
[ExceptionContractAnnotation(true)]
public interface IEasyUASubscriber : IDisposable, IServiceProvider
{
    /// <summary>
    /// Capacity of the event pull queue for dataset message notifications.
    /// </summary>
    /// <seealso cref="IEasyUASubscriber.PullMultipleDataSetMessages" />
    [DataMember]
    [PropertyBehavior(true)]
    [Description("Capacity of the event pull queue for dataset message notifications.")]
    [ValueLimits(0, int.MaxValue)]
    [ValidValue(0)]
    [ValidValue(1)]
    [ValidValue(2222)]
    [ValidValue(33333333)]
    [ValidValue(int.MaxValue)]
    [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    int PullDataSetMessageQueueCapacity { [ThrowsNothing] get; [Throws(typeof(ArgumentOutOfRangeException))] set; }

    /// <summary>
    /// Capacity of the event pull queue for resolver access notifications.
    /// </summary>
    /// <seealso cref="IEasyUASubscriber.PullMultipleResolverAccesses" />
    [DataMember]
    [PropertyBehavior(true)]
    [Description("Capacity of the event pull queue for resolver access notifications.")]
    [ValueLimits(0, int.MaxValue)]
    [ValidValue(0)]
    [ValidValue(1)]
    [ValidValue(2222)]
    [ValidValue(33333333)]
    [ValidValue(int.MaxValue)]
    [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    int PullResolverAccessQueueCapacity { [ThrowsNothing] get; [Throws(typeof(ArgumentOutOfRangeException))] set; }

    /// <summary>
    /// Capacity of the event pull queue for subscription resolved notifications.
    /// </summary>
    /// <seealso cref="IEasyUASubscriber.PullMultipleSubscriptionResolvedNotifications" />
    [DataMember]
    [PropertyBehavior(true)]
    [Description("Capacity of the event pull queue for subscription resolved notifications.")]
    [ValueLimits(0, int.MaxValue)]
    [ValidValue(0)]
    [ValidValue(1)]
    [ValidValue(2222)]
    [ValidValue(33333333)]
    [ValidValue(int.MaxValue)]
    [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    int PullSubscriptionResolvedQueueCapacity { [ThrowsNothing] get; [Throws(typeof(ArgumentOutOfRangeException))] set; }

    /// <summary>
    /// Changes a dataset subscription.
    /// </summary>
    /// <param name="dataSetSubscriptionChangeArguments">The dataset subscription change arguments.</param>
    [OperationContract]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ObjectDisposedException))]
    void ChangeDataSetSubscription([NotNull] EasyUADataSetSubscriptionChangeArguments dataSetSubscriptionChangeArguments);

    /// <summary>
    /// Gets subscribe dataset arguments of a dataset.
    /// </summary>
    /// <param name="dataSetHandle">The dataset handle.</param>
    [OperationContract]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ObjectDisposedException))]
    [NotNull]
    EasyUASubscribeDataSetArguments GetSubscribeDataSetArguments(int dataSetHandle);

    /// <summary>
    /// Gets an array of subscribe dataset arguments of all datasets.
    /// </summary>
    [OperationContract]
    [Throws(typeof(ObjectDisposedException))]
    [ElementsNotNull]
    [NotNull]
    EasyUASubscribeDataSetArgumentsDictionary GetSubscribeDataSetArgumentsDictionary();

    /// <summary>
    /// Determines whether the given data set subscription handle is known to this client.
    /// </summary>
    /// <param name="dataSetHandle">The data set handle.</param>
    [OperationContract]
    [Throws(typeof(ObjectDisposedException))]
    [Description("Determines whether the given data set subscription handle is known to this client.")]
    bool IsKnownDataSetSubscriptionHandle(int dataSetHandle);

    /// <summary>
    /// Returns <paramref name="maximumCount"/> or less messages from the dataset message notification queue.
    /// </summary>
    /// <param name="maximumCount">Maximum number of dataset messages to pull.</param>
    /// <param name="millisecondsTimeout">Maximum number of milliseconds to wait before at least one element gets queued.</param>
    /// <seealso cref="PullDataSetMessageQueueCapacity" />
    /// <remarks>
    /// Note that the capacity of the queue must be non-zero in order to have some messages independently enqueued.
    /// If there are undelivered enqueued events on the client when this method is called, it returns immediately,
    /// even if fewer than <paramref name="maximumCount"/> have been pulled.
    /// </remarks>
    [OperationContract]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(ObjectDisposedException))]
    [CanBeNull]
    [ItemNotNull]
    EasyUADataSetMessageEventArgs[] PullMultipleDataSetMessages([ValueLimits(1, int.MaxValue)] int maximumCount, [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout);

    /// <summary>
    /// Returns <paramref name="maximumCount"/> or less objects from the resolver access notification queue.
    /// </summary>
    /// <param name="maximumCount">Maximum number of resolver accesses to pull.</param>
    /// <param name="millisecondsTimeout">Maximum number of milliseconds to wait before at least one element gets queued.</param>
    /// <seealso cref="PullResolverAccessQueueCapacity" />
    /// <remarks>
    /// Note that the capacity of the queue must be non-zero in order to have some events independently enqueued.
    /// If there are undelivered enqueued events on the client when this method is called, it returns immediately,
    /// even if fewer than <paramref name="maximumCount"/> have been pulled.
    /// </remarks>
    [OperationContract]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(ObjectDisposedException))]
    [CanBeNull]
    [ItemNotNull]
    EasyUAResolverAccessEventArgs[] PullMultipleResolverAccesses([ValueLimits(1, int.MaxValue)] int maximumCount, [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout);

    /// <summary>
    /// Returns <paramref name="maximumCount"/> or less notifications from the subscription resolved notification queue.
    /// </summary>
    /// <param name="maximumCount">Maximum number of pull notifications to pull.</param>
    /// <param name="millisecondsTimeout">Maximum number of milliseconds to wait before at least one element gets queued.</param>
    /// <seealso cref="PullSubscriptionResolvedQueueCapacity" />
    /// <remarks>
    /// Note that the capacity of the queue must be non-zero in order to have some events independently enqueued.
    /// If there are undelivered enqueued events on the client when this method is called, it returns immediately,
    /// even if fewer than <paramref name="maximumCount"/> have been pulled.
    /// </remarks>
    [OperationContract]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(ObjectDisposedException))]
    [CanBeNull]
    [ItemNotNull]
    EasyUASubscriptionResolvedEventArgs[] PullMultipleSubscriptionResolvedNotifications([ValueLimits(1, int.MaxValue)] int maximumCount, [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout);

    /// <summary>
    /// Subscribes a dataset.
    /// </summary>
    /// <param name="subscribeDataSetArguments">The subscribe dataset arguments.</param>
    [OperationContract]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    int SubscribeDataSet([NotNull] EasyUASubscribeDataSetArguments subscribeDataSetArguments);

    /// <summary>
    /// Unsubscribes all datasets.
    /// </summary>
    [OperationContract]
    [Throws(typeof(ObjectDisposedException))]
    void UnsubscribeAllDataSets();

    /// <summary>
    /// Unsubscribes a dataset.
    /// </summary>
    /// <param name="dataSetHandle">The dataset handle.</param>
    [OperationContract]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ObjectDisposedException))]
    void UnsubscribeDataSet(int dataSetHandle);

    /// <summary>
    /// Raised for every OPC UA PubSub dataset message received.
    /// </summary>
    /// <seealso cref="PullMultipleDataSetMessages"/>
    [Description("Raised for every OPC UA PubSub dataset message received.")]
    event EasyUADataSetMessageEventHandler DataSetMessage;

    /// <summary>
    /// Raised when a failure in the eventing infrastructure occurs.
    /// </summary>
    [Description("Raised when a failure in the eventing infrastructure occurs.")]
    event FailureEventHandler EventingFailure;

    /// <summary>
    /// Raised when the OPC UA PubSub resolver accesses its target.
    /// </summary>
    /// <seealso cref="PullMultipleResolverAccesses"/>
    [Description("Raised when the OPC UA PubSub resolver accesses its target.")]
    event EasyUAResolverAccessEventHandler ResolverAccess;

    /// <summary>
    /// Raised when the OPC UA PubSub has resolved the dataset subscription.
    /// </summary>
    /// <seealso cref="PullMultipleSubscriptionResolvedNotifications"/>
    [Description("Raised when the OPC UA PubSub has resolved the dataset subscription.")]
    event EasyUASubscriptionResolvedEventHandler SubscriptionResolved;
}
