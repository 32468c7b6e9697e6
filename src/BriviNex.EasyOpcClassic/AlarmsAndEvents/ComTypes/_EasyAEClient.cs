using BriviNex.BaseLib;
using BriviNex.BaseLib.Aliasing.ComTypes;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.Widgets.ComTypes;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using JetBrains.Annotations;
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.AlarmsAndEvents.ComTypes
{
    /// <summary>
    /// Describes the user-visible interface of the <see cref="AlarmsAndEvents.EasyAEClient"/> object.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("The EasyAEClient object is the main object that allows simple access to OPC Alarms and Events servers.")]
    [Guid("F8A67414-B0C8-4F78-BFE5-968A7ED0E81E")]
    [InterfaceKind(ComInterfaceKind.IndividualDual)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [MembersFrom(typeof(_NotifyingWidget))]
    public interface _EasyAEClient
    {
        #region Widget members

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        [NotNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        /// <summary>
        /// Returns a hash code for the current object.
        /// </summary>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), "ToString")]
        [Description("The display string for the current object.")]
        string DisplayString { get; }

        /// <summary>
        /// Can be used to distinguish otherwise equal widgets.
        /// </summary>
        [NotNull]
        [Description("Can be used to distinguish otherwise equal widgets.")]
        string CustomReference { get; [CanBeNull] set; }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        /// <summary>
        /// Gets the service object of the specified type.
        /// </summary>
        [CanBeNull]
        [Description("Gets the service object of the specified type.")]
        [Throws(typeof(ArgumentNullException))]
        object GetService([NotNull] Type serviceType);

        /// <summary>
        /// Gets the service object of the specified type, given by type name.
        /// </summary>
        [CanBeNull]
        [Description("Gets the service object of the specified type, given by type name.")]
        object GetServiceByName([CanBeNull] string serviceTypeName);

        /// <summary>
        /// Determines whether this instance has the same value as a given other instance.
        /// </summary>
        [Description("Determines whether this instance has the same value as a given other instance.")]
        bool ValueEquals([CanBeNull] object other);

        #endregion

#if false // Members of the older client; the 5.84 EasyAEClient (006) has PullNotificationQueueCapacity and no notification queue.
        #region Notification queue parameters

        /// <summary>
        /// Capacity of the notification queue.
        /// </summary>
        [Description("Capacity of the notification queue.")]
        int NotificationQueueCapacity { get; set; }

        /// <summary>
        /// The idle time before the internal thread executing the queued notifications is stopped (in milliseconds).
        /// </summary>
        [Description("The idle time before the internal thread executing the queued notifications is stopped (in milliseconds).")]
        int NotificationQueueIdleTimeToSleep { get; set; }

        #endregion

        #region Notification queuing

        /// <summary>
        /// Determines whether the component will deliver all notifications in a queued manner.
        /// </summary>
        [Description("Determines whether the component will deliver all notifications in a queued manner.")]
        bool QueueNotifications { get; set; }

        #endregion
#endif

        #region Alias provider

        /// <summary>
        /// The alias provider to be used for resolving aliases by this component.
        /// </summary>
        [NotNull]
        [Description("The alias provider to be used for resolving aliases by this component.")]
        _AliasProvider AliasProvider { get; set; }

        #endregion

        #region Instance parameters

        /// <summary>
        /// Setting null is expected to throw ArgumentNullException; the getter is marked never to
        /// return null, so callers may use the value directly.
        /// </summary>
        [BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [Description("Contains parameters that influence the behavior of just this instance of the component.")]
        EasyAEInstanceParameters InstanceParameters { get; set; }

        #endregion

        #region Isolation management

        /// <summary>
        /// Specifies that you wish that the <see cref="AlarmsAndEvents.EasyAEClient"/> object instance works with
        /// an "isolated" connection to the OPC server, i.e. one that is not shared with other instances.
        /// </summary>
        [Description("Specifies that you wish that the EasyAEClient object instance works with an \"isolated\" connection to the OPC server, i.e. one that is not shared with other instances.")]
        bool Isolated { get; set; }

        #endregion

        #region Isolated parameters

        /// <summary>
        /// As with InstanceParameters, null is rejected with ArgumentNullException, so the isolated
        /// parameters always hold an object.
        /// </summary>
        [BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [Description("Contains parameters that influence the behavior of the component when it is isolated.")]
        EasyAEAdaptableParameters IsolatedParameters { get; set; }

        #endregion

        #region Licensing

        /// <summary>
        /// Provides dictionary of license data fields and their values.
        /// </summary>
        [NotNull]
        [ElementsCanBeNull]
        [Description("Provides dictionary of license data fields and their values.")]
        StringObjectDictionary LicenseInfo { get; }

        #endregion

        #region Pull notifications queue parameters

        /// <summary>
        /// Capacity of the event pull queue for notifications.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">Value is out of range.</exception>
        [BaseLib.Testing.PropertyBehavior(isJittable: true)]
        [BaseLib.Testing.ValidValue(0)]
        [BaseLib.Testing.ValidValue(1)]
        [BaseLib.Testing.InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [BaseLib.Testing.ValidValue(2222)]
        [BaseLib.Testing.ValidValue(33333333)]
        [BaseLib.Testing.InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [BaseLib.Testing.ValidValue(Int32.MaxValue)]
        [ValueLimits(0, Int32.MaxValue)]
        [Description("Capacity of the event pull queue for notifications.")]
        int PullNotificationQueueCapacity { get; [Throws(typeof(ArgumentOutOfRangeException))] set; }

        #endregion

        #region Supported technologies

        /// <summary>
        /// Read-only; tells callers which OPC technologies this client can address before they pick
        /// server descriptors.
        /// </summary>
        [Description("Gets the OPC technologies supported.")]
        OpcTechnologies SupportedTechnologies { get; }
        #endregion

        // ----------------------------------------------------------------------------------------------

        /// <summary>
        /// Acknowledges a condition in the Event Server. Uses server descriptor for specifying the OPC server.
        /// Pass in acknowledger ID and comment.
        /// </summary>
        [Description("Acknowledges a condition in the Event Server. Uses server descriptor for specifying the OPC server. Pass in acknowledger ID and comment.")]
        void
            AcknowledgeCondition(
            [NotNull]
            object serverDescriptor,
            [NotNull]
            object sourceDescriptor,
            [CanBeNull]
            string conditionName,
            DateTime activeTime, int cookie,
            [CanBeNull]
            string acknowledgerId,
            [CanBeNull]
                string comment);

        // ----------------------------------------------------------------------------------------------

        /// <summary>
        /// Browses the specified area for child areas.
        /// Uses computer name and server class for specifying the OPC server.
        /// A parent area is passed in. No filtering.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [Description("Browses the specified area for child areas. Uses computer name and server class for specifying the OPC server. A parent area is passed in. No filtering.")]
        AENodeElementCollection
            BrowseAreas(
            [ValueDomain(typeof(BaseLib.ValueDomains.UncOrDnsComputerNameValueDomain))]
            [CanBeNull]
                string machineName,
            [CanBeNull]
                string serverClass,
            [CanBeNull]
                string parentQualifiedName);

        // ----------------------------------------------------------------------------------------------

        /// <summary>
        /// Browses the specified area (or root) in OPC server's process area space,
        /// and returns information about child nodes (areas or sources) found.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [Description("Browses the specified area (or root) in OPC server's process area space, and returns information about child nodes (areas or sources) found.")]
        AENodeElementCollection
            BrowseNodes(
            [NotNull]
            object serverDescriptor,
            [NotNull]
            object parentNodeDescriptor,
            [CanBeNull]
                object browseParameters);

        // ----------------------------------------------------------------------------------------------

        /// <summary>
        /// Browses the specified computer and returns information about OPC (Alarms and Events) servers found.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [Description("Browses the specified computer and returns information about OPC (Alarms and Events) servers found.")]
        ServerElementCollection
            BrowseServers(
            [ValueDomain(typeof(BaseLib.ValueDomains.UncOrDnsComputerNameValueDomain))]
            [CanBeNull]
                string location);

        // ----------------------------------------------------------------------------------------------

        /// <summary>
        /// Browses the specified area for child sources.
        /// Uses computer name and server class for specifying the OPC server.
        /// A parent area is passed in. No filtering.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [Description("Browses the specified area for child sources. Uses computer name and server class for specifying the OPC server. A parent area is passed in. No filtering.")]
        AENodeElementCollection
            BrowseSources(
            [ValueDomain(typeof(BaseLib.ValueDomains.UncOrDnsComputerNameValueDomain))]
            [CanBeNull]
                string machineName,
            [CanBeNull]
                string serverClass,
            [CanBeNull]
                string parentQualifiedName);

        // ----------------------------------------------------------------------------------------------

        /// <summary>
        /// Changes parameters of an event subscription.
        /// Specify new notification rate, subscription filter object, and an "active" flag.
        /// </summary>
        [Description("Changes parameters of an event subscription. Specify new notification rate, subscription filter object, and an \"active\" flag.")]
        void
            ChangeEventSubscription(
            int handle,
            int notificationRate,
            [NotNull]
            object filter,
            bool active);

        // ----------------------------------------------------------------------------------------------

        /// <summary>
        /// Returns the current state information for the condition instance corresponding to the source and condition name,
        /// passing in a server descriptor. Also allows to retrieve specified event attributes using an array.
        /// </summary>
        [NotNull]
        [Description("Returns the current state information for the condition instance corresponding to the source and condition name, passing in a server descriptor. Also allows to retrieve specified event attributes using an array.")]
        AEConditionState
            GetConditionState(
            [NotNull]
                object serverDescriptor,
            [NotNull]
                object sourceDescriptor,
            [CanBeNull]
                string conditionName,
            [NotNull]
                object attributes);

        /// <summary>
        /// Returns the current state information for the condition instance corresponding to the source and condition name,
        /// passing in a server descriptor. Also allows to retrieve specified event attributes using a list.
        /// </summary>
        [NotNull]
        [Description("Returns the current state information for the condition instance corresponding to the source and condition name, passing in a server descriptor. Also allows to retrieve specified event attributes using a list.")]
        [VBScriptCompatible(false)]
        AEConditionState
            GetConditionStateList(
            [NotNull]
            object serverDescriptor,
            [NotNull]
            object sourceDescriptor,
            [CanBeNull]
            string conditionName,
            [NotNull, ItemNotNull]
            IList attributes);

        // ----------------------------------------------------------------------------------------------

        [NotNull]
        [ThrowsAttribute(typeof(ArgumentException))]
        [Description("Obtains parameters of specified events subscription.")]
        EasyAEEventsSubscriptionArguments
            GetEventsSubscriptionArguments(int handle);


        // ----------------------------------------------------------------------------------------------

        /// <summary>
        /// Determines whether the given event subscription handle is known to this client.
        /// </summary>
        [Description("Determines whether the given event subscription handle is known to this client.")]
        bool
            IsKnownEventsSubscriptionHandle(
            int handle);

        // ----------------------------------------------------------------------------------------------

        /// <summary>
        /// Finds out events categories supported by the server.
        /// Server descriptor is used for specifying the OPC server. Queries event categories for given event types.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [Description("Finds out events categories supported by the server. Server descriptor is used for specifying the OPC server. Queries event categories for given event types.")]
        AECategoryElementCollection
            QueryEventCategories(
            [NotNull]
            object serverDescriptor,
                int eventTypes);

        // ----------------------------------------------------------------------------------------------

        [ItemNotNull]
        [NotNull]
        [Description("Finds out event conditions associated with the specified source name. Uses server descriptor for specifying the OPC server.")]
        AEConditionElementCollection
            QuerySourceConditions(
            [NotNull]
            object serverDescriptor,
            [NotNull]
                object sourceNodeDescriptor);

        // ----------------------------------------------------------------------------------------------

        /// <summary>
        /// Force a refresh for all active conditions and inactive, unacknowledged conditions whose event notifications match
        /// the filter of the event subscription.
        /// </summary>
        [Description("Force a refresh for all active conditions and inactive, unacknowledged conditions whose event notifications match the filter of the event subscription.")]
        [Throws(typeof(ArgumentException))]
        void
            RefreshEventSubscription(int handle);

        #region Reset()

        /// <summary>
        /// Sets the object properties back to their defaults.
        /// </summary>
        [Description("Sets the object properties back to their defaults.")]
        void Reset();

        #endregion

        // ----------------------------------------------------------------------------------------------

        /// <summary>
        /// Subscribe to OPC events.
        /// Specify server descriptor and subscription parameters objects, "refresh when active" flag,
        /// and a state object.
        /// </summary>
        [Description("Subscribe to OPC events. Specify server descriptor and subscription parameters objects, \"refresh when active\" flag, and a callback method.")]
        int
            SubscribeEvents(
            [NotNull]
            object serverDescriptor,
            [NotNull]
            object subscriptionParameters,
            bool refreshWhenActive,
            [CanBeNull]
            object state);

        // ----------------------------------------------------------------------------------------------

        /// <summary>
        /// Unsubscribe from changes of all OPC events.
        /// </summary>
        [Description("Unsubscribe from changes of all OPC events.")]
        void UnsubscribeAllEvents();
        
        // ----------------------------------------------------------------------------------------------
        
        /// <summary>
        /// Unsubscribe from particular OPC event notifications.
        /// </summary>
        [Description("Unsubscribe from particular OPC event notifications.")]
        [Throws(typeof(ArgumentException))]
        void
            UnsubscribeEvents(
            int handle);

        #region PullNotification()

        /// <summary>
        /// Attempts to pull an OPC event subscribed to by the SubscribeEvents method.
        /// Returns refresh or standard event notifications.
        /// </summary>
        [CanBeNull]
        [Description("Attempts to pull an OPC event subscribed to by the SubscribeEvents method. Returns refresh or standard event notifications.")]
        EasyAENotificationEventArgs
            PullNotification(
            int millisecondsTimeout);

        #endregion

        #region PullMultipleNotificationsVector()

        /// <summary>
        /// Attempts to pull multiple OPC events subscribed to by the SubscribeEvents method, returning a list.
        /// Returns refresh or standard event notifications.
        /// </summary>
        [CanBeNull]
        [Description("Attempts to pull multiple OPC events subscribed to by the SubscribeEvents method, returning a list. Returns refresh or standard event notifications.")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [ElementsNotNull]
        [Throws(typeof(ArgumentOutOfRangeException))]
        _ElasticVector
            PullNotificationList(
            [ValueLimits(1, Int32.MaxValue)]
                int maximumCount,
            int millisecondsTimeout);

        #endregion

        #region PullMultipleNotifications()

        /// <summary>
        /// Attempts to pull multiple OPC events subscribed to by the SubscribeEvents method, returning an array.
        /// Returns refresh or standard event notifications.
        /// </summary>
        [CanBeNull]
        [Description("Attempts to pull multiple OPC events subscribed to by the SubscribeEvents method, returning an array. Returns refresh or standard event notifications.")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [ItemNotNull]
        [Throws(typeof(ArgumentOutOfRangeException))]
        object[]
            PullMultipleNotifications(
            [ValueLimits(1, Int32.MaxValue)]
                int maximumCount,
            int millisecondsTimeout);

        #endregion
    }
}
