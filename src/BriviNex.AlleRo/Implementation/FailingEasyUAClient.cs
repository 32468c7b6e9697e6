/*
 * Stands in for a real OPC UA client and fails every operation with an exception that a derived
 * class supplies. The bulk browse, call, read and write methods never throw; they return one
 * result per argument, and each result carries that exception and the caller's State. Discover
 * throws the exception wrapped in a UAException, and both pull methods throw
 * NotSupportedException. Subscriptions still get real handles from a handle manager guarded by a
 * lock, and subscribing at once raises one failing notification per item. Change, get and
 * unsubscribe calls check handles against that same manager, so handle bookkeeping behaves as it
 * would in a working client.
 */
namespace BriviNex.EasyOpc.UA.Implementation;

using BaseLib.Identification;
using OperationModel;
using BaseLib.Annotations;
using BaseLib.Extensions.Internal;

/// <summary>
/// An OPC UA client that fails every operation with an exception provided by the derived class.
/// </summary>
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
internal abstract class FailingEasyUAClient : BriviNex.BaseLib.DisposableObject, IEasyUAClient
{
    /// <summary>
    /// Used only as the constructor argument of the handle manager below.
    /// </summary>
    private const int HandleOffset = 996000000;

    /// <summary>
    /// Stores the arguments of each subscribed item under its handle; every read or change of it
    /// happens inside a lock on _serialize.
    /// </summary>
    [NotNull]
    private readonly HandleManager<EasyUAMonitoredItemArguments> _handleManager = new(HandleOffset);
    /// <summary>
    /// The lock that serializes every access to _handleManager, so concurrent subscribe and
    /// unsubscribe calls cannot interleave.
    /// </summary>
    [NotNull]
    private readonly object _serialize = new();

    /// <summary>
    /// Only stored and returned by its property; no queue exists, and the pull methods throw
    /// whatever this is set to.
    /// </summary>
    private int _pullDataChangeNotificationQueueCapacity;
    private int _pullEventNotificationQueueCapacity;

    /// <summary>
    /// Called once for each argument element, or once per Discover call, with the public
    /// operation's name and that element; it must not return null.
    /// </summary>
    [NotNull]
    protected abstract Exception CreateInnerException([NotNull] string operationName, [NotNull] object operationArguments);

    [CanBeNull]
    object System.IServiceProvider.GetService([NotNull] Type serviceType)
    {
        // Only IEasyUAClient is answered, with this instance; a request for any other service type
        // gets null.
        if (serviceType == typeof(IEasyUAClient))
        {
            return this;
        }
        return null;
    }

    [System.ComponentModel.DefaultValue(0)]
    [System.ComponentModel.Description("Capacity of the event pull queue for data change notifications.")]
    [System.ComponentModel.DisplayName("Pull Data Change Notification Queue Capacity")]
    public int PullDataChangeNotificationQueueCapacity
    {
        get => _pullDataChangeNotificationQueueCapacity;
        set => _pullDataChangeNotificationQueueCapacity = value;
    }

    [System.ComponentModel.DefaultValue(0)]
    [System.ComponentModel.Description("Capacity of the event pull queue for event notifications.")]
    [System.ComponentModel.DisplayName("Pull Event Notification Queue Capacity")]
    public int PullEventNotificationQueueCapacity
    {
        get => _pullEventNotificationQueueCapacity;
        set => _pullEventNotificationQueueCapacity = value;
    }

    #region Browsing

    /// <summary>
    /// Never contacts a server: the result array has the input's length and order, and element i
    /// holds argument i's State plus a failure. An empty input gives an empty array.
    /// </summary>
    public UANodeElementCollectionResult[] BrowseMultiple(UABrowseArguments[] browseArgumentsArray)
    {
        int count = browseArgumentsArray.Length;
        var resultArray = new UANodeElementCollectionResult[count];
        for (int i = 0; i < count; i++)
        {
            UABrowseArguments arguments = browseArgumentsArray[i];
            resultArray[i] = new UANodeElementCollectionResult(arguments.State, CreateInnerException("BrowseMultiple", arguments));
        }

        return resultArray;
    }

    #endregion

    #region Calling

    /// <summary>
    /// Same pattern as BrowseMultiple: one failing ValueArrayResult per call argument, in input
    /// order.
    /// </summary>
    public BaseLib.OperationModel.ValueArrayResult[] CallMultipleMethods(UACallArguments[] callArgumentsArray)
    {
        int count = callArgumentsArray.Length;
        var resultArray = new BaseLib.OperationModel.ValueArrayResult[count];
        for (int i = 0; i < count; i++)
        {
            UACallArguments arguments = callArgumentsArray[i];
            resultArray[i] = new BaseLib.OperationModel.ValueArrayResult(arguments.State, CreateInnerException("CallMultipleMethods", arguments));
        }

        return resultArray;
    }

