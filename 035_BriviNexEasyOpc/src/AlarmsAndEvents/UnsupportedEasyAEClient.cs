using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.OperationModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{

////////////////////////////////////////////////////////////////////////////////////////////

#region UnsupportedEasyAEClient class

/// <summary>
/// Emulated client for unsupported OPC technologies for OPC Alarms&amp;Events.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
public sealed class UnsupportedEasyAEClient : IEasyAEClient, IServiceProvider
{
    #region Constants and read-only fields

    /// <summary>
    /// Carried by every OpcException thrown here and by the failure notification sent on subscribe.
    /// </summary>
    private const int ErrorCode = -1;
    /// <summary>
    /// Passed to the handle manager and used as the lower end of HandleRanges.
    /// </summary>
    private const int HandleOffset = -524285296;

    [JetBrains.Annotations.NotNull]
    private readonly HandleManager<EasyAEEventsSubscriptionArguments> _handleManager =
        new HandleManager<EasyAEEventsSubscriptionArguments>(HandleOffset);

    /// <summary>
    /// Guards every access to the handle manager.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    private readonly object _serialize = new object();

    #endregion

    #region Construction and destruction

    /// <summary>
    /// Constructor.
    /// </summary>
    public UnsupportedEasyAEClient()
        : this(OpcTechnologies.All)
    {
    }

    /// <summary>
    /// Constructor that takes supported OPC technologies as an argument.
    /// </summary>
    /// <param name="supportedTechnologies">Supported technologies</param>
    /// <remarks>
    /// This constructor can be used to simulate a lack (or a presence) of specific technologies for testing.
    /// </remarks>
    public UnsupportedEasyAEClient(OpcTechnologies supportedTechnologies)
    {
        // Only stored for SupportedTechnologies to report; the default constructor passes All.
        // BrowseServers checks its own argument instead.
        SupportedTechnologies = supportedTechnologies;
    }

    #endregion

    #region Inherited (IServiceProvider)

    #region Methods

    [CanBeNull]
    object IServiceProvider.GetService(
        [JetBrains.Annotations.NotNull] Type serviceType)
    {
        NoContract.RequiresNotNull(serviceType, "serviceType");

        // Only an exact IEasyAEClient request is answered. Any other type, including this class or
        // IServiceProvider, gives null.
        if (serviceType == typeof(IEasyAEClient))
            return this;

        return null;
    }

    #endregion
    #endregion

    #region Members of IEasyAEClient

    #region Properties

    /// <summary>
    /// Infrastructure. Gets handle ranges pertinent to this client.
    /// </summary>
    public IEnumerable<Int32Range> HandleRanges
    {
        // Spans 0x0FFFFFFF (268435455) past the offset: -524285296 to -255849841, all negative and
        // without overflow.
        get
        {
            // Reasonable values
            return new[]
                {
                    Int32Range.Create(HandleOffset,
                        HandleOffset + 0x0FFFFFFF)
                };
        }
    }

    /// <summary>
    /// Gets the OPC technologies supported.
    /// </summary>
    public OpcTechnologies SupportedTechnologies { get; private set; }

    #endregion

    /// <summary>
    /// Gets condition state of an OPC event source.
    /// </summary>
    /// <param name="serverDescriptor">OPC server descriptor.</param>
    /// <param name="sourceDescriptor">OPC source descriptor.</param>
    /// <param name="conditionName">Condition name.</param>
    /// <param name="attributes">List of attributes to retrieve; can be null to retrieve everything available.</param>
    /// <returns>Condition state.</returns>
    public AEConditionState GetConditionState(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor,
        string conditionName, long[] attributes)
    {
        throw CreateOpcException(serverDescriptor);
    }

    /// <summary>
    /// Acknowledges an alarm condition. Corresponds to OPCAE interface method Acknowledge.
    /// </summary>
    /// <param name="serverDescriptor">The OPC server descriptor.</param>
    /// <param name="sourceDescriptor">OPC source descriptor.</param>
    /// <param name="conditionName">Condition name.</param>
    /// <param name="activeTime">Active time of the condition.</param>
    /// <param name="cookie">Subscription cookie.</param>
    /// <param name="acknowledgerId">Acknowledger ID.</param>
    /// <param name="comment">Comment.</param>
    public void AcknowledgeCondition(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor,
        string conditionName, DateTime activeTime, long cookie, string acknowledgerId,
        string comment)
    {
        throw CreateOpcException(serverDescriptor);
    }

    /// <summary>
    /// Browses nodes in an OPC alarms&amp;events server.
    /// </summary>
    /// <param name="serverDescriptor">OPC server descriptor.</param>
    /// <param name="parentNodeDescriptor">Parent node, or null to browse root elements.</param>
    /// <param name="browseParameters">Browse parameters (such as specific filters and browse type).</param>
    /// <returns>Node elements.</returns>
    public AENodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor, AENodeDescriptor parentNodeDescriptor,
        AEBrowseParameters browseParameters)
    {
        throw CreateOpcException(serverDescriptor);
    }

    /// <summary>
    /// Queries event categories.
    /// </summary>
    /// <param name="serverDescriptor">OPC server descriptor.</param>
    /// <param name="eventTypes">Event types.</param>
    /// <returns>Category elements.</returns>
    public AECategoryElementCollection QueryEventCategories(ServerDescriptor serverDescriptor, AEEventType eventTypes)
    {
        throw CreateOpcException(serverDescriptor);
    }

    /// <summary>
    /// Queries the names of a condition attributes and their supported categories.
    /// </summary>
    /// <param name="serverDescriptor">OPC server descriptor.</param>
    /// <param name="sourceNodeDescriptor">Source descriptor.</param>
    /// <returns>Condition elements.</returns>
    public AEConditionElementCollection QuerySourceConditions(ServerDescriptor serverDescriptor,
        AENodeDescriptor sourceNodeDescriptor)
    {
        throw CreateOpcException(serverDescriptor);
    }

    /// <summary>
    /// Starts subscribing to events.
    /// </summary>
    /// <param name="serverDescriptor">OPC server descriptor.</param>
    /// <param name="subscriptionParameters">Subscription parameters.</param>
    /// <param name="refreshWhenActive">Whether a refresh is made before subscription becomes active.</param>
    /// <param name="callback">Callback method to be called following the IOPCEventSink::OnEvent method.</param>
    /// <param name="state">Client-specified state; will be saved and provided to the callback.</param>
    /// <returns>Handle to subscription, to be used when unsubscribing.</returns>
    /// <exception cref="ArgumentException">
    /// <paramref name="serverDescriptor" /> contains not enough specification --
    /// either ProgID or server class ID must be provided.
    /// </exception>
    /// <exception cref="ArgumentException">
    /// <paramref name="serverDescriptor" /> is already specified by
    /// <see cref="EasyAEClientSIO" />.ServerDescriptor.
    /// </exception>
    /// <!-- The following comments "CX220:XxxNeedOnlyOne are to silent the VSI Analyzer
    ///               by unrecognized reason (*XXX attributes are not counted). -->
    /// <!-- CX220:EventsNeedOnlyOne -->
    /// <!-- CX220:DataChangedNeedOnlyOne -->
    /// <!-- CX220:StatusesNeedOnlyOne -->
    public int SubscribeEvents(ServerDescriptor serverDescriptor, AESubscriptionParameters subscriptionParameters,
        bool refreshWhenActive, EasyAENotificationEventHandler callback, object state)
    {
        // Subscribing succeeds with a real handle, which Change, Refresh and
        // IsKnownEventSubscriptionHandle then accept. Instead of events, the subscription at once
        // reports a "server not found" failure as a notification.
        var arguments = new EasyAEEventsSubscriptionArguments(serverDescriptor, subscriptionParameters,
            refreshWhenActive, callback, state);
        // Handlers run inside this lock on the caller's thread. A handler that calls back into
        // this client on the same thread re-enters the lock, while other threads block until the
        // handlers return.
        lock (_serialize)
        {
            // An unknown server, for example - handled specifically by regular client in his SubscribeEvents method
            int handle = _handleManager.AllocateHandle(arguments);
            // Same "not found" message the synchronous methods throw; here it is delivered in the
            // notification instead of being thrown.
            var originalException = CreateInnerException(arguments.ServerDescriptor);

            var eventArgs = new EasyAENotificationEventArgs(arguments)
            {
                Exception = originalException,
                ErrorCode = ErrorCode,
            };

            // Copy a reference to the delegate field now into a temporary field for thread safety
            EasyAENotificationEventHandler temp = Notification;
            // If any method registered in the delegate...
            if (temp != null)
            {
                // Call the delegate...
                temp(this, eventArgs);
            }
            // Notification subscribers run first, then the callback; both receive the same
            // arguments instance.
            if (callback != null)
                callback(this, eventArgs);

            // The handle is returned only after both notifications have run.
            return handle;
        }
    }

    /// <summary>
    /// Changes an event subscription.
    /// </summary>
    /// <param name="handle">Subscription handle.</param>
    /// <param name="notificationRate">Requested notification rate; expressed in milliseconds.</param>
    /// <param name="filter">New event subscription filter.</param>
    /// <param name="active">Whether subscription should be active.</param>
    public void ChangeEventSubscription(int handle, int notificationRate, AESubscriptionFilter filter, bool active)
    {
        lock (_serialize)
        {
            // A known handle is accepted and nothing changes; an unknown one throws
            // ArgumentException.
            if (!_handleManager.IsKnownHandle(handle))
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                    "Attempt to change an event subscription using an unknown handle {0} in OPC Alarms&Events client for unsupported technologies.", handle));
        }
    }

    /// <summary>
    /// Refresh an event subscription.
    /// </summary>
    /// <param name="handle">Subscription handle.</param>
    public void RefreshEventSubscription(int handle)
    {
        lock (_serialize)
        {
            // A known handle is accepted and nothing is refreshed; an unknown one throws
            // ArgumentException.
            if (!_handleManager.IsKnownHandle(handle))
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                    "Attempt to refresh an event subscription using an unknown handle {0} in OPC Alarms&Events client for unsupported technologies.", handle));
        }
    }

    /// <summary>
    /// Stop subscribing to all OPC event subscriptions opened by this instance of the object.
    /// </summary>
    public void UnsubscribeAllEvents()
    {
        lock (_serialize)
        {
            // After this, every handle issued so far is reported as unknown.
            _handleManager.FreeAllHandles();
        }
    }

    /// <summary>
    /// Synchronously waits for one event callback. Number of milliseconds to wait for an event is specified.
    /// </summary>
    /// <param name="millisecondsTimeout">Timeout in milliseconds.</param>
    /// <returns>OPC event data structure filled with the data; or null to indicate timeout.</returns>
    public EasyAENotificationEventArgs PullNotification(int millisecondsTimeout)
    {
        // Throws instead of returning null, which callers would read as a timeout.
        throw new NotSupportedException();
    }

    /// <summary>
    /// Synchronously waits for one ore more event callbacks. Number of milliseconds to wait for an event is specified.
    /// Returns all events that are in the queue at one time snapshot.
    /// </summary>
    /// <param name="millisecondsTimeout">Timeout in milliseconds.</param>
    /// <returns>Array of OPC event descriptors filled with the data; or null to indicate timeout.</returns>
    public EasyAENotificationEventArgs[] PullMultipleNotifications(int millisecondsTimeout)
    {
        throw new NotSupportedException();
    }

    #endregion

    #region Members that do not belong to an interface

    #region Methods

    /// <summary>
    /// Determines whether the specified handle is a known event subscription handle.
    /// </summary>
    /// <param name="handle">The handle.</param>
    /// <returns>Whether the handle is known.</returns>
    public bool IsKnownEventSubscriptionHandle(int handle)
    {
        lock (_serialize)
        {
            return _handleManager.IsKnownHandle(handle);
        }
    }

    /// <summary>
    /// Browses OPC servers.
    /// </summary>
    /// <param name="location">Location (machine name).</param>
    /// <param name="technologies">OPC technologies to browse for.</param>
    /// <returns>OPC server descriptors.</returns>
    public ServerElementCollection BrowseServers(string location, OpcTechnologies technologies)
    {
        // Asking for no technologies gives an empty collection. Any other value throws
        // OpcException with error code -1, and a null location is rejected first.
        if (technologies == default(OpcTechnologies))
            return ServerElementCollection.Empty;
        throw CreateOpcException(location, technologies);
    }

    #endregion

    /// <summary>
    /// Raised when a failure in the eventing infrastructure occurs.
    /// </summary>
    [Description("Raised when a failure in the eventing infrastructure occurs.")]
    [field: NonSerialized]
    #pragma warning disable 67
    public event FailureEventHandler EventingFailure;
    #pragma warning restore 67

    /// <summary>
    /// Raised for every OPC event subscribed to by the SubscribeEvents method. This method can be called whether this
    /// is a refresh or standard event notification.
    /// </summary>
    [field: NonSerialized]
    public event EasyAENotificationEventHandler Notification;

    #endregion

    #region Non-public methods

    [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "AlarmsEvents")]
    [JetBrains.Annotations.NotNull]
    private static Exception CreateInnerException([JetBrains.Annotations.NotNull] ServerDescriptor serverDescriptor)
    {
        ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
        ContractUtils.EnsuresNotNullResult<Exception>();

        var progId = serverDescriptor.ProgId;
        Contract.Assume(progId != null);
        // The message names the server's ProgId and the location of its address.
        return new Exception(string.Format(CultureInfo.CurrentCulture, "OPC Alarms&Events server '{0}' not found on '{1}'.",
                progId, serverDescriptor.ServerAddress.Location));
    }

    [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "AlarmsEvents")]
    [JetBrains.Annotations.NotNull]
    private static Exception CreateInnerException([JetBrains.Annotations.NotNull] string location, OpcTechnologies technologies)
    {
        ContractUtils.RequiresNotNull(location, "location");
        ContractUtils.EnsuresNotNullResult<Exception>();

        // The technologies value is formatted into the message by its enum name.
        return new Exception(string.Format(CultureInfo.CurrentCulture, "OPC '{0}' servers not found on '{1}'.",
            technologies, location));
    }

    /// <summary>
    /// Returns rather than throws, so call sites can write "throw CreateOpcException(...)" and the
    /// compiler sees that the value-returning methods end there.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    private static OpcException CreateOpcException([JetBrains.Annotations.NotNull] ServerDescriptor serverDescriptor)
    {
        ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
        ContractUtils.EnsuresNotNullResult<Exception>();

        var innerException = CreateInnerException(serverDescriptor);

        return new OpcException(innerException, ErrorCode);
    }

    [JetBrains.Annotations.NotNull]
    private static OpcException CreateOpcException([JetBrains.Annotations.NotNull] string location, OpcTechnologies technologies)
    {
        ContractUtils.RequiresNotNull(location, "location");
        ContractUtils.EnsuresNotNullResult<Exception>();

        var innerException = CreateInnerException(location, technologies);

        return new OpcException(innerException, ErrorCode);
    }

    #endregion

    #region Object invariant

    /// <summary>
    /// Having this method fail defines the object invariant, see:
    /// http://research.microsoft.com/en-us/projects/specsharp/manual/object_invariant.htm
    /// </summary>
    [ContractInvariantMethod, UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(_handleManager != null);
        Contract.Invariant(_serialize != null);
    }

    #endregion
}

#endregion
}
