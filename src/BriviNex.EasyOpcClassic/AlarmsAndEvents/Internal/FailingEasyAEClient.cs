/*
 * An IEasyAEClient that reports failure for every server operation. Condition, node and category
 * calls throw an OpcException wrapping the exception a derived class builds in
 * CreateInnerException for that server. BrowseServers returns an empty collection, and
 * PullMultipleNotifications throws NotSupportedException. Event subscriptions are still tracked:
 * SubscribeEvents stores the arguments in a HandleManager under a new handle and then immediately
 * delivers the failure as a notification. Change, refresh and unsubscribe calls only check or free
 * those handles. The _serialize lock guards the handle table, and most operations check disposal
 * after their argument guards.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;

using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.OperationModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Internal;

/// <summary>
/// Private implementation of <see cref="IEasyAEClient"/> that fails in all realizations.
/// </summary>
[ComVisible(false)]
[Designable(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public abstract class FailingEasyAEClient : DisposableObject, IEasyAEClient
{
    /// <summary>
    /// Lock that serializes every access to _handleManager. It is held only around handle-table
    /// calls and never while the Notification event or a subscription callback runs.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]

    [NotNull]

    private readonly object _serialize = new();

    /// <summary>
    /// Table of event subscriptions.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]

    [NotNull]
    private readonly HandleManager<EasyAEEventsSubscriptionArguments> _handleManager;

    /// <summary>
    /// Backing store for PullNotificationQueueCapacity; its setter keeps it non-negative.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _pullNotificationQueueCapacity;

    /// <summary>
    /// Passed to the HandleManager when the client is constructed. It is read from the base
    /// constructor, so an override runs before the derived constructor body and can rely only on
    /// state set by field initializers.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected abstract int HandleOffset { get; }

    /// <summary>
    /// Supplies the exception that explains the failure for a given server. CreateOpcException
    /// wraps it for direct calls, while SubscribeEvents puts it unwrapped into the notification.
    /// </summary>
    [NotNull]
    protected abstract Exception CreateInnerException([NotNull] ServerDescriptor serverDescriptor);

    [CanBeNull]
    object? IServiceProvider.GetService([NotNull] Type serviceType)
    {
        // Explicit IServiceProvider implementation: only a request for IEasyAEClient resolves to
        // this instance.
        Always.RequiresNotNull(serviceType, nameof(serviceType));

        if (serviceType == typeof(IEasyAEClient))
            return this;

        // Any other service type, including IServiceProvider itself, yields null.
        return null;
    }

    /// <summary>
    /// The field target puts NonSerialized on the compiler-generated delegate field, so subscribed
    /// handlers are not serialized with the client.
    /// </summary>
    [field: NonSerialized]
    public event EasyAENotificationEventHandler? Notification;

    /// <summary>
    /// Template for constructors of derived classes.
    /// </summary>
    /// <param name="supportedTechnologies">
    /// A set of OPC technologies which are supported.
    /// </param>
    protected FailingEasyAEClient(OpcTechnologies supportedTechnologies)
    {
        this.SupportedTechnologies = supportedTechnologies;
        // Handles start from HandleOffset, which is read here during base construction.
        this._handleManager = new(this.HandleOffset);
    }

    #region IEasyAEClient members

    /// <inheritdoc/>
    [ValueLimits(0, int.MaxValue)]
    public int PullNotificationQueueCapacity
    {
        get { return this._pullNotificationQueueCapacity; }
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // Zero is accepted. A negative value throws ArgumentOutOfRangeException and keeps the
            // previous capacity.
            Always.Requires<ArgumentOutOfRangeException>((value >= 0), nameof(value));
            this._pullNotificationQueueCapacity = value;
        }
    }

    /// <inheritdoc/>
    public OpcTechnologies SupportedTechnologies { get; private set; }

    /// <inheritdoc/>
    [Throws(typeof(ObjectDisposedException))]
    public EasyAEEventsSubscriptionArguments GetEventsSubscriptionArguments(int handle)
    {
        // Disposal is checked before the lock is taken, so a disposed client never touches the
        // handle table.
        Always.RequiresState<ObjectDisposedException>(!this.IsDisposed);

        lock (this._serialize)
        {
            // A handle that was never issued, or was already freed by UnsubscribeEvents or
            // UnsubscribeAllEvents, ends up here.
            if (!this._handleManager.FindObject(handle, out EasyAEEventsSubscriptionArguments result))
            {
                throw new ArgumentException(
                    string.Format(CultureInfo.CurrentCulture, "Attempt to get event subscription arguments using an unknown handle {0} in failing OPC Alarms&Events client.", handle)).
                    SetErrorId("BriviNex.{CF246E8C}");
            }
            return result;
        }
    }

    /// <inheritdoc/>
    [Throws(typeof(ObjectDisposedException))]
    public bool IsKnownEventsSubscriptionHandle(int handle)
    {
        Always.RequiresState<ObjectDisposedException>(!this.IsDisposed);

        lock (this._serialize)
        {
            return this._handleManager.IsKnownHandle(handle);
        }
    }

    /// <inheritdoc/>
    [Throws(typeof(ObjectDisposedException))]
    public AEConditionState? GetConditionState(ServerDescriptor serverDescriptor,
        AENodeDescriptor sourceDescriptor, string conditionName, long[] attributes)
    {
        // Guards
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(sourceDescriptor, nameof(sourceDescriptor));
        Always.RequiresNotNull(conditionName, nameof(conditionName));
        Always.RequiresNotNull(attributes, nameof(attributes));
        // Argument guards run before the disposal check, so a null argument on a disposed client
        // reports ArgumentNullException rather than ObjectDisposedException.
        Always.RequiresState<ObjectDisposedException>(!this.IsDisposed);

        // Always throws after the guards, so the method never returns a state.
        throw this.CreateOpcException(serverDescriptor);
    }
    
    /// <inheritdoc/>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(OpcException))]
    public void AcknowledgeCondition(ServerDescriptor serverDescriptor,
        AENodeDescriptor sourceDescriptor,
        string conditionName,
        DateTime activeTime,
        [ValueLimits(0L, uint.MaxValue)] long cookie,
        string acknowledgerId,
        string comment)
    {
        // Guards
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(sourceDescriptor, nameof(sourceDescriptor));
        Always.RequiresNotNull(conditionName, nameof(conditionName));
        Always.Requires(activeTime.Kind == DateTimeKind.Utc, $"The argument {nameof(activeTime)} must be in UTC.");
        // AEUtilities decides cookie validity; the ValueLimits attribute declares the range as 0
        // to uint.MaxValue.
        AEUtilities.ValidateCookie(cookie, nameof(cookie));
        Always.RequiresNotNull(acknowledgerId, nameof(acknowledgerId));
        Always.RequiresNotNull(comment, nameof(comment));
        // As with the other operations, the guards must pass before the failure is raised.
        Always.RequiresState<ObjectDisposedException>(!this.IsDisposed);

        throw this.CreateOpcException(serverDescriptor);
    }
    
    /// <inheritdoc/>
    [Throws(typeof(ObjectDisposedException))]
    public ServerElementCollection BrowseServers(
        [ValueDomain(typeof(BaseLib.ValueDomains.UncOrDnsComputerNameValueDomain))] string? location,
        OpcTechnologies technologies = ServerDescriptor.AllAlarmAndEventsTechnologies)
    {
        // Guards
        Always.RequiresNotNull(location, nameof(location));
        Always.RequiresState<ObjectDisposedException>(!this.IsDisposed);

        // Returns an empty collection instead of failing, so server browsing yields no servers
        // rather than an error.
        return ServerElementCollection.Empty;
    }
    
    /// <inheritdoc/>
    [Throws(typeof(ObjectDisposedException))]
    public AENodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor,
        AENodeDescriptor parentNodeDescriptor, AEBrowseParameters browseParameters)
    {
        // Guards
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(parentNodeDescriptor, nameof(parentNodeDescriptor));
        Always.RequiresNotNull(browseParameters, nameof(browseParameters));
        Always.RequiresState<ObjectDisposedException>(!this.IsDisposed);

        // Throws the same per-server OpcException as the other address-space calls.
        throw this.CreateOpcException(serverDescriptor);
    }

    /// <inheritdoc/>
    [Throws(typeof(ObjectDisposedException))]
    public AECategoryElementCollection QueryEventCategories(ServerDescriptor serverDescriptor,
        AEEventType eventTypes)
    {
        // Guards
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(eventTypes, nameof(eventTypes));
        Always.RequiresState<ObjectDisposedException>(!this.IsDisposed);

        throw this.CreateOpcException(serverDescriptor);
    }
    
    /// <inheritdoc/>
    [Throws(typeof(ObjectDisposedException))]
    public AEConditionElementCollection QuerySourceConditions(ServerDescriptor serverDescriptor,
        AENodeDescriptor sourceNodeDescriptor)
    {
        // Guards
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(sourceNodeDescriptor, nameof(sourceNodeDescriptor));
        Always.RequiresState<ObjectDisposedException>(!this.IsDisposed);

        // Only nulls are rejected here; the descriptor's QualifiedName is not checked before
        // failing.
        throw this.CreateOpcException(serverDescriptor);
    }

    /// <inheritdoc/>
    [Description("Raised when a failure in the eventing infrastructure occurs.")]
    [field: NonSerialized]
    public event FailureEventHandler? EventingFailure;

    #endregion IEasyAEClient members

    #region IEasyAEClient Internal members

    /// <inheritdoc/>
    [Throws(typeof(ObjectDisposedException))]
    public int SubscribeEvents(EasyAEEventsSubscriptionArguments arguments)
    {
        // Guards
        Always.RequiresNotNull(arguments, nameof(arguments));
        // The arguments must be non-null, since their ServerDescriptor and Callback are used
        // below.
        Always.RequiresState<ObjectDisposedException>(!this.IsDisposed);

        // Work
        int handle;
        lock (this._serialize)
        {
            // The handle is allocated under the lock, and the lock is released before any handler
            // runs. Handlers may therefore call back into this client, for example
            // UnsubscribeEvents, without deadlocking.
            handle = this._handleManager.AllocateHandle(arguments);
        }

        // The failure is built from this subscription's server descriptor, so each subscription
        // gets its own exception.
        var exception = this.CreateInnerException(arguments.ServerDescriptor);

        // The notification carries the subscription arguments and the failure, and no event data.
        var notificationEventArgs = new EasyAENotificationEventArgs(arguments)
        {
            Exception = exception,
        };

        // Raise the notification
        this.Notification?.Invoke(this, notificationEventArgs);
        
        // The subscription's own callback runs after the Notification event with the same args
        // object. A Notification handler that replaces Exception therefore changes what the
        // callback sees. The caller receives the handle only after both have run.
        notificationEventArgs.Arguments.Callback?.Invoke(this, notificationEventArgs);
        
        // Done
        return handle;
    }

    /// <inheritdoc/>
    [Throws(typeof(ObjectDisposedException))]
    public void ChangeEventSubscription(int handle, int notificationRate, AESubscriptionFilter filter, bool active)
    {
        // Guards
        AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
        // Notification rate and filter are validated, but they are not stored anywhere.
        Always.RequiresNotNull(filter, nameof(filter));
        Always.RequiresState<ObjectDisposedException>(!this.IsDisposed);

        // Work
        if (!this.IsKnownEventsSubscriptionHandle(handle))
        {
            // For a known handle the method does nothing; the new rate, filter and active flag
            // have no effect.
            throw new ArgumentException(
                string.Format(CultureInfo.CurrentCulture, "Attempt to change events subscription using an unknown handle {0} in failing OPC Alarms&Events client.", handle)).
                SetErrorId("BriviNex.{81B2E42A}");
        }
    }

    /// <inheritdoc/>
    [Throws(typeof(ObjectDisposedException))]
    public void RefreshEventSubscription(int handle)
    {
        // Guards
        Always.RequiresState<ObjectDisposedException>(!this.IsDisposed);

        // Work
        if (!this.IsKnownEventsSubscriptionHandle(handle))
        {
            // Refreshing a known handle is a no-op because no events exist to resend.
            throw new ArgumentException(
                string.Format(CultureInfo.CurrentCulture, "Attempt to refresh event subscription using an unknown handle {0} in failing OPC Alarms&Events client.", handle)).
                SetErrorId("BriviNex.{98FDD5D1}");
        }
    }

    /// <inheritdoc/>
    [Throws(typeof(ObjectDisposedException))]
    public void UnsubscribeEvents(int handle)
    {
        // Guards
        Always.RequiresState<ObjectDisposedException>(!this.IsDisposed);

        // Work, serialized: Do not call out while locked!
        lock (this._serialize)
        {
            // IsKnownEventsSubscriptionHandle locks _serialize again. C# locks are re-entrant for
            // the owning thread, so this nested acquisition does not block.
            if (!this.IsKnownEventsSubscriptionHandle(handle))
            {
                throw new ArgumentException(
                    string.Format(CultureInfo.CurrentCulture, "Attempt to unsubscribe events using an unknown handle {0} in failing OPC Alarms&Events client.", handle)).
                    SetErrorId("BriviNex.{3D731C39}");
            }
            // After this the handle is unknown: later Get, Change, Refresh or Unsubscribe calls
            // with it throw ArgumentException.
            this._handleManager.FreeHandle(handle);
        }
    }

    /// <inheritdoc/>
    [Throws(typeof(ObjectDisposedException))]
    public void UnsubscribeAllEvents()
    {
        // Guards
        Always.RequiresState<ObjectDisposedException>(!this.IsDisposed);

        // Work, serialized: Do not call out while locked!
        lock (this._serialize)
        {
            // Clears every subscription at once; calling it with no subscriptions is harmless and
            // throws nothing.
            this._handleManager.FreeAllHandles();
        }
    }

    /// <inheritdoc/>
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(ObjectDisposedException))]
    public EasyAENotificationEventArgs[] PullMultipleNotifications(
        [ValueLimits(1, int.MaxValue)] int maximumCount,
        [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
    {
        // Guards
        Always.Requires<ArgumentOutOfRangeException>((maximumCount >= 1), nameof(maximumCount));
        // TimeoutUtilities decides validity; the ValueLimits attribute admits -1 alongside
        // non-negative values.
        Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout),
            nameof(millisecondsTimeout));
        Always.RequiresState<ObjectDisposedException>(!this.IsDisposed);

        // Pulling is never supported. The exception is raised only once the arguments are valid
        // and the client is not disposed.
        throw new NotSupportedException().SetErrorId("BriviNex.{EEE319F1}");
    }
    #endregion IEasyAEClient Internal members
    
    [NotNull]
    private OpcException CreateOpcException([NotNull] ServerDescriptor serverDescriptor)
    {
        // OpcException.Create wraps a freshly created inner exception on each call.
        return OpcException.Create(this.CreateInnerException(serverDescriptor));
    }

    /// <summary>
    /// Marked as used implicitly so tooling does not flag it; its body checks no invariants.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