    /// <summary>
    /// Nothing is stored for a subscription, so a change only validates handles. It throws on the
    /// first unknown one: for handles [h, 5] where only h is known, the message cites handle 5 at
    /// index 1.
    /// </summary>
    public void ChangeMultipleMonitoredItemSubscriptions(EasyUASubscriptionChangeArguments[] subscriptionChangeArgumentsArray)
    {
        lock (_serialize)
        {
            for (int index = 0; index < subscriptionChangeArgumentsArray.Length; index++)
            {
                int handle = subscriptionChangeArgumentsArray[index].Handle;
                if (!_handleManager.IsKnownHandle(handle))
                {
                    throw new ArgumentException(
                        string.Format(System.Globalization.CultureInfo.CurrentCulture,
                            "Attempt to change a monitored item subscription using an unknown handle {0} at index {1} in OPC Unified Architecture failing client.",
                            handle, index)).SetErrorId("BriviNex.{F5B430F5}");
                }
            }
        }
    }

    #endregion

    #region Class methods

    /// <summary>
    /// Unlike the bulk operations, this one has no per-element result, so the derived exception is
    /// thrown, wrapped by CreateUAException.
    /// </summary>
    public Discovery.UADiscoveryElementCollection Discover(Discovery.UADiscoveryQuery discoveryQuery)
    {
        throw CreateUAException("Discover", discoveryQuery);
    }

    #endregion

    #region Subscription and Event Pulling

    /// <summary>
    /// Returns the arguments stored when the item was subscribed; a handle that was never allocated
    /// or has been freed throws ArgumentException.
    /// </summary>
    public EasyUAMonitoredItemArguments GetMonitoredItemArguments(int handle)
    {
        lock (_serialize)
        {
            if (!_handleManager.FindObject(handle, out EasyUAMonitoredItemArguments arguments))
            {
                throw new ArgumentException(
                    string.Format(System.Globalization.CultureInfo.CurrentCulture,
                        "Attempt to get monitored item arguments using an unknown handle {0} in OPC Unified Architecture failing client.",
                        handle)).SetErrorId("BriviNex.{F82F278C}");
            }
            return arguments;
        }
    }

    public EasyUAMonitoredItemArgumentsDictionary GetMonitoredItemArgumentsDictionary()
    {
        // The copy is filled under the lock, so the caller gets a snapshot that later subscribe or
        // unsubscribe calls do not alter.
        var result = new EasyUAMonitoredItemArgumentsDictionary();
        lock (_serialize)
        {
            foreach (KeyValuePair<int, EasyUAMonitoredItemArguments> pair in _handleManager.GetObjectDictionary())
            {
                result.Add(pair.Key, pair.Value);
            }
        }

        return result;
    }

    /// <summary>
    /// True for every handle allocated by SubscribeMultipleMonitoredItems until it is freed by an
    /// unsubscribe call.
    /// </summary>
    public bool IsKnownMonitoredItemSubscriptionHandle(int handle)
    {
        lock (_serialize)
        {
            return _handleManager.IsKnownHandle(handle);
        }
    }

