using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.OperationModel;
using static BriviNex.BaseLib.Diagnostics.Always;

// ReSharper disable IdentifierTypo

namespace BriviNex.EasyOpc.AlarmsAndEvents.Internal;

/// <summary>
/// An unsupported OPC client object.
/// </summary>
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.54.1311.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ComVisible(false)]
public sealed class UnsupportedEasyAEClient : IEasyAEClient
{
    #region Construction

    /// <summary>
    /// Constructor.
    /// </summary>
    public UnsupportedEasyAEClient()
        : this(OpcTechnologies.All)
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="supportedTechnologies">
    /// The list of supported technologies.
    /// </param>
    public UnsupportedEasyAEClient(OpcTechnologies supportedTechnologies)
    {
        // The parameterless constructor passes OpcTechnologies.All, so by default this client
        // reports every technology as supported.
        SupportedTechnologies = supportedTechnologies;
    }

    #endregion // Construction

    #region // IServiceProvider

    /// <summary>
    /// Gets a service object of the specified type.
    /// </summary>
    /// <param name="serviceType">
    /// An object that specifies the type of service object to get.
    /// </param>
    /// <returns>
    /// A service object of type <paramref name="serviceType"/>.
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// The <paramref name="serviceType"/> argument is null (<b>Nothing</b> in Visual Basic).
    /// </exception>
    [CanBeNull]
    object IServiceProvider.GetService([NotNull] Type serviceType)
    {
        RequiresNotNull(serviceType, nameof(serviceType));

        // Only IEasyAEClient is exposed; every other type, IDisposable included, yields null.
        if (serviceType == typeof(IEasyAEClient))
            return this;

        return null;
    }

    #endregion // IServiceProvider

    #region // IEasyAEClient

    #region // Properties

    /// <summary>
    /// Returns the OPC Alarm&amp;Event client handle ranges.
    /// </summary>
    public IEnumerable<Int32Range> HandleRanges => new[] { Int32Range.Create(HandleOffset, HandleOffset + 0x0FFFFFFF) };

    /// <summary>
    /// The set of technologies supported by this component.
    /// </summary>
    public OpcTechnologies SupportedTechnologies { get; private set; }

    #endregion // Properties

    #region // Methods

    /// <summary>
    /// Reads condition attributes.
    /// </summary>
    /// <param name="serverDescriptor">
    /// A server descriptor.
    /// </param>
    /// <param name="sourceDescriptor">
    /// A source descriptor.
    /// </param>
    /// <param name="conditionName">
    /// A condition name.
    /// </param>
    /// <param name="attributes">
    /// A list of attributes to read.
    /// </param>
    /// <returns>
    /// The condition state.
    /// </returns>
    /// <exception cref="OpcException">
    /// An OPC operation error has occurred. This is often a more specific subclass of <b>OpcException</b>.
    /// </exception>
    public AEConditionState GetConditionState(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor, string conditionName, long[] attributes)
    {
        RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        RequiresNotNull(sourceDescriptor, nameof(sourceDescriptor));
        RequiresNotNull(conditionName, nameof(conditionName));
        RequiresNotNull(attributes, nameof(attributes));

        // Argument checks run first, so a null argument produces the argument failure rather than
        // the unsupported-technology OpcException.
        throw CreateOpcException(serverDescriptor);
    }

    /// <summary>
    /// Acknowledges a condition.
    /// </summary>
    /// <param name="serverDescriptor">
    /// A server descriptor.
    /// </param>
    /// <param name="sourceDescriptor">
    /// A source descriptor.
    /// </param>
    /// <param name="conditionName">
    /// A condition name.
    /// </param>
    /// <param name="activeTime">
    /// An active time. The value should be specified to the millisecond accuracy only.
    /// </param>
    /// <param name="cookie">
    /// A cookie.
    /// </param>
    /// <param name="comment">
    /// A comment.
    /// </param>
    /// <param name="acknowledgerId">
    /// An acknowledger ID.
    /// </param>
    public void AcknowledgeCondition(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor,
        string conditionName, DateTime activeTime, long cookie, string acknowledgerId, string comment)
    {
        RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        RequiresNotNull(sourceDescriptor, nameof(sourceDescriptor));
        RequiresNotNull(conditionName, nameof(conditionName));
        Requires<ArgumentException>(activeTime.Kind == DateTimeKind.Utc, "The argument activeTime must be in UTC.");
        RequiresNotNull(acknowledgerId, nameof(acknowledgerId));
        RequiresNotNull(comment, nameof(comment));

        throw CreateOpcException(serverDescriptor);
    }
    
