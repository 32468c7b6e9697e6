/*
 * Declares the COM-visible, IUnknown-based default interface of the OPC-UA PubSub subscriber
 * object, giving COM and scripting clients its settings and operations as one contract. Besides
 * the widget members brought in through MembersFrom(_NotifyingWidget), it groups
 * notification-queue settings, parameter objects for instance and isolated use, three pull-queue
 * capacities and dataset subscription calls. SubscribeDataSet returns an int, and the
 * dataSetHandle parameters elsewhere identify a subscription by such an integer. Each of the three
 * notification kinds (dataset messages, resolver accesses, subscription resolved) can be pulled
 * singly, as an _ElasticVector or as an object array, each bounded by a timeout in milliseconds.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Aliasing.ComTypes;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Widgets.ComTypes;
using Collections = BriviNex.BaseLib.Collections;
using Testing = BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.PubSub.ComTypes;

#pragma warning disable 108

/// <summary>
/// The EasyUASubscriber object is the main object that allows simple access to OPC-UA PubSub publishers.
/// </summary>
[ComVisible(true)]
[CLSCompliant(false)]
[MembersFrom(typeof(_NotifyingWidget))]
[InterfaceKind(ComInterfaceKind.DefaultInterface)]
[Description("The EasyUASubscriber object is the main object that allows simple access to OPC-UA PubSub publishers.")]
[Guid("30C649D2-ED07-40CC-9BC0-3C629B0CFF5B")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _EasyUASubscriber
{
    /// <summary>
    /// ToString, Equals, GetHashCode and GetType are redeclared here so that they appear in the COM
    /// interface alongside the widget members, each with a Description for help text.
    /// </summary>
    [NotNull]
    [Description("Returns a string that represents the current object.")]
    string ToString();

    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);

    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    Type GetType();

    /// <summary>
    /// DispId(0) makes DisplayString the default COM member, used when a client reads the object
    /// without naming a member; ImplementedThrough routes it to object.ToString.
    /// </summary>
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), "ToString")]
    string DisplayString
    {
        [Description("The display string for the current object.")]
        get;
    }

    /// <summary>
    /// The getter is declared non-null while the setter accepts null, so reading after assigning
    /// null still yields a non-null string by contract.
    /// </summary>
    [NotNull]
    string CustomReference
    {
        [Description("Can be used to distinguish otherwise equal widgets.")]
        get;
        [CanBeNull]
        set;
    }

    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();

    /// <summary>
    /// GetService is declared to throw ArgumentNullException for a null type, while
    /// GetServiceByName accepts a null name and declares no exception; either may return null.
    /// </summary>
    [CanBeNull]
    [Description("Gets the service object of the specified type.")]
    [Throws(typeof(ArgumentNullException))]
    object GetService([NotNull] Type serviceType);

    [CanBeNull]
    [Description("Gets the service object of the specified type, given by type name.")]
    object GetServiceByName([CanBeNull] string serviceTypeName);

    [Description("Determines whether this instance has the same value as a given other instance.")]
    bool ValueEquals([CanBeNull] object other);

    /// <summary>
    /// These three settings govern queued delivery: the queue's capacity, the idle time in
    /// milliseconds before the worker thread stops, and whether queuing is used at all; none of
    /// them declares value limits.
    /// </summary>
    int NotificationQueueCapacity
    {
        [Description("Capacity of the notification queue.")]
        get;
        set;
    }

    int NotificationQueueIdleTimeToSleep
    {
        [Description("The idle time before the internal thread executing the queued notifications is stopped (in milliseconds).")]
        get;
        set;
    }

    bool QueueNotifications
    {
        [Description("Determines whether the component will deliver all notifications in a queued manner.")]
        get;
        set;
    }

    [NotNull]
    _AliasProvider AliasProvider
    {
        [Description("The alias provider to be used for resolving aliases by this component.")]
        get;
        set;
    }

    /// <summary>
    /// Assigning null is declared to throw ArgumentNullException; IsolatedParameters below has the
    /// same rule.
    /// </summary>
    [Testing.InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    Engine.EasyUASubscriberInstanceParameters InstanceParameters
    {
        [Description("Contains parameters that influence the behavior of just this instance of the component.")]
        get;
        set;
    }

    /// <summary>
    /// When Isolated is set, IsolatedParameters supplies the adaptable parameters;
    /// _EasyUASubscriberManagement.AdaptableParameters holds the defaults for non-isolated
    /// subscribers.
    /// </summary>
    bool Isolated
    {
        [Description("Specifies that the EasyUASubscriber object instance works with \"isolated\" connections, those that are not shared with other instances.")]
        get;
        set;
    }

    [Testing.InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    Engine.EasyUASubscriberAdaptableParameters IsolatedParameters
    {
        [Description("Contains parameters that influence the behavior of the component when it is isolated.")]
        get;
        set;
    }

    /// <summary>
    /// Read-only: the dictionary itself is never null, but individual values in it may be.
    /// </summary>
    [ElementsCanBeNull]
    [NotNull]
    StringObjectDictionary LicenseInfo
    {
        [Description("Provides dictionary of license data fields and their values.")]
        get;
    }

    /// <summary>
    /// The allowed range is 0 to Int32.MaxValue inclusive. For example, 0, 2222 and Int32.MaxValue
    /// are listed as valid, while -1 and Int32.MinValue are declared to make the setter throw
    /// ArgumentOutOfRangeException. The two capacities below repeat these limits.
    /// </summary>
    [Testing.PropertyBehavior(true)]
    [Testing.InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [Testing.InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
    [Testing.ValidValue(0)]
    [Testing.ValidValue(1)]
    [Testing.ValidValue(2222)]
    [Testing.ValidValue(33333333)]
    [Testing.ValidValue(Int32.MaxValue)]
    [ValueLimits(0, Int32.MaxValue)]
    int PullDataSetMessageQueueCapacity
    {
        [Description("Capacity of the event pull queue for data set messages.")]
        get;
        [Throws(typeof(ArgumentOutOfRangeException))]
        set;
    }

    [Testing.PropertyBehavior(true)]
    [Testing.InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [Testing.InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
    [Testing.ValidValue(0)]
    [Testing.ValidValue(1)]
    [Testing.ValidValue(2222)]
    [Testing.ValidValue(33333333)]
    [Testing.ValidValue(Int32.MaxValue)]
    [ValueLimits(0, Int32.MaxValue)]
    int PullResolverAccessQueueCapacity
    {
        [Description("Capacity of the event pull queue for resolver accesses.")]
        get;
        [Throws(typeof(ArgumentOutOfRangeException))]
        set;
    }

    [Testing.PropertyBehavior(true)]
    [Testing.InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [Testing.InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
    [Testing.ValidValue(0)]
    [Testing.ValidValue(1)]
    [Testing.ValidValue(2222)]
    [Testing.ValidValue(33333333)]
    [Testing.ValidValue(Int32.MaxValue)]
    [ValueLimits(0, Int32.MaxValue)]
    int PullSubscriptionResolvedQueueCapacity
    {
        [Description("Capacity of the event pull queue for subscription resolved notification.")]
        get;
        [Throws(typeof(ArgumentOutOfRangeException))]
        set;
    }

    /// <summary>
    /// The arguments are typed as object, as in SubscribeDataSet, so the interface itself does not
    /// restrict their type; only null is excluded.
    /// </summary>
    [Description("Changes parameters of an existing dataset subscription.")]
    void ChangeDataSetSubscription([NotNull] object dataSetSubscriptionChangeArguments);

    /// <summary>
    /// Returns one subscription's arguments by handle; GetSubscribeDataSetArgumentsDictionary
    /// returns all of them with no null entries, and IsKnownDataSetSubscriptionHandle tests a
    /// handle without fetching anything.
    /// </summary>
    [Description("Obtains parameters of a specified dataset subscription.")]
    [NotNull]
    OperationModel.EasyUASubscribeDataSetArguments GetSubscribeDataSetArguments(int dataSetHandle);

    [Description("Obtains information about all dataset subscriptions on this IEasyUASubscriber object.")]
    [NotNull]
    [ElementsNotNull]
    OperationModel.EasyUASubscribeDataSetArgumentsDictionary GetSubscribeDataSetArgumentsDictionary();

    [Description("Determines whether the given data set subscription handle is known to this client.")]
    bool IsKnownDataSetSubscriptionHandle(int dataSetHandle);

    /// <summary>
    /// millisecondsTimeout must lie between -1 and Int32.MaxValue; a value such as -2 is declared
    /// to throw ArgumentOutOfRangeException. The result may be null.
    /// </summary>
    [Description("Attempts to pull a dataset message event notification subscribed to by the SubscribeDataSet method.")]
    [CanBeNull]
    [Throws(typeof(ArgumentOutOfRangeException))]
    OperationModel.EasyUADataSetMessageEventArgs PullDataSetMessage(
        [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout);

    /// <summary>
    /// maximumCount must be at least 1, so a value of 0 is declared to throw
    /// ArgumentOutOfRangeException; the timeout has the same lower bound of -1 as the single pull.
    /// The list may be null but holds no null elements. EditorBrowsable(Advanced) keeps it out of
    /// default member lists in editors that honor the attribute.
    /// </summary>
    [Description("Attempts to pull multiple dataset message event notifications, returning a list.")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [CanBeNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentOutOfRangeException))]
    Collections.ComTypes._ElasticVector PullDataSetMessageList(
        [ValueLimits(1, Int32.MaxValue)] int maximumCount,
        [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout);

    /// <summary>
    /// Has the same limits as PullDataSetMessageList but returns a plain object array instead of an
    /// _ElasticVector; the array may be null, and its items are not null.
    /// </summary>
    [Description("Attempts to pull multiple dataset message event notifications.")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [CanBeNull]
    [ItemNotNull]
    [Throws(typeof(ArgumentOutOfRangeException))]
    object[] PullMultipleDataSetMessages(
        [ValueLimits(1, Int32.MaxValue)] int maximumCount,
        [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout);

    [Description("Attempts to pull multiple resolver access event notifications.")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [CanBeNull]
    [ItemNotNull]
    [Throws(typeof(ArgumentOutOfRangeException))]
    object[] PullMultipleResolverAccesses(
        [ValueLimits(1, Int32.MaxValue)] int maximumCount,
        [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout);

    [Description("Attempts to pull multiple subscription resolved event notifications.")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [CanBeNull]
    [ItemNotNull]
    [Throws(typeof(ArgumentOutOfRangeException))]
    object[] PullMultipleSubscriptionResolvedNotifications(
        [ValueLimits(1, Int32.MaxValue)] int maximumCount,
        [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout);

    [Description("Attempts to pull a resolver access notification.")]
    [CanBeNull]
    [Throws(typeof(ArgumentOutOfRangeException))]
    OperationModel.EasyUAResolverAccessEventArgs PullResolverAccess(
        [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout);

    [Description("Attempts to pull multiple resolver access event notifications, returning a list.")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [CanBeNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentOutOfRangeException))]
    Collections.ComTypes._ElasticVector PullResolverAccessList(
        [ValueLimits(1, Int32.MaxValue)] int maximumCount,
        [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout);

    [Description("Attempts to pull a subscription resolved notification.")]
    [CanBeNull]
    [Throws(typeof(ArgumentOutOfRangeException))]
    OperationModel.EasyUASubscriptionResolvedEventArgs PullSubscriptionResolved(
        [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout);

    [Description("Attempts to pull multiple subscription resolved event notifications, returning a list.")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [CanBeNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentOutOfRangeException))]
    Collections.ComTypes._ElasticVector PullSubscriptionResolvedList(
        [ValueLimits(1, Int32.MaxValue)] int maximumCount,
        [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout);

    [Description("Sets the object properties back to their defaults.")]
    void Reset();

    /// <summary>
    /// The returned int is the handle form taken by GetSubscribeDataSetArguments,
    /// IsKnownDataSetSubscriptionHandle and UnsubscribeDataSet. Messages from this subscription can
    /// also be taken with the PullDataSetMessage calls, whose queue is bounded by
    /// PullDataSetMessageQueueCapacity.
    /// </summary>
    [Description("Subscribes to a dataset. The DataSetMessage event is generated for each dataset message received.")]
    int SubscribeDataSet([NotNull] object subscribeDataSetArguments);

    [Description("Unsubscribes from all datasets.")]
    void UnsubscribeAllDataSets();

    /// <summary>
    /// Takes a handle returned by SubscribeDataSet; UnsubscribeAllDataSets above ends every
    /// subscription without needing one.
    /// </summary>
    [Description("Unsubscribes from a dataset specified by its integer handle.")]
    void UnsubscribeDataSet(int dataSetHandle);
}

#pragma warning restore 108
