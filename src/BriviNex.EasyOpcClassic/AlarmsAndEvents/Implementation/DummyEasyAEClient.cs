/*
 * Stands in for an OPC Alarms and Events client while doing no real work. Only the queue capacity
 * keeps state: it stores a number and gives it back. The service lookup returns null, the
 * supported technologies are reported as none, and disposal does nothing. Every subscription,
 * browse, query and condition operation throws NotImplementedException tagged with its own error
 * id. The two events are declared but this class never raises them.
 */
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.ValueDomains;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Implementation;

/// <summary>
/// Easy AE client – Dummy implementation.
/// </summary>
internal class DummyEasyAEClient: IEasyAEClient
{
    #region Private fields

    /// <summary>
    /// Backing store for PullNotificationQueueCapacity; nothing else in this class reads it.
    /// </summary>
    private int _pullNotificationQueueCapacity;

    #endregion

    #region IServiceContainer interface implementation

    /// <summary>
    /// Returns null for every requested type, so callers asking this client for a service get
    /// nothing.
    /// </summary>
    [CanBeNull]
    public object GetService([NotNull] Type serviceType)
    {
        return null;
    }

    #endregion

    #region IEasyAEClient Members

    /// <summary>
    /// The value is stored and returned unchanged; for example, setting 500 makes the getter return
    /// 500.
    /// </summary>
    [ValueLimits(0, int.MaxValue)]
    public int PullNotificationQueueCapacity
    {
        get { return _pullNotificationQueueCapacity; }
        set { _pullNotificationQueueCapacity = value; }
    }

    /// <summary>
    /// Reports no OPC technology, so callers that check this flag before calling operations see
    /// that none are offered.
    /// </summary>
    public OpcTechnologies SupportedTechnologies
    {
        get { return OpcTechnologies.None; }
    }

// ReSharper disable MemberHidesStaticFromOuterClass

    public EasyAEEventsSubscriptionArguments GetEventsSubscriptionArguments(int handle)
    {
        // SetErrorId attaches a distinct identifier to each thrown exception, so logs show which
        // dummy member was called.
        throw (new NotImplementedException()).SetErrorId("BriviNex.{C5A26AFA}");
    }

// ReSharper restore MemberHidesStaticFromOuterClass

    public bool IsKnownEventsSubscriptionHandle(int handle)
    {
        throw (new NotImplementedException()).SetErrorId("BriviNex.{8CAFE25C}");
    }

// ReSharper disable MemberHidesStaticFromOuterClass

    public AEConditionState GetConditionState(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor,
                              string conditionName, long[] attributes)
    {
        // Throws regardless of the arguments, including null descriptors or an empty attribute
        // array.
        throw (new NotImplementedException()).SetErrorId("BriviNex.{E0EF5663}");
    }

    [Throws(typeof(ArgumentOutOfRangeException))]
    public void AcknowledgeCondition(ServerDescriptor serverDescriptor,
                                     AENodeDescriptor sourceDescriptor, string conditionName,
                                     DateTime activeTime, [ValueLimits(0L, uint.MaxValue)] long cookie, string acknowledgerId, string comment)
    {
        throw (new NotImplementedException()).SetErrorId("BriviNex.{528438AB}");
    }

// ReSharper restore MemberHidesStaticFromOuterClass

    public ServerElementCollection BrowseServers(
        [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string location, OpcTechnologies technologies)
    {
        throw (new NotImplementedException()).SetErrorId("BriviNex.{2693EBC9}");
    }

    public AENodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor, AENodeDescriptor parentNodeDescriptor,
                                               AEBrowseParameters browseParameters)
    {
        throw (new NotImplementedException()).SetErrorId("BriviNex.{9F626AE2}");
    }

    public AECategoryElementCollection QueryEventCategories(ServerDescriptor serverDescriptor, AEEventType eventTypes)
    {
        throw (new NotImplementedException()).SetErrorId("BriviNex.{85802E50}");
    }

// ReSharper disable MemberHidesStaticFromOuterClass

    public AEConditionElementCollection QuerySourceConditions(ServerDescriptor serverDescriptor, AENodeDescriptor sourceNodeDescriptor)
    {
        throw (new NotImplementedException()).SetErrorId("BriviNex.{F9DD3543}");
    }

// ReSharper restore MemberHidesStaticFromOuterClass

#pragma warning disable 649
    [field: NonSerialized]
    public event EasyAENotificationEventHandler Notification;
#pragma warning restore 649

    /// <summary>
    /// No handle is ever issued, so the handle-taking methods below cannot receive a handle
    /// obtained from this client.
    /// </summary>
    public int SubscribeEvents(EasyAEEventsSubscriptionArguments arguments)
    {
        throw (new NotImplementedException()).SetErrorId("BriviNex.{D8EC5C5D}");
    }

    public void ChangeEventSubscription(int handle, int notificationRate, AESubscriptionFilter filter, bool active)
    {
        // The rate check runs before the throw, so any failure it reports comes ahead of
        // NotImplementedException.
        AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
        throw (new NotImplementedException()).SetErrorId("BriviNex.{36C76954}");
    }

    public void RefreshEventSubscription(int handle)
    {
        throw (new NotImplementedException()).SetErrorId("BriviNex.{BC4A7392}");
    }

    public void UnsubscribeEvents(int handle)
    {
        throw (new NotImplementedException()).SetErrorId("BriviNex.{ED3691D7}");
    }

    public void UnsubscribeAllEvents()
    {
        throw (new NotImplementedException()).SetErrorId("BriviNex.{9F4EF4D5}");
    }

    /// <summary>
    /// Throws even for arguments inside the declared limits; this class never reads the queue
    /// capacity.
    /// </summary>
    [Throws(typeof(ArgumentOutOfRangeException))]
    public EasyAENotificationEventArgs[] PullMultipleNotifications(
        [ValueLimits(1, int.MaxValue)] int maximumCount, [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
    {
        throw (new NotImplementedException()).SetErrorId("BriviNex.{2A7DD6D3}");
    }

    /// <summary>
    /// Marked NonSerialized so serializing this object does not also write out its subscribers.
    /// </summary>
    [field: NonSerialized]
// ReSharper disable once EventNeverSubscribedTo.Global
    [Description("Raised when a failure in the eventing infrastructure occurs.")]
    public event FailureEventHandler EventingFailure;

    #endregion

    #region IDisposable Members

    /// <summary>
    /// Holds no resources, so there is nothing to release, and calling this more than once has no
    /// effect.
    /// </summary>
    public void Dispose()
    {
    }

    #endregion
}
