using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.OperationModel;
using static BriviNex.BaseLib.Diagnostics.Always;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Internal;

#pragma warning disable

/// <summary>
/// A composite OPC client object.
/// </summary>
/// <remarks>
/// Routes operations to a specific OPC client object depending on the OPC technology.
/// </remarks>
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.54.1311.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ComVisible(false)]
[CLSCompliant(true)]
public sealed class CompositeEasyAEClient : CompositeServiceProvider, System.IDisposable, IEasyAEClient
{
    // Construction

    /// <summary>
    /// Constructor.
    /// </summary>
    public CompositeEasyAEClient() : base(InterfaceCompositorFactory.Instance)
    {
        // The client is resolved before the disposable because every forwarding member reads
        // _client, and both fields are declared non-null, so they must be set before the
        // constructor returns.
        UpdateClient();
        // Disposal is forwarded to whatever IDisposable the composition yields, so Dispose
        // releases the composed objects rather than anything held directly by this class.
        UpdateDisposable();
    }

    #region // System.IDisposable

    /// <summary>
    /// Releases the composite client object.
    /// </summary>
    public void Dispose()
    {
        // Dispose only forwards the call; it does not unhook the handlers attached to _client, so
        // events may still arrive through this object until the composed client stops raising
        // them.
        _disposable.Dispose();
    }

    #endregion // System.IDisposable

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
    public override object? GetService(Type serviceType)
    {
        RequiresNotNull(serviceType, nameof(serviceType));

        // The composite answers for IDisposable and IEasyAEClient itself, so callers receive the
        // router and not the client currently composed inside it, and later recomposition stays
        // invisible to them.
        if (serviceType == typeof(System.IDisposable))
            return this;

        if (serviceType == typeof(IEasyAEClient))
            return this;

        // Any other service type is resolved through the composition held by the base class.
        return base.GetService(serviceType);
    }

    #endregion // IServiceProvider

    #region // IEasyAEClient

    // --- Properties ---

    /// <summary>
    /// Returns the OPC Alarm&amp;Event client handle ranges.
    /// </summary>
    public IEnumerable<Int32Range> HandleRanges
    {
        // Handle ranges and supported technologies are read from the current client on every
        // access, so they change when the composition changes.
        get { return _client.HandleRanges; }
    }

    /// <summary>
    /// The set of technologies supported by this component.
    /// </summary>
    public OpcTechnologies SupportedTechnologies
    {
        get { return _client.SupportedTechnologies; }
    }