    [Throws(typeof(ArgumentOutOfRangeException))]
    public EasyUADataChangeNotificationEventArgs[] PullMultipleDataChangeNotifications([ValueLimits(1, int.MaxValue)] int maximumCount, [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
    {
        // There is no notification queue, so this throws for any arguments; the
        // ArgumentOutOfRangeException declared above is never raised here.
        throw new NotSupportedException().SetErrorId("BriviNex.{3A518F6E}");
    }

    [Throws(typeof(ArgumentOutOfRangeException))]
    public EasyUAEventNotificationEventArgs[] PullMultipleEventNotifications([ValueLimits(1, int.MaxValue)] int maximumCount, [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
    {
        // Throws for any arguments, as PullMultipleDataChangeNotifications does.
        throw new NotSupportedException().SetErrorId("BriviNex.{97D25772}");
    }

    /// <summary>
    /// Raised only from SubscribeMultipleMonitoredItems, once for each item subscribed without an
    /// event filter.
    /// </summary>
    [System.ComponentModel.Description("Raised for every significant data change in a subscribed OPC monitored item.")]
    [System.ComponentModel.DisplayName("Data Change Notification")]
    [field: NonSerialized]
    public event EasyUADataChangeNotificationEventHandler DataChangeNotification;

    [System.ComponentModel.Description("Raised when a failure in the eventing infrastructure occurs.")]
    [System.ComponentModel.DisplayName("Eventing Failure")]
    [field: NonSerialized]
    public event BaseLib.FailureEventHandler EventingFailure;

    /// <summary>
    /// Raised only from SubscribeMultipleMonitoredItems, once for each item that has an event
    /// filter.
    /// </summary>
    [System.ComponentModel.Description("Raised for every event generated by a subscribed OPC monitored item.")]
    [System.ComponentModel.DisplayName("Event Notification")]
    [field: NonSerialized]
    public event EasyUAEventNotificationEventHandler EventNotification;

    #endregion

    #region Reading

    /// <summary>
    /// One failing UAAttributeDataResult per read argument, in input order; an empty array gives an
    /// empty result.
    /// </summary>
    public UAAttributeDataResult[] ReadMultiple(UAReadArguments[] readArgumentsArray)
    {
        int count = readArgumentsArray.Length;
        var resultArray = new UAAttributeDataResult[count];
        for (int i = 0; i < count; i++)
        {
            UAReadArguments arguments = readArgumentsArray[i];
            resultArray[i] = new UAAttributeDataResult(arguments.State, CreateInnerException("ReadMultiple", arguments));
        }

        return resultArray;
    }

    #endregion

    #region Subscription

    /// <summary>
    /// Allocates one handle per item, returned in input order, and then fails each item through a
    /// notification. The notification arguments are built inside the lock, but handlers run only
    /// after it is released, so other threads are not held up while they run.
    /// </summary>
    public int[] SubscribeMultipleMonitoredItems(EasyUAMonitoredItemArguments[] monitoredItemArgumentsArray)
    {
        int count = monitoredItemArgumentsArray.Length;
        var resultHandleArray = new int[count];
        var dataChangeEventArgsList = new List<EasyUADataChangeNotificationEventArgs>(count);
        var eventNotificationEventArgsList = new List<EasyUAEventNotificationEventArgs>(count);
        lock (_serialize)
        {
            int index = 0;
            foreach (EasyUAMonitoredItemArguments arguments in monitoredItemArgumentsArray)
            {
                int handle = _handleManager.AllocateHandle(arguments);
                resultHandleArray[index] = handle;
                Exception exception = CreateInnerException("SubscribeMultipleMonitoredItems", arguments);
                // Items with an event filter get an event notification; all other items get a data
                // change notification.
                if (arguments.MonitoringParameters.EventFilter != null)
                {
                    var eventArgs = new EasyUAEventNotificationEventArgs
                    {
                        Arguments = arguments,
                        Exception = exception,
                    };
                    eventNotificationEventArgsList.Add(eventArgs);
                }
                else
                {
                    var eventArgs = new EasyUADataChangeNotificationEventArgs
                    {
                        Arguments = arguments,
                        Exception = exception,
                    };
                    dataChangeEventArgsList.Add(eventArgs);
                }
                index++;
            }
        }

        // Invoke callbacks
        EasyUADataChangeNotificationEventHandler dataChangeNotification = DataChangeNotification;
        // The handler is copied once before the loop, so a handler removed meanwhile cannot become
        // null in the middle. Each data change notification goes to the client-wide event first
        // and then to that item's own callback, and all data changes come before any event
        // notification.
        foreach (EasyUADataChangeNotificationEventArgs eventArgs in dataChangeEventArgsList)
        {
            dataChangeNotification?.Invoke(this, eventArgs);
            eventArgs.Arguments.DataChangeCallback?.Invoke(this, eventArgs);
        }
        EasyUAEventNotificationEventHandler eventNotification = EventNotification;
        foreach (EasyUAEventNotificationEventArgs eventArgs in eventNotificationEventArgsList)
        {
            eventNotification?.Invoke(this, eventArgs);
            eventArgs.Arguments.EventCallback?.Invoke(this, eventArgs);
        }

        return resultHandleArray;
    }

    /// <summary>
    /// Runs in two passes: all handles are checked first, and handles are freed only if every one
    /// is known. So for [a, 7] where 7 is unknown, the exception cites index 1 and a stays
    /// subscribed. The enumerable is read once, inside the lock.
    /// </summary>
    public void UnsubscribeMultipleMonitoredItems(IEnumerable<int> handlesToUnsubscribe)
    {
        lock (_serialize)
        {
            var handlesArray = handlesToUnsubscribe.ToArray();
            for (int index = 0; index < handlesArray.Length; index++)
            {
                int handle = handlesArray[index];
                if (!_handleManager.IsKnownHandle(handle))
                {
                    throw new ArgumentException(
                        string.Format(System.Globalization.CultureInfo.CurrentCulture,
                            "Attempt to unsubscribe a monitored item subscription using an unknown handle {0} at index {1} in OPC Unified Architecture failing client.",
                            handle, index)).SetErrorId("BriviNex.{BE300921}");
                }
            }

            foreach (int handle in handlesArray)
            {
                _handleManager.FreeHandle(handle);
            }
        }
    }

    public void UnsubscribeAllMonitoredItems()
    {
        lock (_serialize)
        {
            // Frees every handle without raising any notification; handles given out earlier then
            // count as unknown.
            _handleManager.FreeAllHandles();
        }
    }

    #endregion

    #region Writing

    /// <summary>
    /// One failing UAWriteResult per write argument, in input order.
    /// </summary>
    public UAWriteResult[] WriteMultiple(UAWriteArguments[] writeArgumentsArray)
    {
        int count = writeArgumentsArray.Length;
        var resultArray = new UAWriteResult[count];
        for (int i = 0; i < count; i++)
        {
            UAWriteArguments arguments = writeArgumentsArray[i];
            resultArray[i] = new UAWriteResult(arguments.State, CreateInnerException("WriteMultiple", arguments));
        }

        return resultArray;
    }

    #endregion

    /// <summary>
    /// Wraps the derived class's exception for operations that throw instead of returning results.
    /// </summary>
    [NotNull]
    private UAException CreateUAException([NotNull] string operationName, [NotNull] object operationArguments)
    {
        return UAException.Create(CreateInnerException(operationName, operationArguments));
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
