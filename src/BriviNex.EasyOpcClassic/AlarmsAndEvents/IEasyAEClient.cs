using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.ServiceModel;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.Implementation;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.OperationModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{

/// <summary>
/// Allows simple access to OPC Alarms&amp;Events servers.
/// </summary>
[ComVisible(false)]
[ServiceContract(Namespace = "http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc.AlarmsAndEvents", SessionMode = SessionMode.Required)]
[ExceptionContractVerification(true)]
[InterfaceCompositor(typeof(EasyAEClientCompositor))]
[Description("Allows simple access to OPC Alarms&Events servers.")]
public interface IEasyAEClient : IServiceProvider
{

    /// <summary>
    /// Capacity of the event pull queue for notifications.
    /// </summary>
    [DataMember]
    [ValidValue(0)]
    [ValidValue(1)]
    [ValidValue(2222)]
    [ValidValue(33333333)]
    [ValidValue(Int32.MaxValue)]
    [PropertyBehavior(true)]
    [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [Description("Capacity of the event pull queue for notifications.")]
    int PullNotificationQueueCapacity {
        // The getter is marked pure and non-throwing, so reading the capacity must never change
        // the queue or fail, even when nothing is subscribed.
        [PureAttribute, ThrowsNothing, OperationContract] get;
        // The valid and invalid values above define the range: zero through Int32.MaxValue are
        // accepted, and any negative value, such as -1 or Int32.MinValue, throws
        // ArgumentOutOfRangeException. A value of zero is listed as valid, so it must not be
        // rejected here.
        [Throws(typeof(ArgumentOutOfRangeException)), OperationContract] set;
    } // PullNotificationQueueCapacity

    /// <summary>
    /// Gets the OPC technologies supported.
    /// </summary>
    [Description("Gets the OPC technologies supported.")]
    OpcTechnologies SupportedTechnologies {
        // This property is read-only and must not throw. Callers may read it before any server is
        // contacted, so an implementation must not need a connection to answer it.
        [PureAttribute, ThrowsNothing, OperationContract] get;
    } // SupportedTechnologies

    #region Methods

    /// <summary>
    /// Obtains parameters of specified events subscription.
    /// </summary>
    /// <param name="handle">Identifier of the event subscription.</param>
    /// <exception cref="ArgumentException">For this instance of the class, no subscription with the given handle exists.</exception>
    [NotNull]
    [Throws(typeof(ArgumentException))]
    [Description("Obtains parameters of specified events subscription.")]
    EasyAEEventsSubscriptionArguments GetEventsSubscriptionArguments(int handle);

    /// <summary>
    /// Determines whether the given event subscription handle is known to this client.
    /// </summary>
    /// <param name="handle">Identifier of the event subscription.</param>
    [ThrowsNothing]
    [Description("Determines whether the given event subscription handle is known to this client.")]
    bool IsKnownEventsSubscriptionHandle(int handle);

    /// <summary>
    /// Returns the current state information for the condition instance corresponding to the source and condition name, passing
    /// in a server descriptor. Also allows to retrieve specified event attributes.
    /// </summary>
    /// <param name="serverDescriptor">Descriptor of the server to use.</param>
    /// <param name="sourceDescriptor">Descriptor of the event source corresponding to the event condition.</param>
    /// <param name="conditionName">Name of the condition instance. Can be obtained from the event category that supports the condition.</param>
    /// <param name="attributes">Set of the event attribute IDs to be returned with the query.</param>
    /// <returns>AEConditionState structure containing the current state of the condition.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="sourceDescriptor"/> is null.</exception>
    /// <exception cref="ArgumentNullException"><paramref name="conditionName"/> is null.</exception>
    /// <exception cref="ArgumentNullException"><paramref name="attributes"/> is null.</exception>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="attributes"/> does not contain any elements.</exception>
    /// <exception cref="ArgumentNullException"><paramref name="serverDescriptor"/> is null.</exception>
    /// <exception cref="OpcException">OPC operation has failed.</exception>
    /// <example>
    /// This sample demonstrates how to get current state of an event condition.
    /// <code source="..\CodeSnippets\Examples.cs" region="EasyAEClient.GetConditionState" lang="C#" />
    /// </example>
    // ReSharper disable once InconsistentNaming
    [NotNull]
    [OperationContract]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(OpcException))]
    [Description("Returns the current state information for the condition instance corresponding to the source and condition name, passing in a server descriptor. Also allows to retrieve specified event attributes.")]
    AEConditionState GetConditionState([NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor sourceDescriptor,
        [NotNull] string conditionName, [NotNull] long[] attributes);

    /// <summary>
    /// Acknowledges a condition in the Event Server. Uses server descriptor for specifying the OPC server.
    /// Pass in acknowledger ID and comment.
    /// </summary>
    /// <param name="serverDescriptor">Descriptor of the server to use.</param>
    /// <param name="sourceDescriptor">Descriptor of the event source corresponding to the event condition.</param>
    /// <param name="conditionName">Name of the condition instance. Can be obtained from the event category that supports the condition.</param>
    /// <param name="activeTime">Active time of the event occurrence being acknowledged. This is timestamp in the event notification.</param><param name="cookie">Identifies the event occurrence being acknowledged. This is a cookie in the event notification.</param>
    /// <param name="acknowledgerId">Identification of the acknowledger. </param>
    /// <param name="comment">A message being sent to the Event Server.</param>
    /// <example>
    /// This sample demonstrates how to acknowledge a condition instance.
    /// <code source="..\CodeSnippets\Examples.cs" region="EasyAEClient.AcknowledgeCondition" lang="C#" />
    /// </example>
    /// <exception cref="ArgumentNullException">acknowledgerId is null.</exception>
    /// <exception cref="ArgumentNullException">sourceDescriptor is null.</exception>
    /// <exception cref="ArgumentNullException">conditionName is null.</exception>
    /// <exception cref="ArgumentNullException">comment is null.</exception>
    /// <exception cref="ArgumentNullException">serverDescriptor is null.</exception>
    /// <exception cref="OpcException">OPC operation has failed.</exception>
    [OperationContract]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(OpcException))]
    [Description("Acknowledges a condition in the Event Server. Uses server descriptor for specifying the OPC server. Pass in acknowledger ID and comment.")]
    void AcknowledgeCondition([NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor sourceDescriptor, [NotNull] string conditionName,
        DateTime activeTime, long cookie, [NotNull] string acknowledgerId, [NotNull] string comment);

    /// <summary>
    /// Browses the specified computer and returns information about OPC (Alarms and Events) servers found.
    /// </summary>
    /// <param name="location">Specifies the computer to browse. If <see langword="null" /> or an empty string is specified, the local computer will be browsed. If the OPC server accepts a URL instead, use <see cref="BriviNex.BaseLib.Util.LocationUtilities.LocationFromUrl(string)" /> here.</param>
    /// <param name="technologies">Determines which OPC technologies to browse.</param>
    [OperationContract]
    [ElementsNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    [Description("Browses the specified computer and returns information about OPC (Alarms and Events) servers found.")]
    ServerElementCollection BrowseServers([NotNull] [ValueDomain(typeof(BriviNex.BaseLib.ValueDomains.LocationValueDomain))] string location, OpcTechnologies technologies);

    /// <summary>
    /// Browses the specified area (or root) in OPC server's process area space, and returns information about child nodes (areas or
    /// sources) found.
    /// </summary>
    /// <param name="serverDescriptor">Descriptor of the server to use.</param>
    /// <param name="parentNodeDescriptor">Descriptor of the parent area of the nodes to browse. Use value of AENodeDescriptor.Root to
    /// indicate the root of the process area space.</param>
    /// <param name="browseParameters">Parameters for the browse operation.</param>
    /// <example>
    /// This sample demonstrates how to browse the root of the process area space.
    /// <code source="..\CodeSnippets\Examples.cs" region="EasyAEClient.BrowseNodes" lang="C#" />
    /// </example>
    [OperationContract]
    [ElementsNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    [Description("Browses the specified area (or root) in OPC server's process area space, and returns information about child nodes (areas or sources) found.")]
    AENodeElementCollection BrowseNodes([NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor parentNodeDescriptor,
        [NotNull] AEBrowseParameters browseParameters);

    /// <summary>
    /// Finds out events categories supported by the server. Server descriptor is used for specifying the OPC server.
    /// Queries event categories for given event types.
    /// </summary>
    /// <param name="serverDescriptor">Descriptor of the server to use.</param>
    /// <param name="eventTypes">A binary-ORed combination of simple and tracking event types defining the requested event categories types.</param>
    /// <example>
    /// This sample demonstrates how to query event categories supported by a server.
    /// <code source="..\CodeSnippets\Examples.cs" region="EasyAEClient.QueryEventCategories" lang="C#" />
    /// </example>
    [OperationContract]
    [ElementsNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    [Description("Finds out events categories supported by the server. Server descriptor is used for specifying the OPC server. Queries event categories for given event types.")]
    AECategoryElementCollection QueryEventCategories([NotNull] ServerDescriptor serverDescriptor, [NotNull] AEEventType eventTypes);

    /// <summary>
    /// Finds out event conditions associated with the specified source name. Uses server descriptor for
    /// specifying the OPC server.
    /// </summary>
    /// <param name="serverDescriptor">Descriptor of the server to use.</param>
    /// <param name="sourceNodeDescriptor">Descriptor of the event source node.</param>
    /// <example>
    /// This sample demonstrates how to query an event source.
    /// <code source="..\CodeSnippets\Examples.cs" region="EasyAEClient.QuerySourceConditions" lang="C#" />
    /// </example>
    [OperationContract]
    [ElementsNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    [Description("Finds out event conditions associated with the specified source name. Uses server descriptor for specifying the OPC server.")]
    AEConditionElementCollection QuerySourceConditions([NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor sourceNodeDescriptor);

    /// <summary>
    /// Subscribe to OPC events, using an object that holds all necessary arguments.
    /// </summary>
    /// <param name="arguments">Object holding all necessary method arguments.</param>
    [OperationContract]
    [Throws(typeof(ArgumentNullException))]
    [Description("Subscribe to OPC events, using an object that holds all necessary arguments.")]
    // ReSharper disable once InconsistentNaming
    int SubscribeEvents([NotNull] EasyAEEventsSubscriptionArguments arguments);

    /// <summary>
    /// Changes parameters of an event subscription. Specify new notification rate, subscription filter object, and an "active" flag.
    /// </summary>
    /// <param name="handle">Identifier of the event subscription.</param>
    /// <param name="notificationRate">Minimum interval that the client desires between event notifications on this subscription.</param>
    /// <param name="filter">The specified event filter on this subscription.</param>
    /// <param name="active"><strong>true</strong> if subscription group is enabled and events are sent to the client; <strong>false</strong> if not.</param>
    [OperationContract]
    [Throws(typeof(ArgumentNullException))]
    [Description("Changes parameters of an event subscription. Specify new notification rate, subscription filter object, and an \"active\" flag.")]
    // ReSharper disable once InconsistentNaming
    void ChangeEventSubscription(int handle, int notificationRate, [NotNull] AESubscriptionFilter filter, bool active);

    /// <summary>
    /// Force a refresh for all active conditions and inactive, unacknowledged conditions whose event
    /// notifications match the filter of the event subscription.
    ///  
    /// The server will send a refresh of the conditions as soon as possible. For each condition in the refreshed set, for each
    /// subscribed client, the server must send an event notification whose content is determined by the filter in effect for the
    /// subscription.
    /// </summary>
    /// <param name="handle">Identifier of the event subscription.</param>
    /// <example>
    /// This sample demonstrates how to issue a refresh of event subscription.
    /// <code source="..\CodeSnippets\Examples.cs" region="EasyAEClient.RefreshEventSubscription" lang="C#" />
    /// </example>
    [OperationContract]
    [Throws(typeof(ArgumentException))]
    [Description("Force a refresh for all active conditions and inactive, unacknowledged conditions whose event notifications match the filter of the event subscription.")]
    // ReSharper disable once InconsistentNaming
    void RefreshEventSubscription(int handle);

    /// <summary>
    /// Unsubscribe from particular OPC event notifications.
    /// </summary>
    /// <param name="handle">Subscription handle used in previous call to SubscribeEvents.</param>
    /// <exception cref="ArgumentException">For this instance of the class, no subscription exists.</exception>
    [OperationContract]
    [Throws(typeof(ArgumentException))]
    // ReSharper disable once InconsistentNaming
    [Description("Unsubscribe from particular OPC event notifications.")]
    void UnsubscribeEvents(int handle);

    /// <summary>
    /// Unsubscribe from changes of all OPC events.
    /// </summary>
    [OperationContract]
    [ThrowsNothing]
    [Description("Unsubscribe from changes of all OPC events.")]
    void UnsubscribeAllEvents();

    /// <summary>
    /// Attempts to pull multiple OPC events subscribed to by the SubscribeEvents method. Returns
    /// refresh or standard event notifications.
    /// </summary>
    /// <example>
    /// When <paramref name="millisecondsTimeout"/> is set to <see cref="BaseLib.LifeTimeout.Immediate"/>, this
    /// function will return either null immedaitely, or a number of EasyAEEventArgs supplied in the queue at the time the function was called.
    /// <para>Only when <paramref name="millisecondsTimeout"/> is set to <see cref="BaseLib.LifeTimeout.Infinity"/>, or
    /// a specified time, the the function will block until either at least one event notification is supplied, or the
    /// specified time has elapsed, or the call has been otherwise canceled.</para>
    /// <para>A special case is when <paramref name="millisecondsTimeout"/> is set to <see cref="BaseLib.LifeTimeout.Immediate"/>
    /// and the event queue is empty - then the function will return null immedaitely.</para>
    /// <para>Note that if this is a refresh event notification, all subsequent event notifications sent out live (without refresh),
    /// up until the refresh completes, have to be buffered (not discarded).</para>
    /// </example>
    [OperationContract]
    [ElementsNotNull]
    [CanBeNull]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Description("Attempts to pull multiple OPC events subscribed to by the SubscribeEvents method. Returns refresh or standard event notifications.")]
    EasyAENotificationEventArgs[] PullMultipleNotifications(int maximumCount, int millisecondsTimeout);

    #endregion // Methods

    #region Events

    /// <summary>
    /// Raised for every OPC event subscribed to by the SubscribeEvents method. This method can be called whether this is a refresh or standard event notification.
    /// </summary>
    [Description("Raised for every OPC event subscribed to by the SubscribeEvents method. This method can be called whether this is a refresh or standard event notification.")]
    event EasyAENotificationEventHandler Notification;

    /// <summary>
    /// Raised when a failure in the eventing infrastructure occurs.
    /// </summary>
    [Description("Raised when a failure in the eventing infrastructure occurs.")]
    event FailureEventHandler EventingFailure;

    #endregion // Events

} // IEasyAEClient

} // namespace BriviNex.EasyOpc.AlarmsAndEvents
