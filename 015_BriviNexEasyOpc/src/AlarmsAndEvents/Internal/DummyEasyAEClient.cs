using System;
using System.Collections.Generic;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Internal;

internal class DummyEasyAEClient : IEasyAEClient
{
    [CanBeNull]
    public object? GetService([NotNull] Type serviceType)
    {
        return null;
    }

    /// <summary>
    /// Yields an empty sequence, so this client claims no handle range at all.
    /// </summary>
    public IEnumerable<Int32Range> HandleRanges
    {
        get { return System.Linq.Enumerable.Empty<Int32Range>(); }
    }

    public OpcTechnologies SupportedTechnologies
    {
        // Reports an empty technology set.
        get { return OpcTechnologies.None; }
    }

    /// <summary>
    /// This and each operation below throw NotImplementedException without looking at their
    /// arguments, so a null argument is not rejected with an argument exception here.
    /// </summary>
    public bool IsKnownEventSubscriptionHandle(int handle)
    {
        throw new NotImplementedException();
    }

    public AEConditionState GetConditionState(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor, string conditionName,
        long[] attributes)
    {
        throw new NotImplementedException();
    }

    public void AcknowledgeCondition(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor, string conditionName,
        DateTime activeTime, long cookie, string acknowledgerId, string comment)
    {
        throw new NotImplementedException();
    }

    public ServerElementCollection BrowseServers(string location, OpcTechnologies technologies)
    {
        throw new NotImplementedException();
    }

    public AENodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor, AENodeDescriptor parentNodeDescriptor,
        AEBrowseParameters browseParameters)
    {
        throw new NotImplementedException();
    }

    public AECategoryElementCollection QueryEventCategories(ServerDescriptor serverDescriptor, AEEventType eventTypes)
    {
        throw new NotImplementedException();
    }

    public AEConditionElementCollection QuerySourceConditions(ServerDescriptor serverDescriptor, AENodeDescriptor sourceNodeDescriptor)
    {
        throw new NotImplementedException();
    }

    public int SubscribeEvents(ServerDescriptor serverDescriptor, AESubscriptionParameters subscriptionParameters,
        bool refreshWhenActive, EasyAENotificationEventHandler? callback, object? state)
    {
        throw new NotImplementedException();
    }

    public void ChangeEventSubscription(int handle, int notificationRate, AESubscriptionFilter filter, bool active)
    {
        // The rate check runs first, so an invalid notification rate fails with that check's
        // exception before NotImplementedException is reached.
        AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));

        throw new NotImplementedException();
    }

    public void RefreshEventSubscription(int handle)
    {
        throw new NotImplementedException();
    }

    public void UnsubscribeEvents(int handle)
    {
        throw new NotImplementedException();
    }

    public void UnsubscribeAllEvents()
    {
        throw new NotImplementedException();
    }

    public EasyAENotificationEventArgs PullNotification(int millisecondsTimeout)
    {
        throw new NotImplementedException();
    }

    public EasyAENotificationEventArgs[] PullMultipleNotifications(int millisecondsTimeout)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// No member of this class invokes Notification or EventingFailure, so handlers attached here
    /// are never called.
    /// </summary>
    [field: NonSerialized]
    public event EasyAENotificationEventHandler? Notification;

    [Description("Raised when a failure in the eventing infrastructure occurs.")]
    [field: NonSerialized]
    public event FailureEventHandler? EventingFailure;
}
