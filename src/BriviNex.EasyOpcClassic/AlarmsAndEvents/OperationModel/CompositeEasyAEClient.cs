/*
 * Presents a composition of service providers as one IEasyAEClient. The constructor and every
 * composition change look up the composed IEasyAEClient and IDisposable again. Client calls have
 * their arguments checked here and are then forwarded to the composed client. Its EventingFailure
 * and Notification events are re-raised with this object as sender. Dispose goes to the composed
 * IDisposable, which is looked up separately from the client.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.Internal;
using BriviNex.EasyOpc.OperationModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;

/// <summary>
/// Composite implementation of <see cref="IEasyAEClient"/>.
/// </summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class CompositeEasyAEClient : CompositeServiceProvider, IEasyAEClient
{
    #region Private Fields

    /// <summary>
    /// The composed client that every IEasyAEClient member forwards to; UpdateClient replaces it
    /// and moves the event handlers to the new instance.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private IEasyAEClient _client;

    /// <summary>
    /// Target of Dispose; resolved apart from _client, so it may be a different composed object.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private IDisposable _disposable;

    #endregion Private Fields

    /// <summary>
    /// Constructor.
    /// </summary>
    public CompositeEasyAEClient()
        : base(AttributeBasedInterfaceCompositorFactory.Instance)
    {
        // Both lookups must run before any member is used, because the members dereference _client
        // and _disposable without a null check.
        UpdateClient();
        UpdateDisposable();
    }

    #region IDisposable Members

    /// <summary>
    /// See the <see cref="System.IDisposable"/> interface.
    /// </summary>
    public void Dispose()
    {
        // Only the composed IDisposable is disposed; this object's handlers stay attached to
        // _client's events.
        _disposable.Dispose();
    }

    #endregion IDisposable Members

    /// <summary>
    /// See the <see cref="IServiceProvider"/> interface.
    /// </summary>
    public override object GetService(Type serviceType)
    {
        Always.RequiresNotNull(serviceType);

        // Both IDisposable and IEasyAEClient resolve to this wrapper rather than to the composed
        // objects, so callers get the argument checks and the re-raised events; any other type is
        // looked up in the composition.
        if (serviceType == typeof(IDisposable))
        {
            return this;
        }

        if (serviceType == typeof(IEasyAEClient))
        {
            return this;
        }

        // We could support more interfaces, but this entire class is a service provider by design.
        // Many other interfaces are available directly by casting to the composed service providers,
        //  such as EasyAEClient itself.
        return base.GetService(serviceType);
    }

    #region IEasyAEClient Members

    /// <summary>
    /// See <see cref="IEasyAEClient.PullNotificationQueueCapacity"/>.
    /// </summary>
    [ValueLimits(0, int.MaxValue)]
    public int PullNotificationQueueCapacity
    {
        get => _client.PullNotificationQueueCapacity;
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // Zero passes and negatives are rejected; for example, -1 throws
            // ArgumentOutOfRangeException and the inner client is left unchanged.
            Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
            _client.PullNotificationQueueCapacity = value;
        }
    }

    /// <summary>
    /// See <c ref="IEasyAEClient.EventingFailure"/>.
    /// </summary>
    [field: NonSerialized]
    public event FailureEventHandler EventingFailure;

    /// <summary>
    /// See <see cref="IEasyAEClient.Notification"/>.
    /// </summary>
    [field: NonSerialized]
    public event EasyAENotificationEventHandler Notification;

    /// <summary>
    /// See <see cref="IEasyAEClient.SupportedTechnologies"/>.
    /// </summary>
    public OpcTechnologies SupportedTechnologies => _client.SupportedTechnologies;

    /// <summary>
    /// See <see cref="IEasyAEClient.GetEventsSubscriptionArguments"/>.
    /// </summary>
    public EasyAEEventsSubscriptionArguments GetEventsSubscriptionArguments(int handle)
    {
        return _client.GetEventsSubscriptionArguments(handle);
    }

    /// <summary>
    /// See <see cref="IEasyAEClient.IsKnownEventsSubscriptionHandle">IsKnownEventsSubscriptionHandle</see>.
    /// </summary>
    public bool IsKnownEventsSubscriptionHandle(int handle)
    {
        return _client.IsKnownEventsSubscriptionHandle(handle);
    }

    /// <summary>
    /// See <see cref="IEasyAEClient.GetConditionState"/>.
    /// </summary>
    public AEConditionState GetConditionState(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor,
        string conditionName, long[] attributes)
    {
        // All four arguments are checked here, so a null fails before the composed client sees the
        // call; an empty attributes array still passes.
        Always.RequiresNotNull(serverDescriptor);
        Always.RequiresNotNull(sourceDescriptor);
        Always.RequiresNotNull(conditionName);
        Always.RequiresNotNull(attributes);

        return _client.GetConditionState(serverDescriptor, sourceDescriptor, conditionName, attributes);
    }

    /// <summary>
    /// See <see cref="IEasyAEClient.AcknowledgeCondition"/>.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(OpcException))]
    public void AcknowledgeCondition(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor,
        string conditionName, DateTime activeTime, [ValueLimits(0, uint.MaxValue)] long cookie, string acknowledgerId,
        string comment)
    {
        Always.RequiresNotNull(serverDescriptor);
        Always.RequiresNotNull(sourceDescriptor);
        Always.RequiresNotNull(conditionName);
        // activeTime must be UTC; a Local or Unspecified DateTime fails here before anything is
        // forwarded.
        Always.Requires(activeTime.Kind == DateTimeKind.Utc, $"{nameof(activeTime)}.Kind");
        AEUtilities.ValidateCookie(cookie, nameof(cookie));
        Always.RequiresNotNull(acknowledgerId);
        Always.RequiresNotNull(comment);

        _client.AcknowledgeCondition(serverDescriptor, sourceDescriptor, conditionName, activeTime, cookie,
            acknowledgerId, comment);
    }

    /// <summary>
    /// See <see cref="IEasyAEClient.BrowseServers"/>.
    /// </summary>
    public ServerElementCollection BrowseServers(
        [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))]
        string location, OpcTechnologies technologies)
    {
        // A null location means the local computer, which the composed clients take as an empty string.
        return _client.BrowseServers(location ?? "", technologies);
    }

    /// <summary>
    /// See <see cref="IEasyAEClient.BrowseNodes"/>.
    /// </summary>
    public AENodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor, AENodeDescriptor parentNodeDescriptor,
        AEBrowseParameters browseParameters)
    {
        // Each descriptor and the browse parameters must be non-null; their contents are left to
        // the composed client.
        Always.RequiresNotNull(serverDescriptor);
        Always.RequiresNotNull(parentNodeDescriptor);
        Always.RequiresNotNull(browseParameters);

        return _client.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
    }

    /// <summary>
    /// See <see cref="IEasyAEClient.QueryEventCategories"/>.
    /// </summary>
    public AECategoryElementCollection QueryEventCategories(ServerDescriptor serverDescriptor, AEEventType eventTypes)
    {
        Always.RequiresNotNull(serverDescriptor);
        // eventTypes is only checked for null here; which event types are accepted is left to the
        // composed client.
        Always.RequiresNotNull(eventTypes);

        return _client.QueryEventCategories(serverDescriptor, eventTypes);
    }

    /// <summary>
    /// See <see cref="IEasyAEClient.QuerySourceConditions"/>.
    /// </summary>
    public AEConditionElementCollection QuerySourceConditions(ServerDescriptor serverDescriptor,
        AENodeDescriptor sourceNodeDescriptor)
    {
        Always.RequiresNotNull(serverDescriptor);
        Always.RequiresNotNull(sourceNodeDescriptor);
        // Besides being non-null, the source descriptor must carry a qualified name; a descriptor
        // whose QualifiedName is null is rejected.
        Always.Requires(sourceNodeDescriptor.QualifiedName != null, $"{nameof(sourceNodeDescriptor)}.QualifiedName");

        return _client.QuerySourceConditions(serverDescriptor, sourceNodeDescriptor);
    }

    /// <summary>
    /// See <see cref="IEasyAEClient.SubscribeEvents"/>.
    /// </summary>
    public int SubscribeEvents(EasyAEEventsSubscriptionArguments arguments)
    {
        // Only the null check is done here; the handle returned comes unchanged from the composed
        // client.
        Always.RequiresNotNull(arguments);

        return _client.SubscribeEvents(arguments);
    }

    /// <summary>
    /// See <see cref="IEasyAEClient.ChangeEventSubscription"/>.
    /// </summary>
    public void ChangeEventSubscription(int handle, int notificationRate, AESubscriptionFilter filter,
        bool active)
    {
        // The handle is not checked here, so whether it is known is left to the composed client;
        // only the rate and filter are validated.
        AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
        Always.RequiresNotNull(filter);

        _client.ChangeEventSubscription(handle, notificationRate, filter, active);
    }

    /// <summary>
    /// See <see cref="IEasyAEClient.RefreshEventSubscription"/>.
    /// </summary>
    public void RefreshEventSubscription(int handle)
    {
        // No check on the handle; it goes straight to the composed client, as in UnsubscribeEvents
        // below.
        _client.RefreshEventSubscription(handle);
    }

    /// <summary>
    /// See <see cref="IEasyAEClient.UnsubscribeEvents"/>.
    /// </summary>
    public void UnsubscribeEvents(int handle)
    {
        _client.UnsubscribeEvents(handle);
    }

    /// <summary>
    /// See <see cref="IEasyAEClient.UnsubscribeAllEvents"/>.
    /// </summary>
    public void UnsubscribeAllEvents()
    {
        _client.UnsubscribeAllEvents();
    }

    /// <summary>
    /// See <see cref="IEasyAEClient.PullMultipleNotifications(int,int)"/>.
    /// </summary>
    [Throws(typeof(ArgumentOutOfRangeException))]
    public EasyAENotificationEventArgs[] PullMultipleNotifications([ValueLimits(1, int.MaxValue)] int maximumCount,
        [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
    {
        // maximumCount must be at least 1, and the timeout must pass IsValidTimeout; its declared
        // range is -1 to int.MaxValue.
        Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1, nameof(maximumCount));
        Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout),
            nameof(millisecondsTimeout));

        return _client.PullMultipleNotifications(maximumCount, millisecondsTimeout);
    }

    #endregion IEasyAEClient Members

    /// <summary>
    /// Notifies the object that the composition has changed.
    /// </summary>
    protected override void OnServiceProvidersChanged()
    {
        // The base class handles the change first, so both lookups below run only after its
        // handling of the new composition.
        base.OnServiceProvidersChanged();
        UpdateClient();
        UpdateDisposable();
    }

    private void UpdateClient()
    {
        // Null only on the first call, from the constructor; later calls detach from the outgoing
        // client so that it no longer raises events through this object.
        if (_client != null)
        {
            _client.EventingFailure -= ClientOnEventingFailure;
            _client.Notification -= ClientOnNotification;
        }

        var client = GetComposedService<IEasyAEClient>();

        _client = client;

        // Handlers added to this object's own events live on this object, so they keep working
        // across a swap; only the link to the inner client is moved.
        _client.EventingFailure += ClientOnEventingFailure;
        _client.Notification += ClientOnNotification;
    }

    private void ClientOnEventingFailure([NotNull] object sender, [NotNull] FailureEventArgs failureEventArgs)
    {
        // Re-raises with this wrapper as sender, so subscribers do not see the composed client;
        // the null-conditional call skips the raise when nobody is subscribed.
        EventingFailure?.Invoke(this, failureEventArgs);
    }

    private void ClientOnNotification([NotNull] object sender, [NotNull] EasyAENotificationEventArgs e)
    {
        // Same relay as for failures: the sender becomes this wrapper, and the event arguments
        // pass through unchanged.
        Notification?.Invoke(this, e);
    }

    private void UpdateDisposable()
    {
        // Looked up on its own, after UpdateClient, so Dispose may reach a different object than
        // the one handling calls.
        _disposable = GetComposedService<IDisposable>();
    }

    #region ObjectInvariant

    /// <summary>
    /// Marked as used implicitly; the body checks nothing.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion
}
