using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.Internal;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Implementation;

/// <summary>
/// Easy AE client whose methods (even the Async ones):
/// <list type="bullet">
/// <item>
/// <description>Generate their own handles (that the user sees on the surface of the object).</description>
/// </item>
/// <item>
/// <description>Then call their counterparts on an inner client object, using also surface handles, but
/// converted to inner handles.</description>
/// </item>
/// </list>
/// This is useful for testing or for applications that need to
/// use their own defined ranges of handles (for example so that they can guarantee against the situation
/// when one handle is given out in two different parts of, say, an ActiveX control).
/// </summary>
/// <remarks>
/// <para>No (client-side) handles are currently used or defined in the AE API, so the mapping may not be
/// needed in most cases.
/// </para>
/// </remarks>
[Designable(false)] // To signify that the design time should not support this control
[InheritTesters(false)] // So that Control testers do not get inherited - irrelevant for a noncontrol class
internal class HandleMappingEasyAEClient: ForwardingEasyAEClient
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly CookieManager _cookieManager;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Dictionary<int, int> _innerHandleDictionary = new();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly object _serialize = new();

    #region Construction and destruction

    /// <summary>
    /// Conctructor.
    /// </summary>
    /// <param name="cookieManager">Cookie manager.</param>
    /// <param name="innerClient">Inner client object, to which the real work is forwarded.</param>
    public HandleMappingEasyAEClient([NotNull] CookieManager cookieManager, [NotNull] IEasyAEClient innerClient)
        : base(innerClient.PassThroughNonNull(nameof(innerClient)))
    {
        _cookieManager = cookieManager;
    }

    /// <summary>
    /// Conctructor.
    /// </summary>
    /// <param name="offset">Optional value of the handle returned by the first operation.</param>
    /// <param name="innerClient">Inner client object, to which the real work is forwarded.</param>
    public HandleMappingEasyAEClient(int offset, [NotNull] IEasyAEClient innerClient)
        : this(CookieManager.Create(offset, true), innerClient.PassThroughNonNull(nameof(innerClient)))
    { }

    #endregion

    /// <summary>
    /// Subscribes events.
    /// </summary>
    /// <param name="handle">Client-determined handle for this subscription.</param>
    /// <param name="arguments">Event subscription arguments.</param>
    /// <returns>Subscription handle.</returns>
    public int MappedSubscribeEvents(int handle, [NotNull] EasyAEEventsSubscriptionArguments arguments)
    {
        lock (_serialize)
        {
            // The inner subscription is made first; if it throws, no map entry is written.
            int innerHandle = base.SubscribeEvents(arguments);
            // The indexer overwrites an existing entry, so a caller passing a handle already in
            // use loses the old mapping while the inner subscription stays alive.
            _innerHandleDictionary[handle] = innerHandle;
        }

        return handle;
    }

    #region IEasyAEClient Members

    public override void ChangeEventSubscription(int handle, int notificationRate, AESubscriptionFilter filter, bool active)
    {
        lock (_serialize)
        {
            // Throws ArgumentException for an unmapped handle before any call reaches the inner
            // client.
            int innerHandle = GetInnerHandle(handle);
            base.ChangeEventSubscription(innerHandle, notificationRate, filter, active);
        }
    }

    public override EasyAEEventsSubscriptionArguments GetEventsSubscriptionArguments(int handle)
    {
        lock (_serialize)
        {
            int innerHandle = GetInnerHandle(handle);
            return base.GetEventsSubscriptionArguments(innerHandle);
        }
    }

    public override bool IsKnownEventsSubscriptionHandle(int handle)
    {
        lock (_serialize)
        {
            // Answers from the map alone, without asking the inner client.
            return _innerHandleDictionary.ContainsKey(handle);
        }
    }

    public override void RefreshEventSubscription(int handle)
    {
        lock (_serialize)
        {
            int innerHandle = GetInnerHandle(handle);
            base.RefreshEventSubscription(innerHandle);
        }
    }

    public override int SubscribeEvents(EasyAEEventsSubscriptionArguments arguments)
    {
        // The surface handle is chosen before subscribing, so a handle already in the map is never
        // reused; the lock is not held here, so the choice and the insertion are not one atomic
        // step.
        int handle = ObtainNewHandle();
        int innerHandle = MappedSubscribeEvents(handle, arguments);
        #region Contract requirements
        // MappedSubscribeEvents always returns the handle it was given, so the caller sees the
        // surface handle, never the inner one.
        Debug.Assert(innerHandle == handle);
        #endregion
        return innerHandle;
    }

    public override void UnsubscribeAllEvents()
    {
        // The inner client is cleared before the map, so if it throws the mappings are kept and
        // still match the live subscriptions.
        base.UnsubscribeAllEvents();

        lock (_serialize)
        {
            _innerHandleDictionary.Clear();
        }
    }

    public override void UnsubscribeEvents(int handle)
    {
        lock (_serialize)
        {
            int innerHandle = GetInnerHandle(handle);
            // The entry is removed only after the inner call succeeds; if that call throws, the
            // handle stays mapped and can be retried.
            base.UnsubscribeEvents(innerHandle);
            _innerHandleDictionary.Remove(handle);
        }
    }

    #endregion

    #region Protected and private methods

    /// <summary>
    /// Tests a client-generated session handle for being already taken.
    /// </summary>
    /// <param name="handle">Client-generated session handle to be tested.</param>
    /// <returns>True if the given handle is already in use (taken).</returns>
    protected virtual bool IsEventSubscriptionHandleTaken(int handle)
    {
        // The lock is reentrant, so this still works when called from code already holding it.
        lock (_serialize)
        {
            return _innerHandleDictionary.ContainsKey(handle);
        }
    }

    /// <summary>
    /// Obtains a new, unique client-generated subscription event handle.
    /// </summary>
    /// <returns>The (unique) handle value.</returns>
    protected int ObtainNewHandle()
    {
        // Keep looking at new numbers until we find one that is not taken.
        return _cookieManager.NextCookieValueThat(
            delegate(int handle)
        {
            return !IsEventSubscriptionHandleTaken(handle);
        }
        );
    }

    /// <summary>
    /// Callers must hold the lock; the dictionary is not synchronised on its own.
    /// </summary>
    private int GetInnerHandle(int handle)
    {
        int innerHandle;
        if (!_innerHandleDictionary.TryGetValue(handle, out innerHandle))
        {
            throw (new ArgumentException("Event subscription handle is invalid in handle remapper for OPC Alarms&Events."))
                .SetErrorId("BriviNex.{19EDE84A}");
        }

        return innerHandle;
    }

    #endregion

    [UsedImplicitly]
    private void ObjectInvariant()
    {
        // Assert
        Debug.Assert(_cookieManager != null);
        Debug.Assert(_innerHandleDictionary != null);
    }
}