    /// <summary>
    /// Browses the server address space.
    /// </summary>
    /// <param name="serverDescriptor">
    /// A server descriptor.
    /// </param>
    /// <param name="parentNodeDescriptor">
    /// A node descriptor specifying the node to browse.
    /// </param>
    /// <param name="browseParameters">
    /// Browse parameters.
    /// </param>
    /// <returns>
    /// Collection of information about browsed nodes.
    /// </returns>
    /// <exception cref="OpcException">
    /// An OPC operation error has occurred. This is often a more specific subclass of <b>OpcException</b>.
    /// </exception>
    public AENodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor, AENodeDescriptor parentNodeDescriptor, AEBrowseParameters browseParameters)
    {
        RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        RequiresNotNull(parentNodeDescriptor, nameof(parentNodeDescriptor));
        RequiresNotNull(browseParameters, nameof(browseParameters));

        throw CreateOpcException(serverDescriptor);
    }

    /// <summary>
    /// Queries the server for event categories.
    /// </summary>
    /// <param name="serverDescriptor">
    /// A server descriptor.
    /// </param>
    /// <param name="eventTypes">
    /// The event types to query categories for.
    /// </param>
    /// <returns>
    /// Collection of information about event categories.
    /// </returns>
    /// <exception cref="OpcException">
    /// An OPC operation error has occurred. This is often a more specific subclass of <b>OpcException</b>.
    /// </exception>
    public AECategoryElementCollection QueryEventCategories(ServerDescriptor serverDescriptor, AEEventType eventTypes)
    {
        RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        RequiresNotNull(eventTypes, nameof(eventTypes));

        throw CreateOpcException(serverDescriptor);
    }

    /// <summary>
    /// Queries the server for conditions available on a specific source.
    /// </summary>
    /// <param name="serverDescriptor">
    /// A server descriptor.
    /// </param>
    /// <param name="sourceNodeDescriptor">
    /// A descriptor that identifies the source node. It must identify an event source, e.g. a leaf.
    /// If <u>null</u> (<b>Nothing</b> in Visual Basic), the root node is assumed.
    /// </param>
    /// <returns>
    /// Collection of information about condition classes.
    /// </returns>
    /// <exception cref="OpcException">
    /// An OPC operation error has occurred. This is often a more specific subclass of <b>OpcException</b>.
    /// </exception>
    public AEConditionElementCollection QuerySourceConditions(ServerDescriptor serverDescriptor, AENodeDescriptor sourceNodeDescriptor)
    {
        RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        RequiresNotNull(sourceNodeDescriptor, nameof(sourceNodeDescriptor));
        Requires(sourceNodeDescriptor == null || sourceNodeDescriptor.QualifiedName != null);

        throw CreateOpcException(serverDescriptor);
    }

    #region // Event subscription

    /// <summary>
    /// Raised when a failure in the eventing infrastructure occurs.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This event is raised upon a failure in the eventing infrastructure that is used during event subscription,
    /// which is the publish/subscribe (connection point) mechanism or periodic polling.
    /// </para>
    /// </remarks>
    [Description("Raised when a failure in the eventing infrastructure occurs.")]
    [field: NonSerialized]
    public event FailureEventHandler? EventingFailure;

    /// <summary>
    /// Raised when an event notification is received.
    /// </summary>
    /// <remarks>
    /// This event is raised for each event subscription. It is an alternative to the callback that you may specify in
    /// the <see cref="SubscribeEvents"/> method.
    /// </remarks>
    [field: NonSerialized]
    public event EasyAENotificationEventHandler? Notification;

    /// <summary>
    /// Creates a new event subscription.
    /// </summary>
    /// <param name="serverDescriptor">
    /// A server descriptor.
    /// </param>
    /// <param name="subscriptionParameters">
    /// Subscription parameters.
    /// </param>
    /// <param name="refreshWhenActive">
    /// Specifies that first notification is to be immediately sent, with information about all conditions in the active state.
    /// </param>
    /// <param name="callback">
    /// A delegate to invoke on notification. If <u>null</u> (<b>Nothing</b> in Visual Basic), no callback is used.
    /// </param>
    /// <param name="state">
    /// The state that was specified when creating the subscription.
    /// </param>
    /// <returns>
    /// The handle used for the subscription.
    /// </returns>
    /// <exception cref="OpcException">
    /// An OPC operation error has occurred. This is often a more specific subclass of <b>OpcException</b>. Error code -2147467262 (0x80004002)
    /// signifies that the requested event type is not available.
    /// </exception>
    public int SubscribeEvents(ServerDescriptor serverDescriptor, AESubscriptionParameters subscriptionParameters, bool refreshWhenActive, EasyAENotificationEventHandler? callback, object? state)
    {
        RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        RequiresNotNull(subscriptionParameters, nameof(subscriptionParameters));

        // A subscription still succeeds and returns a real handle, so callers can later change,
        // refresh or unsubscribe it; the error is delivered through a single notification and not
        // as a thrown exception.
        var arguments = new EasyAEEventsSubscriptionArguments(serverDescriptor,
            subscriptionParameters, refreshWhenActive, callback, state);
        // The notification and the callback both run after the lock is released, so a handler may
        // call back into this client on another thread.
        int handle;
        EasyAENotificationEventArgs e;
        lock (_serialize)
        {
            handle = _handleManager.AllocateHandle(arguments);
            Exception innerException = CreateInnerException(arguments.ServerDescriptor);
            // The notification carries the NotSupportedException together with ErrorCode, so
            // handlers can tell from the notification itself why no events will follow.
            e = new EasyAENotificationEventArgs(arguments) { Exception = innerException, ErrorCode = ErrorCode };
        }
        // The Notification event fires before the per-subscription callback; both receive the
        // same event object.
        Notification?.Invoke(this, e); // Fire notification event
        if (callback != null)
            callback(this, e); // Fire callback, passing the event object
        return handle;
    }

    /// <summary>
    /// Changes the parameters of an existing event subscription.
    /// </summary>
    /// <param name="handle">
    /// A handle identifying the subscription.
    /// </param>
    /// <param name="notificationRate">
    /// A requested notification rate to use.
    /// </param>
    /// <param name="filter">
    /// A subscription filter.
    /// </param>
    /// <param name="active">
    /// Specifies whether the subscription is active.
    /// </param>
    /// <exception cref="OpcException">
    /// An OPC operation error has occurred. This is often a more specific subclass of <b>OpcException</b>.
    /// </exception>
    /// <exception cref="Exception">
    /// Other exception occurred.
    /// </exception>
    public void ChangeEventSubscription(int handle, int notificationRate, AESubscriptionFilter filter, bool active)
    {
        AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
        RequiresNotNull(filter, nameof(filter));

        lock (_serialize)
        {
            // For a known handle this call does nothing, since this client has no server to apply
            // the new parameters to; only an unknown handle produces an error.
            if (!_handleManager.IsKnownHandle(handle))
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                    "Attempt to change an event subscription using an unknown handle {0} in OPC Alarms&Events client for unsupported technologies.", handle));
        }
    }

    /// <summary>
    /// Refreshes the information about all conditions in the active state.
    /// </summary>
    /// <param name="handle">
    /// A handle identifying the subscription.
    /// </param>
    /// <exception cref="OpcException">
    /// An OPC operation error has occurred. This is often a more specific subclass of <b>OpcException</b>.
    /// </exception>
    public void RefreshEventSubscription(int handle)
    {
        lock (_serialize)
        {
            if (!_handleManager.IsKnownHandle(handle))
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                    "Attempt to refresh an event subscription using an unknown handle {0} in OPC Alarms&Events client for unsupported technologies.", handle));
        }
    }

    /// <summary>
    /// Deletes an existing event subscription.
    /// </summary>
    /// <param name="handle">
    /// A handle identifying the subscription.
    /// </param>
    /// <exception cref="OpcException">
    /// An OPC operation error has occurred. This is often a more specific subclass of <b>OpcException</b>.
    /// </exception>
    public void UnsubscribeEvents(int handle)
    {
        lock (_serialize)
        {
            if (!_handleManager.IsKnownHandle(handle))
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                    "Attempt to unsubscribe an event subscription using an unknown handle {0} in OPC Alarms&Events client for unsupported technologies.", handle));
            // The handle is freed only after it has been checked, so an unknown or already freed
            // handle throws instead of being ignored.
            _handleManager.FreeHandle(handle);
        }
    }

    /// <summary>
    /// Deletes all existing event subscriptions.
    /// </summary>
    public void UnsubscribeAllEvents()
    {
        lock (_serialize)
        {
            // Unlike UnsubscribeEvents, this call never throws; with no subscriptions it simply
            // has nothing to free.
            _handleManager.FreeAllHandles();
        }
    }

    /// <summary>
    /// Waits for an event notification and pulls it.
    /// </summary>
    /// <param name="millisecondsTimeout">
    /// Maximum time to wait for notification.
    /// </param>
    /// <exception cref="OverflowException">
    /// The <paramref name="millisecondsTimeout"/> is negative and is not equal to <c>Timeout.Infinite</c>.
    /// </exception>
    /// <exception cref="NotSupportedException">
    /// The event subscription was not created with the <b>callback</b> argument set to <b>null</b> (<b>Nothing</b> in Visual Basic).
    /// </exception>
    /// <returns>
    /// Event arguments with information about the event notification, or <u>null</u> (<b>Nothing</b> in Visual Basic)
    /// if the time-out interval elapsed without the notification occurring.
    /// </returns>
    public EasyAENotificationEventArgs PullNotification(int millisecondsTimeout)
    {
        Requires<ArgumentException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout));

        // Pulling is never supported here, but an invalid timeout still fails the argument check
        // first.
        throw new NotSupportedException();
    }

    /// <summary>
    /// Waits for multiple event notifications and pulls them.
    /// </summary>
    /// <param name="millisecondsTimeout">
    /// Maximum time to wait for notification.
    /// </param>
    /// <exception cref="OverflowException">
    /// The <paramref name="millisecondsTimeout"/> is negative and is not equal to <c>Timeout.Infinite</c>.
    /// </exception>
    /// <returns>
    /// An array of event arguments with information about the event notification, or empty array
    /// (<c>new BriviNex.EasyOpc.AlarmsAndEvents.EasyAENotificationEventArgs[0]</c>
    /// in Visual C#; <c>{}</c> in Visual J#; <c>New BriviNex.EasyOpc.AlarmsAndEvents.EasyAENotificationEventArgs(-1) {}</c>
    /// in Visual Basic) if the time-out interval elapsed without the notification occurring.
    /// </returns>
    public EasyAENotificationEventArgs[] PullMultipleNotifications(int millisecondsTimeout)
    {
        Requires<ArgumentException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout));

        throw new NotSupportedException();
    }

    /// <summary>
    /// Determines whether the specified handle identifies a known event subscription.
    /// </summary>
    /// <param name="handle">
    /// An event subscription handle.
    /// </param>
    /// <returns>
    /// <c>true</c> if <paramref name="handle"/> is a known event subscription handle, <c>false</c> otherwise.
    /// </returns>
    /// <seealso cref="SubscribeEvents"/>
    public bool IsKnownEventSubscriptionHandle(int handle)
    {
        lock (_serialize)
        {
            return _handleManager.IsKnownHandle(handle);
        }
    }

    /// <summary>
    /// Browses the information about OPC Alarms&amp;Events servers installed on the specified system.
    /// </summary>
    /// <param name="location">
    /// Name of the system, such as "host" or "host.domain" to browse, or <b>null</b> (<b>Nothing</b> in VB)
    /// if the local system should be browsed.
    /// </param>
    /// <param name="technologies">
    /// Set of OPC technologies to browse.
    /// </param>
    public ServerElementCollection BrowseServers(string location, OpcTechnologies technologies)
    {
        // Server browsing returns an empty collection instead of throwing, so enumerating servers
        // across technologies keeps working when this client is composed in.
        return ServerElementCollection.Empty;
    }

    #endregion // Event subscription

    #endregion // Methods

    #region Internal implementation

    [NotNull]
    static Exception CreateInnerException([NotNull] ServerDescriptor serverDescriptor)
    {
        // The message names the technology, scheme and URL string taken from the descriptor, so
        // the user can see which part of the server URL selected the unsupported technology.
        return new NotSupportedException(string.Format(CultureInfo.CurrentCulture,
            "The requested OPC Alarms&Events technology '{0}' is not supported. Check the scheme \"{1}\" in server URL string \"{2}\".",
            serverDescriptor.Technology, serverDescriptor.Scheme, serverDescriptor.UrlString));
    }

    [NotNull]
    static OpcException CreateOpcException([NotNull] ServerDescriptor serverDescriptor)
    {
        // Each operation builds a new exception, with the NotSupportedException as its inner
        // exception, so no exception object is shared between calls.
        return OpcException.Create(ErrorCode, CreateInnerException(serverDescriptor));
    }

    #endregion // Internal implementation

    #endregion // IEasyAEClient

    #region // Private fields

    /// <summary>
    /// Allocated handles start at HandleOffset, matching the range reported by HandleRanges.
    /// </summary>
    [NotNull]
    private readonly HandleManager<EasyAEEventsSubscriptionArguments> _handleManager
        = new HandleManager<EasyAEEventsSubscriptionArguments>(HandleOffset);

    /// <summary>
    /// We need a synchronization object.
    /// </summary>
    [NotNull]
    private readonly object _serialize = new object();

    #endregion // Private fields

    #region Private constants

    private const int ErrorCode = -1;

    /// <summary>
    /// Starting offset of the handle value.
    /// </summary>
    private const int HandleOffset = -524_285_296; // Hex 0xe0c00a90

    #endregion // Private constants

    #region Invariant

    /// <summary>
    /// Defines invariant conditions.
    /// </summary>
    [UsedImplicitly]
    [SuppressMessage("ReSharper", "UnusedMember.Local")]
    private void ObjectInvariant()
    {
    }

    #endregion // Invariant
}