    // --- Methods ---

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
        // Handles are not checked here; the composed client decides whether a handle is known.
        return _client.IsKnownEventSubscriptionHandle(handle);
    }

    /// <summary>
    /// Reads a condition attributes.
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
    public AEConditionState GetConditionState(ServerDescriptor serverDescriptor,
        AENodeDescriptor sourceDescriptor, string conditionName, long[] attributes)
    {
        // The arguments are checked here as well as in the composed client, so a null argument
        // fails the same way whichever client is composed.
        RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        RequiresNotNull(sourceDescriptor, nameof(sourceDescriptor));
        RequiresNotNull(conditionName, nameof(conditionName));
        RequiresNotNull(attributes, nameof(attributes));

        return _client.GetConditionState(serverDescriptor, sourceDescriptor, conditionName, attributes);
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
    /// <exception cref="OpcException">
    /// An OPC operation error has occurred. This is often a more specific subclass of <b>OpcException</b>.
    /// </exception>
    public void AcknowledgeCondition(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor,
        string conditionName, DateTime activeTime, long cookie, string acknowledgerId, string comment)
    {
        RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        RequiresNotNull(sourceDescriptor, nameof(sourceDescriptor));
        RequiresNotNull(conditionName, nameof(conditionName));
        // A time of any Kind other than Utc, including Local and Unspecified, is rejected before
        // the call reaches the composed client.
        Requires<ArgumentException>(activeTime.Kind == DateTimeKind.Utc, "The argument activeTime must be in UTC.");
        RequiresNotNull(acknowledgerId, nameof(acknowledgerId));
        RequiresNotNull(comment, nameof(comment));

        _client.AcknowledgeCondition(serverDescriptor, sourceDescriptor,
            conditionName, activeTime, cookie, acknowledgerId, comment);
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
        // A null location means the local system, which the composed clients take as an empty string.
        return _client.BrowseServers(location ?? "", technologies);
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
    public AENodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor,
        AENodeDescriptor parentNodeDescriptor, AEBrowseParameters browseParameters)
    {
        RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        RequiresNotNull(parentNodeDescriptor, nameof(parentNodeDescriptor));
        RequiresNotNull(browseParameters, nameof(browseParameters));

        return _client.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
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
    public AECategoryElementCollection QueryEventCategories(ServerDescriptor serverDescriptor,
        AEEventType eventTypes)
    {
        RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        RequiresNotNull(eventTypes, nameof(eventTypes));

        return _client.QueryEventCategories(serverDescriptor, eventTypes);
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
    public AEConditionElementCollection QuerySourceConditions(ServerDescriptor serverDescriptor,
        AENodeDescriptor sourceNodeDescriptor)
    {
        RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        RequiresNotNull(sourceNodeDescriptor, nameof(sourceNodeDescriptor));
        // After the non-null check above, this condition reduces to requiring a non-null
        // QualifiedName on the source descriptor.
        Requires(sourceNodeDescriptor == null || sourceNodeDescriptor.QualifiedName != null);

        return _client.QuerySourceConditions(serverDescriptor, sourceNodeDescriptor);
    }

    #region // Event subscriptions

    /// <summary>
    /// Raised when a failure in the eventing infrastructure occurs.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This event is raised upon a failure in the eventing infrastructure that is used during event subscription,
    /// which is the publish/subscribe (connection point) mechanism or periodic polling.
    /// </para>
    /// </remarks>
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
    public int SubscribeEvents(ServerDescriptor serverDescriptor,
        AESubscriptionParameters subscriptionParameters, bool refreshWhenActive,
        EasyAENotificationEventHandler? callback, object? state)
    {
        // Callback and state may be null; the composed client alone decides what a null callback
        // means.
        RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        RequiresNotNull(subscriptionParameters, nameof(subscriptionParameters));

        return _client.SubscribeEvents(serverDescriptor, subscriptionParameters, refreshWhenActive, callback, state);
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
    /// <exception cref="System.Exception">
    /// Other exception occurred.
    /// </exception>
    public void ChangeEventSubscription(int handle, int notificationRate, AESubscriptionFilter filter, bool active)
    {
        // The rate is validated here, before the filter check and before the call is forwarded to
        // the composed client.
        AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
        RequiresNotNull(filter, nameof(filter));

        _client.ChangeEventSubscription(handle, notificationRate, filter, active);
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
        _client.RefreshEventSubscription(handle);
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
        _client.UnsubscribeEvents(handle);
    }

    /// <summary>
    /// Deletes all existing event subscriptions.
    /// </summary>
    public void UnsubscribeAllEvents()
    {
        _client.UnsubscribeAllEvents();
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
        // Timeouts are validated by TimeoutUtilities before the composed client can block waiting
        // for a notification.
        Requires<ArgumentException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout));

        return _client.PullNotification(millisecondsTimeout);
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

        return _client.PullMultipleNotifications(millisecondsTimeout);
    }

    #endregion // Event subscriptions

    #region // Event subscriptions

    /// <remarks>
    /// Invokes <c>EventingFailure</c> event.
    /// </remarks>
    private void ClientOnEventingFailure([NotNull] object sender, [NotNull] FailureEventArgs failureEventArgs)
    {
        // The sender comes from the composed client, so subscribers see the inner client as sender
        // rather than this composite.
        EventingFailure?.Invoke(sender, failureEventArgs);
    }

    /// <remarks>
    /// Invokes <c>Notification</c> event.
    /// </remarks>
    private void ClientOnNotification([NotNull] object sender, [NotNull] EasyAENotificationEventArgs e)
    {
        Notification?.Invoke(sender, e);
    }

    #endregion // Event subscriptions

    #endregion // IEasyAEClient

    #region // BaseLib.CompositeServiceProvider

    /// <summary>
    /// Called when service providers in composition have changed.
    /// </summary>
    protected override void OnServiceProvidersChanged()
    {
        // The base class updates the composition first, so the lookups below see the new service
        // providers.
        base.OnServiceProvidersChanged();

        UpdateClient();
        UpdateDisposable();
    }

    #endregion // BaseLib.CompositeServiceProvider

    #region // Updating of service objects

    /// <summary>
    /// Updates the service objects that depend on service object composition.
    /// </summary>
    private void UpdateClient()
    {
        // Handlers are removed from the previous client before the field is replaced; otherwise
        // the old client would keep raising events through this object after recomposition.
        if (_client != null)
        {
            _client.EventingFailure -= ClientOnEventingFailure;
            _client.Notification -= ClientOnNotification;
        }
        // GetComposedService is expected to return a non-null client, because the lines below
        // subscribe to its events without a null check.
        IEasyAEClient client = GetComposedService<IEasyAEClient>();
        _client = client;
        _client.EventingFailure += ClientOnEventingFailure;
        _client.Notification += ClientOnNotification;
    }

    /// <summary>
    /// Updates the service objects that depend on service object composition.
    /// </summary>
    private void UpdateDisposable()
    {
        // The disposable is replaced without disposing the previous one.
        IDisposable disposable = GetComposedService<IDisposable>();
        _disposable = disposable;
    }

    #endregion // Updating of service objects

    #region // Internal fields

    /// <summary>
    /// (Invariant: non-null.)
    /// </summary>
    [NotNull]
    private IEasyAEClient _client;

    /// <summary>
    /// (Invariant: non-null.)
    /// </summary>
    [NotNull]
    private IDisposable _disposable;

    #endregion // Internal fields

    #region // Invariant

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
