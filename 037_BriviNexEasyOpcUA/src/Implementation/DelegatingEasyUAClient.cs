/*
 * Wraps another OPC UA client and forwards its operations, first letting derived classes rewrite
 * the arguments (endpoint and node descriptors, monitoring and subscription parameters, discovery
 * queries) and then mapping notifications and stored item arguments back to what the caller
 * supplied. Each transformation is gated twice: a class-wide Does… flag and a per-item Will…
 * check, and an operation skips all cloning and parallel work when no item needs it. For monitored
 * items, the arguments sent inward are clones that carry a delegation record pointing to this
 * instance, which the Undelegate… methods use to recognise their own items. When a monitored item
 * transformation may fail, subscriptions go through a handle-mapping client and a cookie manager,
 * so this class issues the handles itself. Items whose transformation failed then still get a
 * handle, are kept in a failure dictionary, and report the failure through notifications.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.ComponentModel.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Threading.Utilities;

using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Implementation
{

////--------------------------------------------------------------------------------
/// <summary>
///    Provides an OPC-UA client component corresponding to the <see cref="IEasyUAClient"/> interface.
///    This specific class does not implement the entire interface, but rather acts
///    as a base class that delegates most method calls to its <c>InnerClient</c>.
///    Derived classes can implement different functionalities of the original interface,
///    based on their needs or design.
/// </summary>
////--------------------------------------------------------------------------------

[DisplayName("Delegating AlleRo Client")]
[SurfacesPublicly(typeof(IEasyUAClient))]
internal class DelegatingEasyUAClient : ForwardingEasyUAClient
{
    /// <summary>
    /// Built on first access, so the handle-mapping client exists only once a code path that needs
    /// handle mapping touches HandleMappingClient.
    /// </summary>
    [NotNull]
    private readonly Lazy<HandleMappingEasyUAClient> _lazyHandleMappingClient;

    /// <summary>
    /// Source of the handle values that ObtainNewHandle issues to callers in handle-mapping mode;
    /// it is created on first use and shared with the handle-mapping client.
    /// </summary>
    [NotNull]
    private readonly Lazy<CookieManager> _lazyCookieManager = new Lazy<CookieManager>(
        () => CookieManager.Create(233000000, true));

    /// <summary>
    /// Keyed by handles this class gave to callers whose argument transformation failed. Each entry
    /// holds a copy of the caller's arguments and the exception. Entries are added by
    /// FailedSubscribeMonitoredItem and removed when the handle is unsubscribed or a later change
    /// lets the item be subscribed.
    /// </summary>
    [NotNull]
    private readonly Lazy<Dictionary<int, (EasyUAMonitoredItemArguments MonitoredItemArguments, Exception Exception)>>
        _lazyFailedMonitoredItemSubscriptionDictionary
            = new Lazy<Dictionary<int, (EasyUAMonitoredItemArguments MonitoredItemArguments, Exception Exception)>>(
                () => new Dictionary<int, (EasyUAMonitoredItemArguments MonitoredItemArguments, Exception Exception)>());

    /// <summary>
    /// True when any interception or back-transformation is configured. When false, subscribe and
    /// change calls go straight to the forwarding base, and argument queries are returned without
    /// any mapping back.
    /// </summary>
    private bool DoesDelegateMonitoredItemArguments =>
        DoesInterceptDataChangeNotification || DoesInterceptEventNotification ||
        DoesTransformMonitoredItemArguments || DoesTransformBackDataChangeNotificationEventArgsExceptArguments ||
        DoesTransformBackEventNotificationEventArgsExceptArguments;

    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Dictionary<int, (EasyUAMonitoredItemArguments MonitoredItemArguments, Exception Exception)>
        FailedMonitoredItemSubscriptionDictionary => _lazyFailedMonitoredItemSubscriptionDictionary.Value;

    /// <summary>
    /// Lazily created wrapper around the same inner client; reading it forces creation of both the
    /// mapping client and the cookie manager.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private HandleMappingEasyUAClient HandleMappingClient => _lazyHandleMappingClient.Value;

    /// <summary>
    /// With the default MonitoredItemArgumentsTransformationCanFail of true, any configured
    /// monitored item transformation makes delegation count as able to fail.
    /// </summary>
    private bool MonitoredItemArgumentsDelegationCanFail =>
        DoesTransformMonitoredItemArguments && MonitoredItemArgumentsTransformationCanFail;

    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private CookieManager CookieManager => _lazyCookieManager.Value;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool RequiresBackEnd => false;

    /// <summary>
    /// Because RequiresBackEnd is false, this equals MonitoredItemArgumentsDelegationCanFail. When
    /// true, this class allocates handles itself, so an item whose transformation fails still
    /// receives a handle the caller can later change or unsubscribe.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool RequiresHandleMapping => RequiresBackEnd || MonitoredItemArgumentsDelegationCanFail;

    /// <summary>
    /// Handle-based queries and unsubscribe-all must go to whichever client owns the handles: the
    /// handle-mapping client in mapping mode, the inner client otherwise. Asking the other client
    /// would look up handles it never issued.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private IEasyUAClient SubscriptionTargetClient => RequiresHandleMapping ? (IEasyUAClient)HandleMappingClient : InnerClient;

    #region Construction

    ////--------------------------------------------------------------------------------
    /// <summary>
    ///    Constructor, accepting an inner component that will be used to underpin all functionality.
    /// </summary>
    ////--------------------------------------------------------------------------------

    public DelegatingEasyUAClient([NotNull] IEasyUAClient innerClient)
        : base(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
    {
        // The lambda captures the constructor parameter, so the handle-mapping client wraps the
        // same inner client that the forwarding base uses, together with this instance's cookie
        // manager.
        _lazyHandleMappingClient = new Lazy<HandleMappingEasyUAClient>(
            () => new HandleMappingEasyUAClient(CookieManager, innerClient));
    }

    #endregion // Construction

    #region Specialized public members

    #region Client Services

    ////--------------------------------------------------------------------------------
    /// <summary>
    ///    Browses for the nodes in the address space of the OPC-UA server.
    /// </summary>
    /// <param name="browseArgumentsArray">
    ///    Array oof <see cref="UABrowseArguments"/> objects, each of which
    ///    describes what browsing operation is to be performed.
    /// </param>
    /// <returns>
    ///    Array of <see cref="UANodeElementCollectionResult"/> objects,
    ///    each of which describes the result of the browsing operation. 
    /// </returns>
    ////--------------------------------------------------------------------------------

    public override UANodeElementCollectionResult[] BrowseMultiple(
        UABrowseArguments[] browseArgumentsArray)
    {
        // A null array or a null element is rejected before any flag is evaluated.
        Always.RequiresAllNotNull(browseArgumentsArray, nameof(browseArgumentsArray));

        // When the class transforms nothing for browsing, or no element passes its per-item check,
        // the caller's array goes to the base unchanged. For example, three browse arguments none
        // of whose descriptors qualify cause one base call with the very same array.
        if (!DoesTransformBrowseArguments || !browseArgumentsArray.Any(WillTransformBrowseArguments))
        {
            return base.BrowseMultiple(browseArgumentsArray);
        }

        // Transformations run on PLINQ threads, so overrides of the transformation points may run
        // concurrently for different elements; AsOrdered keeps the input order. Elements whose
        // transformation succeeded are sent to the server in one base call, and each failed one
        // becomes a result carrying its state and exception without reaching the server.
        return browseArgumentsArray.AsParallel().AsOrdered().Select(TransformBrowseArguments).AsIReadOnlyList().
                   IfThenElse(
                       result => result.Succeeded,
                       list => base.BrowseMultiple(list.Select(result => result.Value).AsArray()),
                       list => list.Select(result => new UANodeElementCollectionResult(result.State,
                                        result.Exception)));
    }

    ////--------------------------------------------------------------------------------
    /// <summary>
    ///    Executes a method on the OPC-UA server.
    /// </summary>
    /// <param name="callArgumentsArray">
    ///    Array oof <see cref="UACallArguments"/> objects, each of which
    ///    describes which method shall to be called and with what parameters.
    ///    The result of the method call is also included.
    /// </param>
    /// <returns>
    ///    Method execution result as a <see cref="ValueArrayResult"/> object
    ///    (including the error information in the case of the operation failed).
    /// </returns>
    ////--------------------------------------------------------------------------------

    public override ValueArrayResult[] CallMultipleMethods(
        UACallArguments[] callArgumentsArray)
    {
        // A null array or a null element is rejected before any transformation is attempted.
        Always.RequiresAllNotNull(callArgumentsArray, nameof(callArgumentsArray));

        // Call arguments qualify when their object node arguments or their method node descriptor
        // will be transformed; if none does, the array is forwarded unchanged.
        if (!DoesTransformCallArguments || !callArgumentsArray.Any(WillTransformCallArguments))
        {
            return base.CallMultipleMethods(callArgumentsArray);
        }

        // Same split as in browsing: successfully transformed call arguments go to the server in
        // one batch, and failed transformations come back as ValueArrayResult objects holding the
        // failure state and exception.
        return callArgumentsArray.AsParallel().AsOrdered().Select(TransformCallArguments).AsIReadOnlyList().
                   IfThenElse(
                       result => result.Succeeded,
                       list => base.CallMultipleMethods(list.Select(result => result.Value).AsArray()),
                       list => list.Select(
                           result => new ValueArrayResult(result.State, result.Exception)));
    }

    ////--------------------------------------------------------------------------------
    /// <summary>
    ///    Changes the monitoring parameters and/or the subscription parameters
    ///    of an existing monitored item.
    /// </summary>
    /// <param name="subscriptionChangeArgumentsArray">
    ///    Array of <see cref="EasyUASubscriptionChangeArguments"/> structures,
    ///    each of which describes what monitored item handle is to be changed and the
    ///    new monitored parameters and/or subscription parameters.
    /// </param>
    ////--------------------------------------------------------------------------------

    public override void ChangeMultipleMonitoredItemSubscriptions(
        EasyUASubscriptionChangeArguments[] subscriptionChangeArgumentsArray)
    {
        // A null array or a null element is rejected before the empty check below.
        Always.RequiresAllNotNull(subscriptionChangeArgumentsArray, nameof(subscriptionChangeArgumentsArray));

        // An empty request returns without touching any client or evaluating the delegation flags.
        if (subscriptionChangeArgumentsArray.Length == 0)
        {
            return;
        }

        // Without interception or transformation, the handles and arguments belong to the inner
        // client as is, so the base forwards the change directly.
        if (!DoesDelegateMonitoredItemArguments)
        {
            base.ChangeMultipleMonitoredItemSubscriptions(subscriptionChangeArgumentsArray);
            return;
        }

        if (RequiresBackEnd)
        {
            throw new NotImplementedException().SetErrorId("BriviNex.{931C2586}");
        }

        // Outside handle-mapping mode, the handles given to the caller are the inner client's own,
        // so the change can be sent to it with the same handles.
        if (!RequiresHandleMapping)
        {
            // Plain delegation is possible
            var dataChangeArgumentsArrayToUse = subscriptionChangeArgumentsArray;
            // This path is reached with a transformation flag set only when
            // MonitoredItemArgumentsTransformationCanFail is false, which is why Value is read
            // below without checking Succeeded. Both parameter transforms are applied when either
            // flag is set; the default transform returns its input.
            if (DoesTransformMonitoringParameters || DoesTransformSubscriptionParameters)
            {
                dataChangeArgumentsArrayToUse = dataChangeArgumentsArrayToUse.Select(
                    arguments =>
                        new EasyUASubscriptionChangeArguments(
                            arguments.Handle,
                            TransformMonitoringParameters(arguments.MonitoringParameters).Value,
                            TransformSubscriptionParameters(arguments.SubscriptionParameters).Value,
                            arguments.AutoConditionRefresh)).AsArray();
            }

            // Going through InnerChangeMultipleMonitoredItemSubscriptions rather than the client
            // directly also updates the caller-side arguments stored in each item's delegation
            // record.
            InnerChangeMultipleMonitoredItemSubscriptions(InnerClient, dataChangeArgumentsArrayToUse);
            return;
        }

        // In handle-mapping mode the handles may belong to failed items that the inner client
        // never saw, so the change needs the per-item handling below.
        DelegatedChangeMultipleMonitoredItemSubscriptions(subscriptionChangeArgumentsArray);
    }

    #endregion // Client Services

    #region Discovery

    ////--------------------------------------------------------------------------------
    /// <summary>
    ///    Executes a discovery operation on the OPC-UA server.
    /// </summary>
    /// <param name="discoveryQuery">
    ///    <see cref="UADiscoveryQuery"/> object, describing what is to be discovered.
    /// </param>
    /// <returns>
    ///    Collection of <see cref="UADiscoveryElement"/> objects.
    /// </returns>
    ////--------------------------------------------------------------------------------

    public override UADiscoveryElementCollection Discover(UADiscoveryQuery discoveryQuery)
    {
        // The query is checked for null before any transformation is attempted.
        Always.RequiresNotNull(discoveryQuery, nameof(discoveryQuery));

        // Unlike the multi-item operations, a failed discovery query transformation is thrown as a
        // UAException rather than being returned as a result.
        discoveryQuery = TransformDiscoveryQueryIfNeeded(discoveryQuery);
        return base.Discover(discoveryQuery);
    }

    #endregion // Discovery

    #region Monitored Item Subscription

    ////--------------------------------------------------------------------------------
    /// <summary>
    ///    Returns the monitored item arguments that are associated with a specified monitored item handle.
    /// </summary>
    /// <param name="handle">
    ///    Handle that was returned by <see cref="SubscribeMultipleMonitoredItems"/>.
    /// </param>
    /// <returns>
    ///    The monitored item arguments that are associated with the specified handle.
    /// </returns>
    ////--------------------------------------------------------------------------------

    public override EasyUAMonitoredItemArguments GetMonitoredItemArguments(int handle)
    {
        if (RequiresBackEnd)
        {
            throw new NotImplementedException().SetErrorId("BriviNex.{D42306B8}");
        }

        // The owning client returns the arguments it holds, which for delegated items are the
        // clones carrying this instance's delegation record.
        var result = SubscriptionTargetClient.GetMonitoredItemArguments(handle);
        if (DoesDelegateMonitoredItemArguments)
        {
            // Replaces the inner arguments with the caller's copy stored in the delegation record;
            // arguments with no record of this instance are returned unchanged.
            result = UndelegateMonitoredItemArguments(result);
        }

        return result;
    }

    ////--------------------------------------------------------------------------------
    /// <summary>
    ///    Returns dictionary of monitored item arguments. The key of the dictionary is the monitored item handle,
    ///    and the value is the monitored item arguments that are associated with that handle.
    /// </summary>
    /// <returns>
    ///    Dictionary of monitored item arguments. The key of the dictionary is the monitored item handle,
    ///    and the value is the monitored item arguments that are associated with that handle.
    /// </returns>
    ////--------------------------------------------------------------------------------

    public override EasyUAMonitoredItemArgumentsDictionary GetMonitoredItemArgumentsDictionary()
    {
        if (RequiresBackEnd)
        {
            throw new NotImplementedException().SetErrorId("BriviNex.{63B65E87}");
        }

        // The dictionary comes from whichever client owns the handles, so its keys are the handles
        // the caller received.
        var result = SubscriptionTargetClient.GetMonitoredItemArgumentsDictionary();
        if (DoesDelegateMonitoredItemArguments)
        {
            // Each value is mapped back to the caller's arguments while keeping its handle as key;
            // the parallel query does not keep order, which a keyed dictionary does not need.
            result = new EasyUAMonitoredItemArgumentsDictionary(
                result.AsParallel().Select(pair => new KeyValuePair<int, EasyUAMonitoredItemArguments>(
                                               pair.Key,
                                               UndelegateMonitoredItemArguments(pair.Value))));
        }

        return result;
    }

    ////--------------------------------------------------------------------------------
    /// <summary>
    ///    Determines if an integer is a known handle of subscribed monitored item.
    /// </summary>
    /// <param name="handle">
    ///    The integer to check.
    /// </param>
    /// <returns>
    ///    True if the integer is a known handle of subscribed monitored item, false otherwise.
    /// </returns>
    ////--------------------------------------------------------------------------------

    public override bool IsKnownMonitoredItemSubscriptionHandle(int handle)
    {
        if (RequiresBackEnd)
        {
            throw new NotImplementedException().SetErrorId("BriviNex.{68B1CA5D}");
        }

        // A handle whose subscription failed is still known to the caller although the inner
        // client never saw it, so the failure dictionary is checked too, but only in
        // handle-mapping mode. ObtainNewHandle relies on this to avoid reissuing such handles.
        return SubscriptionTargetClient.IsKnownMonitoredItemSubscriptionHandle(handle) ||
               (RequiresHandleMapping && FailedMonitoredItemSubscriptionDictionary.ContainsKey(handle));
    }

    ////--------------------------------------------------------------------------------
    /// <summary>
    ///    Obtains the next available (or soonest available) notifications from the last call
    ///    to <see cref="SubscribeMultipleMonitoredItems(BriviNex.EasyOpc.UA.OperationModel.EasyUAMonitoredItemArguments[])">SubscribeMultipleMonitoredItems</see>.
    /// </summary>
    /// <param name="maximumCount">
    ///    Maximum number of notifications that is requested to be returned.
    /// </param>
    /// <param name="millisecondsTimeout">
    ///    The time in milliseconds to wait (block) for the notifications to arrive;
    ///    0 for no waiting, -1 for infinite waiting.
    /// </param>
    /// <returns>
    ///    Arguments of data change notification event.
    /// </returns>
    ////--------------------------------------------------------------------------------

    [Throws(typeof(ArgumentOutOfRangeException))]
    public override EasyUADataChangeNotificationEventArgs[] PullMultipleDataChangeNotifications(
        [ValueLimits(1, int.MaxValue)]
        int maximumCount,
        [ValueLimits(-1, int.MaxValue)]
        int millisecondsTimeout)
    {
        // maximumCount must be at least 1, and the timeout must pass
        // TimeoutUtilities.IsValidTimeout; either failure throws ArgumentOutOfRangeException
        // before anything is pulled.
        Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1, nameof(maximumCount));
        Always.Requires<ArgumentOutOfRangeException>(
            TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));

        // The base pulls from the inner client, whose notifications still carry the delegated
        // arguments.
        var result = base.PullMultipleDataChangeNotifications(maximumCount, millisecondsTimeout);
        if (result == null)
        {
            // A null result from the base is passed on as null rather than as an empty array.
            return null;
        }

        if (DoesUndelegateDataChangeNotificationEventArgs)
        {
            // Each notification has its arguments mapped back to what the caller subscribed with;
            // AsOrdered keeps the order in which the base returned them.
            result = result.AsParallel().AsOrdered().Select(UndelegateDataChangeNotificationEventArgs).ToArray();
        }

        return result;
    }

    ////--------------------------------------------------------------------------------
    /// <summary>
    ///    Obtains the next available (or soonest available) notifications from the last call
    ///    to <see cref="SubscribeMultipleMonitoredItems(BriviNex.EasyOpc.UA.OperationModel.EasyUAMonitoredItemArguments[])">SubscribeMultipleMonitoredItems</see>.
    /// </summary>
    /// <param name="maximumCount">
    ///    Maximum number of notifications that is requested to be returned.
    /// </param>
    /// <param name="millisecondsTimeout">
    ///    The time in milliseconds to wait (block) for the notifications to arrive;
    ///    0 for no waiting, -1 for infinite waiting.
    /// </param>
    /// <returns>
    ///    Arguments of event notification event.
    /// </returns>
    ////--------------------------------------------------------------------------------

    [Throws(typeof(ArgumentOutOfRangeException))]
    public override EasyUAEventNotificationEventArgs[] PullMultipleEventNotifications(
        [ValueLimits(1, int.MaxValue)]
        int maximumCount,
        [ValueLimits(-1, int.MaxValue)]
        int millisecondsTimeout)
    {
        // maximumCount must be at least 1, and the timeout must pass
        // TimeoutUtilities.IsValidTimeout; either failure throws ArgumentOutOfRangeException
        // before anything is pulled.
        Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1, nameof(maximumCount));
        Always.Requires<ArgumentOutOfRangeException>(
            TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));

        var result = base.PullMultipleEventNotifications(maximumCount, millisecondsTimeout);
        if (result == null)
        {
            // A null result from the base is passed on as null rather than as an empty array.
            return null;
        }

        if (DoesUndelegateEventNotificationEventArgs)
        {
            // Each event notification is mapped back to the caller's arguments, keeping the base's
            // order.
            result = result.AsParallel().AsOrdered().Select(UndelegateEventNotificationEventArgs).ToArray();
        }

        return result;
    }

    ////--------------------------------------------------------------------------------
    /// <summary>
    ///    Subscribes for multiple monitored items.
    /// </summary>
    /// <param name="monitoredItemArgumentsArray">
    ///    Array of arguments that describe the monitored items.
    /// </param>
    /// <returns>
    ///    Array of monitored item handles.
    /// </returns>
    ////--------------------------------------------------------------------------------

    public override int[] SubscribeMultipleMonitoredItems(
        EasyUAMonitoredItemArguments[] monitoredItemArgumentsArray)
    {
        // A null array or a null element is rejected before any handle is allocated.
        Always.RequiresAllNotNull(monitoredItemArgumentsArray, nameof(monitoredItemArgumentsArray));

        var itemCount = monitoredItemArgumentsArray.Length;
        if (itemCount == 0)
        {
            // An empty request allocates no handles and calls no client.
            return Array.Empty<int>();
        }

        if (!DoesDelegateMonitoredItemArguments)
        {
            // Without interception or transformation, the handles come directly from the inner
            // client via the base.
            return base.SubscribeMultipleMonitoredItems(monitoredItemArgumentsArray);
        }

        if (RequiresBackEnd)
        {
            throw new NotImplementedException().SetErrorId("BriviNex.{D4D516FA}");
        }

        // Without handle mapping, delegation cannot fail here, so Value is read without checking
        // Succeeded and the inner client's handles are returned to the caller as they are.
        if (!RequiresHandleMapping)
        {
            // Plain delegation is possible
            var result = InnerClient.SubscribeMultipleMonitoredItems(
                monitoredItemArgumentsArray.Select(
                    arguments => DelegateMonitoredItemArguments(arguments).Value).AsArray());
            return result;
        }

        {
            // Delegation with handle mapping - complex case
            var resultArray = new int[itemCount];
            // Maps each handle issued to the caller to that caller's original, untransformed
            // arguments.
            var validMonitoredItemArgumentsDictionary = new Dictionary<int, EasyUAMonitoredItemArguments>();
            for (var index = 0; index < itemCount; ++index)
            {
                // For example, with three items the loop draws three unused handles from the
                // cookie manager and stores them at indexes 0 to 2. If item 1 later fails
                // transformation, its handle is still returned and it is kept in the failure
                // dictionary.
                var handle = ObtainNewHandle();
                resultArray[index] = handle;
                validMonitoredItemArgumentsDictionary.AddNew(handle, monitoredItemArgumentsArray[index]);
            }

            // Every item is registered under its handle here, both the ones that reach the inner
            // client and the ones recorded as failed.
            DelegatedSubscribeMultipleMonitoredItemsWithHandleMapping(validMonitoredItemArgumentsDictionary);

            // The handles are those allocated above, in the same order as the input array, whether
            // or not each item's transformation succeeded.
            return resultArray;
        }
    }

    ////--------------------------------------------------------------------------------
    /// <summary>
    ///    Unsubscribes to all the monitored items resulting from prior calls to
    ///    <see cref="SubscribeMultipleMonitoredItems"/>.
    /// </summary>
    ////--------------------------------------------------------------------------------

    public override void UnsubscribeAllMonitoredItems()
    {
        if (RequiresBackEnd)
        {
            throw new NotImplementedException().SetErrorId("BriviNex.{5BE5DB10}");
        }

        // Unsubscribe-all goes to whichever client owns the handles.
        SubscriptionTargetClient.UnsubscribeAllMonitoredItems();
    }

    ////--------------------------------------------------------------------------------
    /// <summary>
    ///    Unsubscribes to monitored items that were specified by monitored item handles returned
    ///    by prior calls to <see cref="SubscribeMultipleMonitoredItems(BriviNex.EasyOpc.UA.OperationModel.EasyUAMonitoredItemArguments[])"/>;
    ///    if no handles were specified, all the currently subscribed monitored items are unsubscribed.
    /// </summary>
    /// <param name="handlesToUnsubscribe">
    ///    Enumerable of handles to unsubscribe.
    /// </param>
    ////--------------------------------------------------------------------------------

    public override void UnsubscribeMultipleMonitoredItems(
        IEnumerable<int> handlesToUnsubscribe)
    {
        // The handle sequence itself must not be null.
        Always.RequiresNotNull(handlesToUnsubscribe, nameof(handlesToUnsubscribe));

        if (RequiresBackEnd)
        {
            throw new NotImplementedException().SetErrorId("BriviNex.{23CCE6E6}");
        }

        if (!RequiresHandleMapping)
        {
            // Plain delegation is possible
            InnerClient.UnsubscribeMultipleMonitoredItems(handlesToUnsubscribe);
            return;
        }

        // In handle-mapping mode some handles may be failed items that exist only in the failure
        // dictionary, so the handles are split before unsubscribing.
        DelegatedUnsubscribeMultipleMonitoredItemsWithHandleMapping(handlesToUnsubscribe);
    }

    #endregion // Monitored Item Subscription

    #region Reading and Writing Data

    ////--------------------------------------------------------------------------------
    /// <summary>
    ///    Reads multiple attribute values for a node in the address space of the OPC-UA server.
    /// </summary>
    /// <param name="readArgumentsArray">
    ///    Array of <see cref="UAReadArguments"/> objects, each of which
    ///    describes what attribute is to be read.
    /// </param>
    /// <returns>
    ///    Array of <see cref="UAAttributeDataResult"/> objects,
    ///    each of which describes the result of the read operation. 
    /// </returns>
    ////--------------------------------------------------------------------------------

    public override UAAttributeDataResult[] ReadMultiple(
        UAReadArguments[] readArgumentsArray)
    {
        // A null array or a null element is rejected before any transformation is attempted.
        Always.RequiresAllNotNull(readArgumentsArray, nameof(readArgumentsArray));

        // Reads pass unchanged to the base unless the class transforms node arguments and at least
        // one element will actually be transformed.
        if (!DoesTransformReadArguments || !readArgumentsArray.Any(WillTransformReadArguments))
        {
            return base.ReadMultiple(readArgumentsArray);
        }

        // Successful transformations are read in one base call; each failed transformation becomes
        // a UAAttributeDataResult with its state and exception, so it never reaches the server.
        return readArgumentsArray.AsParallel().AsOrdered().Select(TransformReadArguments).AsIReadOnlyList().
                   IfThenElse(
                       result => result.Succeeded,
                       list => base.ReadMultiple(list.Select(result => result.Value).AsArray()),
                       list => list.Select(result => new UAAttributeDataResult(result.State, result.Exception)));
    }

    ////--------------------------------------------------------------------------------
    /// <summary>
    ///    Writes data to multiple attributes of a node in the address space of the OPC-UA server.
    /// </summary>
    /// <param name="writeArgumentsArray">
    ///    Array of <see cref="UAWriteArguments"/> objects, each of which
    ///    describes what attribute is to be written.
    /// </param>
    /// <returns>
    ///    Array of <see cref="UAWriteResult"/> objects,
    ///    each of which describes the result of the write operation. 
    /// </returns>
    ////--------------------------------------------------------------------------------

    public override UAWriteResult[] WriteMultiple(
        UAWriteArguments[] writeArgumentsArray)
    {
        // A null array or a null element is rejected before any transformation is attempted.
        Always.RequiresAllNotNull(writeArgumentsArray, nameof(writeArgumentsArray));

        // Writes pass unchanged to the base unless the class transforms node arguments and at
        // least one element will actually be transformed.
        if (!DoesTransformWriteArguments || !writeArgumentsArray.Any(WillTransformWriteArguments))
        {
            return base.WriteMultiple(writeArgumentsArray);
        }

        // Successful transformations are written in one base call; each failed transformation
        // becomes a UAWriteResult with its state and exception, so nothing is written for it.
        return writeArgumentsArray.AsParallel().AsOrdered().Select(TransformWriteArguments).AsIReadOnlyList().
                   IfThenElse(
                       result => result.Succeeded,
                       list => base.WriteMultiple(list.Select(result => result.Value).AsArray()),
                       list => list.Select(result => new UAWriteResult(result.State, result.Exception)));
    }

    #endregion // Reading and Writing Data

    #endregion // Specialized public members

    #region Specialized protected members

    #region Delegation Interception and Back-Transformation

    #region Overridables

    /// <summary>
    /// Turning interception on makes every monitored item go through delegation, so its
    /// notifications and callbacks are mapped back by this class even when nothing is transformed.
    /// </summary>
    protected virtual bool DoesInterceptDataChangeNotification => false;

    protected virtual bool DoesInterceptEventNotification => false;

    /// <summary>
    /// True when data change notifications may carry this instance's delegation record or need
    /// back-transformation; checked for every incoming and pulled notification.
    /// </summary>
    protected bool DoesUndelegateDataChangeNotificationEventArgs =>
        DoesInterceptDataChangeNotification || DoesTransformMonitoredItemArguments ||
        DoesTransformBackDataChangeNotificationEventArgsExceptArguments;

    /// <summary>
    /// The event notification counterpart of the flag above, combining event interception,
    /// monitored item transformation and event back-transformation.
    /// </summary>
    protected bool DoesUndelegateEventNotificationEventArgs =>
        DoesInterceptEventNotification || DoesTransformMonitoredItemArguments ||
        DoesTransformBackEventNotificationEventArgsExceptArguments;

    /// <summary>
    /// Gate for calls to TransformBackDataChangeNotificationEventArgsExceptArguments; without it
    /// the override is never called.
    /// </summary>
    protected virtual bool DoesTransformBackDataChangeNotificationEventArgsExceptArguments => false;

    protected virtual bool DoesTransformBackEventNotificationEventArgsExceptArguments => false;

    /// <summary>
    /// Sealed so that the order is fixed: the arguments are mapped back before the base raises the
    /// event, so subscribers and the callback see the caller's arguments.
    /// </summary>
    protected sealed override void InnerClientOnDataChangeNotification(
        object sender,
        EasyUADataChangeNotificationEventArgs dataChangeNotificationEventArgs)
    {
        if (DoesUndelegateDataChangeNotificationEventArgs)
        {
            dataChangeNotificationEventArgs = UndelegateDataChangeNotificationEventArgs(dataChangeNotificationEventArgs);
        }

        base.InnerClientOnDataChangeNotification(sender, dataChangeNotificationEventArgs);

        // The callback is read from the mapped-back arguments. The clone sent inward has its
        // callbacks cleared, so the caller's callback runs only here, once per notification.
        var callback = dataChangeNotificationEventArgs.Arguments.DataChangeCallback;
        if (callback != null)
        {
            InvokeDataChangeNotificationEventHandler(callback, dataChangeNotificationEventArgs);
        }
    }

    protected sealed override void InnerClientOnEventNotification(
        object sender,
        EasyUAEventNotificationEventArgs eventNotificationEventArgs)
    {
        // Event notifications are mapped back before being raised, mirroring the data change path.
        if (DoesUndelegateEventNotificationEventArgs)
        {
            eventNotificationEventArgs = UndelegateEventNotificationEventArgs(eventNotificationEventArgs);
        }

        base.InnerClientOnEventNotification(sender, eventNotificationEventArgs);

        // Taken from the caller's arguments after mapping back; the inward clone carries no event
        // callback.
        var callback = eventNotificationEventArgs.Arguments.EventCallback;
        if (callback != null)
        {
            InvokeEventNotificationEventHandler(callback, eventNotificationEventArgs);
        }
    }

    /// <summary>
    /// Called after Arguments has already been replaced with the caller's copy, so an override may
    /// adjust the other properties only; the default returns the same instance.
    /// </summary>
    [NotNull]
    protected virtual EasyUADataChangeNotificationEventArgs TransformBackDataChangeNotificationEventArgsExceptArguments(
        [NotNull] EasyUADataChangeNotificationEventArgs dataChangeNotificationEventArgs)
    {
        return dataChangeNotificationEventArgs;
    }

    /// <summary>
    /// Called after Arguments has been replaced; the default returns its input unchanged.
    /// </summary>
    [NotNull]
    protected virtual EasyUAEventNotificationEventArgs TransformBackEventNotificationEventArgsExceptArguments(
        [NotNull] EasyUAEventNotificationEventArgs eventNotificationEventArgs)
    {
        return eventNotificationEventArgs;
    }

    /// <summary>
    /// The default of true makes any monitored item transformation switch on handle mapping. An
    /// override returning false enables plain delegation, but then the transforms must succeed,
    /// because those paths read Value unchecked.
    /// </summary>
    protected virtual bool MonitoredItemArgumentsTransformationCanFail => true;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected bool DoesTransformBrowseArguments => DoesTransformNodeArguments;

    /// <summary>
    /// Call arguments also carry a method node descriptor, so node descriptor transformation alone
    /// is enough to affect them.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected bool DoesTransformCallArguments => DoesTransformNodeArguments || DoesTransformNodeDescriptor;

    #endregion // Overridables

    #region Transformation Points

    /// <summary>
    /// Only a global application discovery query is changed, by transforming its GDS endpoint
    /// descriptor; any other query type is returned unchanged as a success.
    /// </summary>
    [NotNull]
    protected virtual ValueResult<UADiscoveryQuery> TransformDiscoveryQuery(
        [NotNull] UADiscoveryQuery discoveryQuery)
    {
        if (DoesTransformEndpointDescriptor)
        {
            if (discoveryQuery is UAGlobalApplicationDiscoveryQuery globalApplicationDiscoveryQuery)
            {
                var transformedEndpointDescriptor = TransformEndpointDescriptor(globalApplicationDiscoveryQuery.GdsEndpointDescriptor);
                if (!transformedEndpointDescriptor.Succeeded)
                {
                    // The endpoint failure is carried over into a failed query result, which
                    // TransformDiscoveryQueryIfNeeded turns into a UAException.
                    return ValueResult.FromFailed<UADiscoveryQuery>(transformedEndpointDescriptor);
                }

                var endpointDescriptor = transformedEndpointDescriptor.Value;
                // A shallow clone receives the new endpoint so that the caller's query object is
                // left unmodified; the clone's other fields reference the same objects as the
                // original.
                var globalApplicationDiscoveryQueryClone =
                    (UAGlobalApplicationDiscoveryQuery)globalApplicationDiscoveryQuery.MemberwiseClone();
                globalApplicationDiscoveryQueryClone.GdsEndpointDescriptor = endpointDescriptor;
                discoveryQuery = globalApplicationDiscoveryQueryClone;
            }
        }

        return ValueResult.Success(discoveryQuery);
    }

    [NotNull]
    protected virtual ValueResult<UAEndpointDescriptor> TransformEndpointDescriptor(
        [NotNull] UAEndpointDescriptor endpointDescriptor)
    {
        // The default returns the same descriptor, which lets reference-equality checks elsewhere
        // detect that nothing changed.
        return ValueResult.Success(endpointDescriptor);
    }

    /// <summary>
    /// Applies the four transformations in order: endpoint, node (given the already transformed
    /// endpoint), monitoring and subscription parameters. The first failure is returned at once;
    /// parts whose flag is off keep the caller's objects.
    /// </summary>
    [NotNull]
    protected virtual ValueResult<EasyUAMonitoredItemArguments> TransformMonitoredItemArguments(
        [NotNull] EasyUAMonitoredItemArguments monitoredItemArguments)
    {
        UAEndpointDescriptor transformedEndpointDescriptor;
        if (DoesTransformEndpointDescriptor)
        {
            var newResult = TransformEndpointDescriptor(monitoredItemArguments.EndpointDescriptor);
            if (!newResult.Succeeded)
            {
                return ValueResult.FromFailed<EasyUAMonitoredItemArguments>(newResult);
            }

            transformedEndpointDescriptor = newResult.Value;
        }
        else
        {
            transformedEndpointDescriptor = monitoredItemArguments.EndpointDescriptor;
        }

        UANodeDescriptor transformedNodeDescriptor;
        if (DoesTransformNodeDescriptor)
        {
            // The node descriptor is transformed against the transformed endpoint, so an endpoint
            // override is visible to the node override.
            var newResult = TransformNodeDescriptor(transformedEndpointDescriptor, monitoredItemArguments.NodeDescriptor);
            if (!newResult.Succeeded)
            {
                return ValueResult.FromFailed<EasyUAMonitoredItemArguments>(newResult);
            }

            transformedNodeDescriptor = newResult.Value;
        }
        else
        {
            transformedNodeDescriptor = monitoredItemArguments.NodeDescriptor;
        }

        UAMonitoringParameters transformedMonitoringParameters;
        if (DoesTransformMonitoringParameters)
        {
            var newResult = TransformMonitoringParameters(monitoredItemArguments.MonitoringParameters);
            if (!newResult.Succeeded)
            {
                return ValueResult.FromFailed<EasyUAMonitoredItemArguments>(newResult);
            }

            transformedMonitoringParameters = newResult.Value;
        }
        else
        {
            transformedMonitoringParameters = monitoredItemArguments.MonitoringParameters;
        }

        UASubscriptionParameters transformedSubscriptionParameters;
        if (DoesTransformSubscriptionParameters)
        {
            var newResult = TransformSubscriptionParameters(monitoredItemArguments.SubscriptionParameters);
            if (!newResult.Succeeded)
            {
                return ValueResult.FromFailed<EasyUAMonitoredItemArguments>(newResult);
            }

            transformedSubscriptionParameters = newResult.Value;
        }
        else
        {
            transformedSubscriptionParameters = monitoredItemArguments.SubscriptionParameters;
        }

        // When every part is the same reference as before, the caller's instance is returned
        // without cloning. For example, with only DoesTransformMonitoringParameters set and an
        // override that returns its input, all four checks pass and nothing is copied.
        if (ReferenceEquals(transformedEndpointDescriptor, monitoredItemArguments.EndpointDescriptor) &&
            ReferenceEquals(transformedNodeDescriptor, monitoredItemArguments.NodeDescriptor) &&
            ReferenceEquals(transformedMonitoringParameters, monitoredItemArguments.MonitoringParameters) &&
            ReferenceEquals(transformedSubscriptionParameters, monitoredItemArguments.SubscriptionParameters))
        {
            return ValueResult.Success(monitoredItemArguments);
        }

        // Optimization: make only one clone
        monitoredItemArguments = (EasyUAMonitoredItemArguments)monitoredItemArguments.MemberwiseClone();
        // A single shallow clone receives all four parts, whether or not each one changed.
        monitoredItemArguments.EndpointDescriptor = transformedEndpointDescriptor;
        monitoredItemArguments.MonitoringParameters = transformedMonitoringParameters;
        monitoredItemArguments.NodeDescriptor = transformedNodeDescriptor;
        monitoredItemArguments.SubscriptionParameters = transformedSubscriptionParameters;
        return ValueResult.Success(monitoredItemArguments);
    }

    [NotNull]
    protected virtual ValueResult<UAMonitoringParameters> TransformMonitoringParameters(
        [NotNull] UAMonitoringParameters monitoringParameters)
    {
        // The default returns the same instance, so the reference checks treat the parameters as
        // unchanged.
        return ValueResult.Success(monitoringParameters);
    }

    [NotNull]
    protected virtual ValueResult<UANodeDescriptor> TransformNodeDescriptor(
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
    {
        // The default ignores the endpoint and returns the same node descriptor.
        return ValueResult.Success(nodeDescriptor);
    }

    [NotNull]
    protected virtual ValueResult<UASubscriptionParameters> TransformSubscriptionParameters(
        [NotNull] UASubscriptionParameters subscriptionParameters)
    {
        // The default returns the same instance unchanged.
        return ValueResult.Success(subscriptionParameters);
    }

    #endregion // Transformation Points

    #region Transformation Use

    /// <summary>
    /// And binds tighter than or: interception alone forces delegation for every item, while
    /// transformation counts only when this item will be transformed.
    /// </summary>
    private bool WillDelegateMonitoredItemArguments(
        [NotNull] EasyUAMonitoredItemArguments monitoredItemArguments)
    {
        return DoesInterceptDataChangeNotification || DoesInterceptEventNotification ||
               DoesTransformMonitoredItemArguments && WillTransformMonitoredItemArguments(monitoredItemArguments);
    }

    /// <summary>
    /// True when the requested monitoring or subscription parameters of this change will be
    /// transformed; this decides which branch DelegatedChangeMultipleMonitoredItemSubscriptions
    /// takes.
    /// </summary>
    private bool WillDelegateSubscriptionChangeArguments(
        [NotNull] EasyUASubscriptionChangeArguments subscriptionChangeArguments)
    {
        return DoesTransformMonitoringParameters && WillTransformMonitoringParameters(subscriptionChangeArguments.MonitoringParameters) ||
               DoesTransformSubscriptionParameters && WillTransformSubscriptionParameters(subscriptionChangeArguments.SubscriptionParameters);
    }

    #endregion // Transformation Use

    #region Discovery

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected virtual bool DoesTransformDiscoveryQuery => DoesTransformEndpointDescriptor;

    [NotNull]
    [Throws(typeof(UAException))]
    private UADiscoveryQuery TransformDiscoveryQueryIfNeeded([NotNull] UADiscoveryQuery discoveryQuery)
    {
        // Both the class-wide flag and the per-query check must hold; otherwise the caller's query
        // is used as is.
        if (DoesTransformDiscoveryQuery && WillTransformDiscoveryQuery(discoveryQuery))
        {
            var newResult = TransformDiscoveryQuery(discoveryQuery);
            if (!newResult.Succeeded)
            {
                // The failed result's exception is wrapped into a UAException thrown to the
                // Discover caller.
                throw UAException.Create(newResult.Exception);
            }

            discoveryQuery = newResult.Value;
        }

        return discoveryQuery;
    }

    /// <summary>
    /// Base switch for endpoint transformation, which also turns on node argument, monitored item
    /// and discovery query transformation.
    /// </summary>
    protected virtual bool DoesTransformEndpointDescriptor => false;

    protected virtual bool WillTransformDiscoveryQuery([NotNull] UADiscoveryQuery discoveryQuery)
    {
        // Only a global application discovery query qualifies, and only when its GDS endpoint
        // descriptor will be transformed.
        return discoveryQuery is UAGlobalApplicationDiscoveryQuery globalApplicationDiscoveryQuery &&
               WillTransformEndpointDescriptor(globalApplicationDiscoveryQuery.GdsEndpointDescriptor);
    }

    protected virtual bool WillTransformEndpointDescriptor([NotNull] UAEndpointDescriptor endpointDescriptor)
    {
        // The default transforms no endpoint, so no per-item endpoint check passes unless
        // overridden.
        return false;
    }

    #endregion // Discovery

    #region Reading and Writing Data

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected bool DoesTransformAttributeArguments => DoesTransformNodeArguments;

    /// <summary>
    /// Any of the four part flags switches on monitored item transformation, and thereby
    /// undelegation of both notification kinds.
    /// </summary>
    protected bool DoesTransformMonitoredItemArguments =>
        DoesTransformEndpointDescriptor || DoesTransformNodeDescriptor || DoesTransformMonitoringParameters || DoesTransformSubscriptionParameters;

    protected virtual bool DoesTransformMonitoringParameters => false;

    protected virtual bool DoesTransformNodeDescriptor => false;

    /// <summary>
    /// Node arguments consist of an endpoint and a node descriptor, so either flag is enough.
    /// </summary>
    protected bool DoesTransformNodeArguments => DoesTransformEndpointDescriptor || DoesTransformNodeDescriptor;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected bool DoesTransformReadArguments => DoesTransformAttributeArguments;

    protected virtual bool DoesTransformSubscriptionParameters => false;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected bool DoesTransformWriteArguments => DoesTransformAttributeArguments;

    protected virtual bool WillTransformAttributeArguments([NotNull] UAAttributeArguments attributeArguments)
    {
        // Attribute arguments qualify through their node arguments only.
        return WillTransformNodeArguments(attributeArguments);
    }

    protected bool WillTransformBrowseArguments([NotNull] UABrowseArguments browseArguments)
    {
        return WillTransformNodeArguments(browseArguments);
    }

    protected bool WillTransformCallArguments([NotNull] UACallArguments callArguments)
    {
        // A call qualifies through its object node arguments or through its method node
        // descriptor.
        return WillTransformNodeArguments(callArguments) || WillTransformNodeDescriptor(callArguments.MethodNodeDescriptor);
    }

    protected bool WillTransformMonitoredItemArguments([NotNull] EasyUAMonitoredItemArguments monitoredItemArguments)
    {
        // Endpoint and node are checked through the attribute arguments; monitoring and
        // subscription parameters are checked separately.
        return WillTransformAttributeArguments(monitoredItemArguments) ||
               WillTransformMonitoringParameters(monitoredItemArguments.MonitoringParameters) ||
               WillTransformSubscriptionParameters(monitoredItemArguments.SubscriptionParameters);
    }

    protected virtual bool WillTransformNodeArguments([NotNull] UANodeArguments nodeArguments)
    {
        // True when either the endpoint or the node descriptor will be transformed.
        return WillTransformEndpointDescriptor(nodeArguments.EndpointDescriptor) ||
               WillTransformNodeDescriptor(nodeArguments.NodeDescriptor);
    }

    protected virtual bool WillTransformNodeDescriptor([NotNull] UANodeDescriptor nodeDescriptor)
    {
        // The default transforms no node descriptor.
        return false;
    }

    protected virtual bool WillTransformMonitoringParameters([NotNull] UAMonitoringParameters monitoringParameters)
    {
        // The default transforms no monitoring parameters.
        return false;
    }

    protected bool WillTransformReadArguments([NotNull] UAReadArguments readArguments)
    {
        // Read arguments qualify through their attribute arguments only.
        return WillTransformAttributeArguments(readArguments);
    }

    protected virtual bool WillTransformSubscriptionParameters(
        [NotNull] UASubscriptionParameters subscriptionParameters)
    {
        // The default transforms no subscription parameters.
        return false;
    }

    protected bool WillTransformWriteArguments([NotNull] UAWriteArguments writeArguments)
    {
        // Write arguments qualify through their attribute arguments only.
        return WillTransformAttributeArguments(writeArguments);
    }

    #endregion // Reading and Writing Data

    #endregion // Delegation Interception and Back-Transformation

    #endregion // Specialized protected members

    #region Specialized private members

    #region Derived

    /// <summary>
    /// Applies changes in handle-mapping mode. When no requested parameters need transformation,
    /// failed items only get their stored record updated and the failure reported again, and the
    /// rest go to the handle-mapping client. Otherwise each item is classified by whether it was
    /// subscribed before and whether the change transformed successfully, and each of the four
    /// groups is handled on its own.
    /// </summary>
    private void DelegatedChangeMultipleMonitoredItemSubscriptions(
        [NotNull] [ItemNotNull] EasyUASubscriptionChangeArguments[] subscriptionChangeArgumentsArray)
    {
        // Delegation with handle mapping - complex case

        if (!subscriptionChangeArgumentsArray.Any(WillDelegateSubscriptionChangeArguments))
        {
            // No parameters need transformation; only items whose subscription has failed need special care.
            subscriptionChangeArgumentsArray.Select(
                    arguments => (Arguments: arguments, FailedException: FindFailedItemSubscriptionException(arguments.Handle)))
                .AsIReadOnlyList()
                .IfThenElse(
                    tuple => tuple.FailedException != null,
                    list => list.ForAll(
                        tuple => FailedChangeMonitoredItemSubscription(
                            tuple.Arguments.Handle, tuple.Arguments.MonitoringParameters, tuple.Arguments.SubscriptionParameters,
                            tuple.Arguments.AutoConditionRefresh, tuple.FailedException)),
                    list => InnerChangeMultipleMonitoredItemSubscriptions(HandleMappingClient, list.Select(
                                                                              tuple => tuple.Arguments).AsArray()));
            // Stops here so that the classification below, which would transform parameters, is
            // never reached when nothing needs transformation.
            return;
        }

        // Get change entries, grouped by whether the item was subscribed successfully and whether the change can be delegated.
        subscriptionChangeArgumentsArray.AsParallel()
            .Select(arguments => GetChangeEntry(HandleMappingClient, arguments)).ToList()
            .SwitchCase(
                changeEntry => (changeEntry.MonitoredItemArgumentsException == null, changeEntry.Exception == null),
                (key, list) =>
                {
                    // Key (false, false): the item failed before and this change fails as well, so
                    // only its stored arguments and failure are updated and reported.
                    if (key.Equals((false, false)))
                    {
                        // Failed before, and the change fails as well
                        foreach (var changeEntry in list)
                        {
                            // The requested, untransformed parameters are stored here, because
                            // GetChangeEntry returns those whenever the change transformation
                            // failed.
                            FailedChangeMonitoredItemSubscription(
                                changeEntry.Handle, changeEntry.TransformedMonitoringParameters, changeEntry.TransformedSubscriptionParameters,
                                changeEntry.AutoConditionRefresh, changeEntry.Exception);
                        }

                        return;
                    }

                    // Key (false, true): the item failed before but the new parameters transform
                    // successfully, so it leaves the failure dictionary and is subscribed under
                    // the same handle.
                    if (key.Equals((false, true)))
                    {
                        // Failed before, but the change can now be delegated; subscribe anew
                        FailedMonitoredItemSubscriptionDictionary.RemoveRange(
                            list.Select(changeEntry => changeEntry.Handle));
                        // New arguments are built from the stored caller copy with the transformed
                        // parameters; the key is the caller's existing handle, so the caller keeps
                        // the same handle.
                        var monitoredItemArgumentsDictionaryToUse = list.ToDictionary(
                            changeEntry => changeEntry.Handle,
                            changeEntry => new EasyUAMonitoredItemArguments(changeEntry.MonitoredItemArguments)
                                           {
                                               MonitoringParameters = changeEntry.TransformedMonitoringParameters,
                                               SubscriptionParameters = changeEntry.TransformedSubscriptionParameters,
                                               AutoConditionRefresh = changeEntry.AutoConditionRefresh
                                           });
                        // MappedSubscribeMultipleMonitoredItems subscribes under the handles
                        // given, unlike SubscribeMultipleMonitoredItems, which would issue new
                        // ones.
                        HandleMappingClient.MappedSubscribeMultipleMonitoredItems(monitoredItemArgumentsDictionaryToUse);
                        return;
                    }

                    // Key (true, false): the item was subscribed but the new parameters fail to
                    // transform, so it is removed from the inner client and recorded as failed
                    // under the same handle.
                    if (key.Equals((true, false)))
                    {
                        // Subscribed before, but the change cannot be delegated; unsubscribe and record the failure
                        var handlesToUnsubscribe =
                            list.Select(changeEntry => changeEntry.Handle).ToList();
                        // Unsubscribing first keeps a handle from being both active in the mapping
                        // client and listed in the failure dictionary.
                        HandleMappingClient.UnsubscribeMultipleMonitoredItems(handlesToUnsubscribe);
                        // Each failure is recorded with the requested parameters and raises
                        // notifications carrying the exception.
                        list.ForAll(
                            changeEntry =>
                                FailedSubscribeMonitoredItem(changeEntry.Handle,
                                    new EasyUAMonitoredItemArguments(changeEntry.MonitoredItemArguments)
                                    {
                                        MonitoringParameters = changeEntry.TransformedMonitoringParameters,
                                        SubscriptionParameters = changeEntry.TransformedSubscriptionParameters,
                                        AutoConditionRefresh = changeEntry.AutoConditionRefresh
                                    },
                                    changeEntry.Exception));
                        return;
                    }

                    // Key (true, true): the item was subscribed and the transformation succeeded,
                    // so the transformed parameters are applied as an ordinary change.
                    if (key.Equals((true, true)))
                    {
                        // Subscribed before, and the change can be delegated
                        var argumentsArrayToUse = list.Select(
                            changeEntry =>
                                new EasyUASubscriptionChangeArguments(changeEntry.Handle, changeEntry.TransformedMonitoringParameters,
                                    changeEntry.TransformedSubscriptionParameters, changeEntry.AutoConditionRefresh)).ToArray();
                        // Going through InnerChangeMultipleMonitoredItemSubscriptions also updates
                        // the stored caller-side arguments.
                        InnerChangeMultipleMonitoredItemSubscriptions(HandleMappingClient, argumentsArrayToUse);
                    }
                });
    }

    /// <summary>
    /// Subscribes items under handles already issued by SubscribeMultipleMonitoredItems; the
    /// dictionary values are the caller's untransformed arguments.
    /// </summary>
    private void DelegatedSubscribeMultipleMonitoredItemsWithHandleMapping(
        [NotNull] [ElementsNotNull]
        Dictionary<int, EasyUAMonitoredItemArguments> monitoredItemArgumentsDictionary)
    {
        // With interception on, WillDelegateMonitoredItemArguments is true for every item, so this
        // shortcut applies only when neither interception nor any per-item transformation is
        // needed.
        if (!monitoredItemArgumentsDictionary.Any(
                (KeyValuePair<int, EasyUAMonitoredItemArguments> pair) => WillDelegateMonitoredItemArguments(pair.Value)))
        {
            // No monitored item needs delegation; pass them to the handle-mapping client as they are
            HandleMappingClient.MappedSubscribeMultipleMonitoredItems(
                monitoredItemArgumentsDictionary);
            // Returns so the parallel delegation below, which clones every item, is skipped.
            return;
        }

        // Some of the monitored items may fail due to delegation
        monitoredItemArgumentsDictionary.AsParallel().Select(
                pair => (Handle: pair.Key, MonitoredItemArguments: pair.Value, Result: DelegateMonitoredItemArguments(pair.Value)))
            .AsIReadOnlyList()
            .IfThenElse(
                tuple => tuple.Result.Succeeded,
                list => HandleMappingClient.MappedSubscribeMultipleMonitoredItems(
                    list.ToDictionary(tuple => tuple.Handle, tuple => tuple.Result.Value)),
                list => list.ForAll(
                    tuple => FailedSubscribeMonitoredItem(tuple.Handle, tuple.MonitoredItemArguments, tuple.Result.Exception)));
    }

    /// <summary>
    /// Splits the handles by whether they only exist in the failure dictionary; the sequence is
    /// enumerated once, into the two lists.
    /// </summary>
    private void DelegatedUnsubscribeMultipleMonitoredItemsWithHandleMapping(
        [NotNull] IEnumerable<int> handlesToUnsubscribe)
    {
        var failedHandleList = new List<int>();
        var otherHandleList = new List<int>();
        handlesToUnsubscribe.ForAll(handle => (FailedMonitoredItemSubscriptionDictionary.ContainsKey(handle) ? failedHandleList : otherHandleList).Add(handle));
        // The handle-mapping client is called only when at least one handle reached it, so a
        // request made only of failed handles never touches it.
        if (otherHandleList.Count != 0)
        {
            HandleMappingClient.UnsubscribeMultipleMonitoredItems(otherHandleList);
        }

        // Failed handles are dropped from the dictionary with no client call, since the inner
        // client never saw them.
        FailedMonitoredItemSubscriptionDictionary.RemoveRange(failedHandleList);
    }

    [NotNull]
    private ValueResult<EasyUAMonitoredItemArguments> DelegateMonitoredItemArguments(
        [NotNull] EasyUAMonitoredItemArguments monitoredItemArguments)
    {
        // The caller's instance is kept so that the delegation record stores a copy of what the
        // caller passed, not the transformed arguments.
        var originalMonitoredItemArguments = monitoredItemArguments;
        if (DoesTransformMonitoredItemArguments)
        {
            var newResult = TransformMonitoredItemArguments(monitoredItemArguments);
            if (!newResult.Succeeded)
            {
                // A failed transformation is returned as is, so no clone or delegation record is
                // created.
                return newResult;
            }

            monitoredItemArguments = newResult.Value;
        }

        // Clone and attach the original monitored item arguments:
        var monitoredItemArgumentsClone = (EasyUAMonitoredItemArguments)monitoredItemArguments.MemberwiseClone();
        // The clone sent to the inner client carries a delegation record holding a copy of the
        // arguments the caller passed and this instance; notifications and argument queries are mapped
        // back through it, and the owner check stops another level of a delegation chain from
        // claiming it.
        monitoredItemArgumentsClone.State = new ComponentDelegationRecord<EasyUAMonitoredItemArguments, DelegatingEasyUAClient>(
            new EasyUAMonitoredItemArguments(originalMonitoredItemArguments), this);
        // Callbacks are removed from the inward clone so that the inner client cannot invoke them;
        // the notification handlers of this class invoke the caller's callbacks once the arguments
        // are mapped back.
        monitoredItemArgumentsClone.DataChangeCallback = null;
        monitoredItemArgumentsClone.EventCallback = null;
        return ValueResult.Success(monitoredItemArgumentsClone);
    }

    /// <summary>
    /// Runs for a handle already in the failure dictionary: it stores the requested parameters and
    /// raises a notification with the given exception.
    /// </summary>
    private void FailedChangeMonitoredItemSubscription(int handle, [NotNull] UAMonitoringParameters monitoringParameters,
        [NotNull] UASubscriptionParameters subscriptionParameters, bool autoConditionRefresh, [NotNull] Exception exception)
    {
        // The dictionary indexer throws if the handle is absent, so this is reached only for
        // handles checked against the failure dictionary.
        var monitoredItemArguments = FailedMonitoredItemSubscriptionDictionary[handle].MonitoredItemArguments;
        // Copies are stored, so later changes to the caller's parameter objects do not alter the
        // failure record.
        monitoredItemArguments.MonitoringParameters = new UAMonitoringParameters(monitoringParameters);
        monitoredItemArguments.SubscriptionParameters = new UASubscriptionParameters(subscriptionParameters);
        monitoredItemArguments.AutoConditionRefresh = autoConditionRefresh;
        // The stored tuple is replaced as a whole, which also swaps in the exception from this
        // change.
        FailedMonitoredItemSubscriptionDictionary[handle] = (monitoredItemArguments, exception);

        // The kind of notification follows the filter in the monitoring parameters; with any other
        // filter, or none, no notification is raised.
        switch (monitoredItemArguments.MonitoringParameters.Filter)
        {
            case UADataChangeFilter _:
            {
                var dataChangeNotificationEventArgs = new EasyUADataChangeNotificationEventArgs(monitoredItemArguments)
                                                      {
                                                          Exception = exception
                                                      };
                // The failure notification is built from the caller's arguments directly, so only
                // the back-transformation step applies, not undelegation.
                if (DoesTransformBackDataChangeNotificationEventArgsExceptArguments)
                {
                    dataChangeNotificationEventArgs =
                        TransformBackDataChangeNotificationEventArgsExceptArguments(dataChangeNotificationEventArgs);
                }

                // Raises the event and invokes the caller's callback with the arguments carrying
                // the exception.
                InvokeDataChangeNotificationEventAndCallback(dataChangeNotificationEventArgs);
                return;
            }

            case UAEventFilter _:
            {
                var eventNotificationEventArgs = new EasyUAEventNotificationEventArgs(monitoredItemArguments)
                                                 {
                                                     Exception = exception
                                                 };
                // Same as the data change case, for event filters.
                if (DoesTransformBackEventNotificationEventArgsExceptArguments)
                {
                    eventNotificationEventArgs =
                        TransformBackEventNotificationEventArgsExceptArguments(eventNotificationEventArgs);
                }

                InvokeEventNotificationEventAndCallback(eventNotificationEventArgs);
                return;
            }
        }
    }

    /// <summary>
    /// Records a newly failed item under its handle and reports the failure. The dictionary holds a
    /// copy of the given arguments so that the caller's object can later change without affecting
    /// the record.
    /// </summary>
    private void FailedSubscribeMonitoredItem(
        int handle, [NotNull] EasyUAMonitoredItemArguments monitoredItemArguments, [NotNull] Exception exception)
    {
        // Save the monitored item arguments and exception whether they can be still transformed back later
        var monitoredItemArgumentsClone = new EasyUAMonitoredItemArguments(monitoredItemArguments);
        // AddNew is used with handles just issued or just unsubscribed, which are not yet in the
        // dictionary.
        FailedMonitoredItemSubscriptionDictionary.AddNew(handle, (monitoredItemArgumentsClone, exception));

        // A data change and an event notification are both raised, whatever the filter, each
        // carrying the exception and the stored copy of the arguments.
        var dataChangeNotificationEventArgs = new EasyUADataChangeNotificationEventArgs(monitoredItemArgumentsClone)
                                              {
                                                  Exception = exception
                                              };
        InvokeDataChangeNotificationEventAndCallback(dataChangeNotificationEventArgs);

        var eventNotificationEventArgs = new EasyUAEventNotificationEventArgs(monitoredItemArgumentsClone)
                                         {
                                             Exception = exception
                                         };
        InvokeEventNotificationEventAndCallback(eventNotificationEventArgs);
    }

    [CanBeNull]
    private Exception FindFailedItemSubscriptionException(int handle)
    {
        // Null means the handle is not recorded as failed; the first change branch uses this to
        // split failed items from subscribed ones.
        return !FailedMonitoredItemSubscriptionDictionary.TryGetValue(handle, out var tuple) ? null : tuple.Exception;
    }

    (int Handle, EasyUAMonitoredItemArguments MonitoredItemArguments, Exception MonitoredItemArgumentsException,
        Exception Exception,
        UAMonitoringParameters TransformedMonitoringParameters, UASubscriptionParameters TransformedSubscriptionParameters,
        bool AutoConditionRefresh)
    GetChangeEntry([NotNull] IEasyUAClient client, [NotNull] EasyUASubscriptionChangeArguments subscriptionChangeArguments)
    {
        // Builds one classification entry: the item's current caller-side arguments, any earlier
        // failure, any failure of this change, the parameters to use and the auto-refresh flag.
        var handle = subscriptionChangeArguments.Handle;

        EasyUAMonitoredItemArguments monitoredItemArguments;
        Exception monitoredItemArgumentsException;
        // Items whose subscription failed are not known to the client, so their arguments come
        // from the failure record; other arguments come from the client and are mapped back.
        if (FailedMonitoredItemSubscriptionDictionary.ContainsKey(handle))
        {
            (monitoredItemArguments, monitoredItemArgumentsException) = GetFailedItemSubscription(handle);
        }
        else
        {
            // Arguments held by the handle-mapping client are the inward clones, so they are
            // mapped back to the caller's copy before use.
            var delegatedMonitoredItemArguments = client.GetMonitoredItemArguments(handle);
            var undelegatedMonitoredItemArguments = UndelegateMonitoredItemArguments(delegatedMonitoredItemArguments);
            (monitoredItemArguments, monitoredItemArgumentsException) = (undelegatedMonitoredItemArguments, null);
        }

        // Holds the first transformation failure of this change; it stays null when both parts
        // succeed or are not transformed.
        Exception exception = null;

        var requestMonitoringParameters = subscriptionChangeArguments.MonitoringParameters;
        UAMonitoringParameters transformedMonitoringParameters;
        // Monitoring parameters are transformed only when the class flag and the per-item check
        // both hold; otherwise the requested object is used as is.
        if (DoesTransformMonitoringParameters && WillTransformMonitoringParameters(requestMonitoringParameters))
        {
            var resultOnData = TransformMonitoringParameters(requestMonitoringParameters);
            exception = resultOnData.Exception;
            transformedMonitoringParameters = resultOnData.Value;
        }
        else
        {
            transformedMonitoringParameters = requestMonitoringParameters;
        }

        var requestSubscriptionParameters = subscriptionChangeArguments.SubscriptionParameters;
        UASubscriptionParameters transformedSubscriptionParameters;
        // Once the monitoring transformation has failed, subscription parameters are not
        // transformed at all, so the first failure is the one reported.
        if (exception == null && DoesTransformSubscriptionParameters &&
            WillTransformSubscriptionParameters(requestSubscriptionParameters))
        {
            var resultOnData = TransformSubscriptionParameters(requestSubscriptionParameters);
            exception = resultOnData.Exception;
            transformedSubscriptionParameters = resultOnData.Value;
        }
        else
        {
            transformedSubscriptionParameters = requestSubscriptionParameters;
        }

        // The transformed parameters are returned when the transformation succeeded, and the
        // requested parameters otherwise. The failed branches of DelegatedChangeMultipleMonitoredItemSubscriptions
        // read them, and the succeeding branches pass them on as they are returned here.
        return (handle, monitoredItemArguments, monitoredItemArgumentsException, exception, exception == null ? transformedMonitoringParameters : requestMonitoringParameters,
            exception == null ? transformedSubscriptionParameters : requestSubscriptionParameters, subscriptionChangeArguments.AutoConditionRefresh);
    }

    (EasyUAMonitoredItemArguments MonitoredItemArguments, Exception Exception) GetFailedItemSubscription(int handle)
    {
        // Indexer access, so the handle must already be in the failure dictionary.
        return FailedMonitoredItemSubscriptionDictionary[handle];
    }

    /// <summary>
    /// Sends the changes to the given client and then records the new parameters in the caller-side
    /// arguments that argument queries and notifications are mapped back to.
    /// </summary>
    private void InnerChangeMultipleMonitoredItemSubscriptions(
        [NotNull] IEasyUAClient client,
        [ItemNotNull] [NotNull] EasyUASubscriptionChangeArguments[] argumentsArray)
    {
        // The change is applied before the stored arguments are read back, so the handles must
        // already exist in the client.
        client.ChangeMultipleMonitoredItemSubscriptions(argumentsArray);

        // Without delegation there is no delegation record, so nothing caller-side needs updating.
        if (DoesDelegateMonitoredItemArguments)
        {
            // Update stored monitored item arguments (record the parameter changes).
            foreach (var argument in argumentsArray)
            {
                // For each changed handle, the client's current arguments are fetched and mapped
                // back to the caller's stored instance.
                var delegatedMonitoredItemArguments = client.GetMonitoredItemArguments(argument.Handle);
                var undelegatedMonitoredItemArguments = UndelegateMonitoredItemArguments(delegatedMonitoredItemArguments);
                // These assignments update the record's stored instance in place, since
                // UndelegateMonitoredItemArguments returns it without copying; copies of the
                // parameters are stored.
                undelegatedMonitoredItemArguments.MonitoringParameters = new UAMonitoringParameters(argument.MonitoringParameters);
                undelegatedMonitoredItemArguments.SubscriptionParameters = new UASubscriptionParameters(argument.SubscriptionParameters);
                undelegatedMonitoredItemArguments.AutoConditionRefresh = argument.AutoConditionRefresh;
            }
        }
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    private int ObtainNewHandle()
    {
        // Skips any cookie value already in use, either in the owning client or in the failure
        // dictionary. For example, if the next cookie value is held by a failed item, that value
        // is passed over and the following free value is returned.
        return CookieManager.NextCookieValueThat(h => !IsKnownMonitoredItemSubscriptionHandle(h));
    }

    [NotNull]
    private ValueResult<UAAttributeArguments> TransformAttributeArguments([NotNull] UAAttributeArguments attributeArguments)
    {
        // Without endpoint or node descriptor transformation, the caller's instance is returned
        // unchanged.
        if (!DoesTransformNodeArguments)
        {
            return ValueResult.Success(attributeArguments);
        }

        var newResult = TransformNodeArguments(attributeArguments);
        if (!newResult.Succeeded)
        {
            // The node argument failure is carried over into a failed attribute result.
            return ValueResult.FromFailed<UAAttributeArguments>(newResult);
        }

        var transformedNodeArguments = newResult.Value;
        if (ReferenceEquals(transformedNodeArguments, attributeArguments))
        {
            return ValueResult.Success(attributeArguments);
        }

        // Optimization: make only one clone
        attributeArguments = (UAAttributeArguments)attributeArguments.MemberwiseClone();
        // Only the node and endpoint descriptors are copied from the transformed node arguments;
        // the attribute fields stay as in the shallow clone.
        attributeArguments.NodeDescriptor = transformedNodeArguments.NodeDescriptor;
        attributeArguments.EndpointDescriptor = transformedNodeArguments.EndpointDescriptor;
        return ValueResult.Success(attributeArguments);
    }

    [NotNull]
    private ValueResult<UABrowseArguments> TransformBrowseArguments([NotNull] UABrowseArguments browseArguments)
    {
        // Without endpoint or node descriptor transformation, the caller's browse arguments are
        // returned unchanged.
        if (!DoesTransformNodeArguments)
        {
            return ValueResult.Success(browseArguments);
        }

        var newResult = TransformNodeArguments(browseArguments);
        if (!newResult.Succeeded)
        {
            return ValueResult.FromFailed<UABrowseArguments>(newResult);
        }

        var transformedNodeArguments = newResult.Value;
        if (ReferenceEquals(transformedNodeArguments, browseArguments))
        {
            return ValueResult.Success(browseArguments);
        }

        // Optimization: make only one clone
        browseArguments = (UABrowseArguments)browseArguments.MemberwiseClone();
        // Only the descriptors are taken from the transformed node arguments; the other browse
        // settings stay as in the shallow clone.
        browseArguments.NodeDescriptor = transformedNodeArguments.NodeDescriptor;
        browseArguments.EndpointDescriptor = transformedNodeArguments.EndpointDescriptor;
        return ValueResult.Success(browseArguments);
    }

    [NotNull]
    private ValueResult<UACallArguments> TransformCallArguments([NotNull] UACallArguments callArguments)
    {
        // Starts from the caller's instance, so the reference check below detects when the node
        // arguments were not transformed.
        UANodeArguments transformedNodeArguments = callArguments;
        if (DoesTransformNodeArguments)
        {
            var newResult = TransformNodeArguments(callArguments);
            if (!newResult.Succeeded)
            {
                return ValueResult.FromFailed<UACallArguments>(newResult);
            }

            transformedNodeArguments = newResult.Value;
        }

        // The method node descriptor is transformed separately, using the endpoint descriptor from
        // the caller's arguments.
        var transformedMethodNodeDescriptor = callArguments.MethodNodeDescriptor;
        if (DoesTransformNodeDescriptor)
        {
            var newResultOfMethodNodeDescriptor = TransformNodeDescriptor(callArguments.EndpointDescriptor, callArguments.MethodNodeDescriptor);
            if (!newResultOfMethodNodeDescriptor.Succeeded)
            {
                return ValueResult.FromFailed<UACallArguments>(newResultOfMethodNodeDescriptor);
            }

            transformedMethodNodeDescriptor = newResultOfMethodNodeDescriptor.Value;
        }

        // When neither the node arguments nor the method descriptor changed, the caller's instance
        // is returned without cloning.
        if (ReferenceEquals(transformedNodeArguments, callArguments) &&
            ReferenceEquals(transformedMethodNodeDescriptor, callArguments.MethodNodeDescriptor))
        {
            return ValueResult.Success(callArguments);
        }

        // Optimization: make only one clone
        callArguments = (UACallArguments)callArguments.MemberwiseClone();
        // The object node, the endpoint and the transformed method node descriptor are copied
        // onto the clone.
        callArguments.MethodNodeDescriptor = transformedMethodNodeDescriptor;
        callArguments.NodeDescriptor = transformedNodeArguments.NodeDescriptor;
        callArguments.EndpointDescriptor = transformedNodeArguments.EndpointDescriptor;
        return ValueResult.Success(callArguments);
    }

    [NotNull]
    private ValueResult<UANodeArguments> TransformNodeArguments([NotNull] UANodeArguments nodeArguments)
    {
        UAEndpointDescriptor transformedEndpointDescriptor;
        if (DoesTransformEndpointDescriptor)
        {
            // A failed endpoint transformation ends the node argument transformation before the
            // node descriptor is tried.
            var newResult = TransformEndpointDescriptor(nodeArguments.EndpointDescriptor);
            if (!newResult.Succeeded)
            {
                return ValueResult.FromFailed<UANodeArguments>(newResult);
            }

            transformedEndpointDescriptor = newResult.Value;
        }
        else
        {
            transformedEndpointDescriptor = nodeArguments.EndpointDescriptor;
        }

        UANodeDescriptor transformedNodeDescriptor;
        if (DoesTransformNodeDescriptor)
        {
            // The node descriptor is transformed against the already transformed endpoint.
            var newResult = TransformNodeDescriptor(transformedEndpointDescriptor, nodeArguments.NodeDescriptor);
            if (!newResult.Succeeded)
            {
                return ValueResult.FromFailed<UANodeArguments>(newResult);
            }

            transformedNodeDescriptor = newResult.Value;
        }
        else
        {
            transformedNodeDescriptor = nodeArguments.NodeDescriptor;
        }

        // Optimization issue: it is probably equivalent to always make just a clone; is it cheaper or more expensive than
        // copying references back-and-forth?
        nodeArguments = (UANodeArguments)nodeArguments.MemberwiseClone();
        // A new shallow clone is returned whenever either flag is set, even when both descriptors
        // are unchanged.
        nodeArguments.NodeDescriptor = transformedNodeDescriptor;
        nodeArguments.EndpointDescriptor = transformedEndpointDescriptor;
        return ValueResult.Success(nodeArguments);
    }

    [NotNull]
    private ValueResult<UAReadArguments> TransformReadArguments([NotNull] UAReadArguments readArguments)
    {
        // Without attribute argument transformation, the caller's read arguments are returned
        // unchanged.
        if (!DoesTransformAttributeArguments)
        {
            return ValueResult.Success(readArguments);
        }

        var newResult = TransformAttributeArguments(readArguments);
        if (!newResult.Succeeded)
        {
            return ValueResult.FromFailed<UAReadArguments>(newResult);
        }

        var transformedReadArguments = newResult.Value;
        if (ReferenceEquals(transformedReadArguments, readArguments))
        {
            return ValueResult.Success(readArguments);
        }

        // Optimization: make only one clone      
        readArguments = (UAReadArguments)readArguments.MemberwiseClone();
        // Only the descriptors are taken over; the other read fields stay as in the shallow clone.
        readArguments.NodeDescriptor = transformedReadArguments.NodeDescriptor;
        readArguments.EndpointDescriptor = transformedReadArguments.EndpointDescriptor;
        return ValueResult.Success(readArguments);
    }

    [NotNull]
    private ValueResult<UAWriteArguments> TransformWriteArguments([NotNull] UAWriteArguments writeArguments)
    {
        // Without attribute argument transformation, the caller's write arguments are returned
        // unchanged.
        if (!DoesTransformAttributeArguments)
        {
            return ValueResult.Success(writeArguments);
        }

        var newResult = TransformAttributeArguments(writeArguments);
        if (!newResult.Succeeded)
        {
            return ValueResult.FromFailed<UAWriteArguments>(newResult);
        }

        var transformedAttributeArguments = newResult.Value;
        if (ReferenceEquals(transformedAttributeArguments, writeArguments))
        {
            return ValueResult.Success(writeArguments);
        }

        // Optimization: make only one clone
        writeArguments = (UAWriteArguments)writeArguments.MemberwiseClone();
        writeArguments.NodeDescriptor = transformedAttributeArguments.NodeDescriptor;
        writeArguments.EndpointDescriptor = transformedAttributeArguments.EndpointDescriptor;
        // The attribute identifier and index range list are also taken from the transformed
        // attribute arguments, in addition to the two descriptors.
        writeArguments.AttributeId = transformedAttributeArguments.AttributeId;
        writeArguments.IndexRangeList = transformedAttributeArguments.IndexRangeList;
        return ValueResult.Success(writeArguments);
    }

    [NotNull]
    private EasyUADataChangeNotificationEventArgs UndelegateDataChangeNotificationEventArgs(
        [NotNull] EasyUADataChangeNotificationEventArgs eventArgs)
    {
        // Is it actually one of our delegates?
        if (!(eventArgs.Arguments.State is ComponentDelegationRecord<EasyUAMonitoredItemArguments, DelegatingEasyUAClient> delegationRecord) ||
            !ReferenceEquals(delegationRecord.DelegatingComponent, this))
        {
            // No, it is not one of our delegates (perhaps a different level of the delegation chain defines its own delegate).
            return eventArgs;
        }

        // The event args are shallow-cloned so that the instance raised by the inner client keeps
        // its delegated arguments; only the clone gets the caller's arguments.
        eventArgs = (EasyUADataChangeNotificationEventArgs)eventArgs.MemberwiseClone();
        eventArgs.Arguments = delegationRecord.Arguments;
        if (DoesTransformBackDataChangeNotificationEventArgsExceptArguments)
        {
            // Back-transformation runs after the arguments were replaced, so the override sees the
            // caller's arguments.
            eventArgs = TransformBackDataChangeNotificationEventArgsExceptArguments(eventArgs);
        }

        return eventArgs;
    }

    [NotNull]
    private EasyUAEventNotificationEventArgs UndelegateEventNotificationEventArgs(
        [NotNull] EasyUAEventNotificationEventArgs eventArgs)
    {
        // Is it actually one of our delegates?
        if (!(eventArgs.Arguments.State is ComponentDelegationRecord<EasyUAMonitoredItemArguments, DelegatingEasyUAClient> delegationRecord) ||
            !ReferenceEquals(delegationRecord.DelegatingComponent, this))
        {
            // No, it is not one of our delegates (perhaps a different level of the delegation chain defines its own delegate).
            return eventArgs;
        }

        // Cloned so that the inner client's event args object is left as it was.
        eventArgs = (EasyUAEventNotificationEventArgs)eventArgs.MemberwiseClone();
        eventArgs.Arguments = delegationRecord.Arguments;
        if (DoesTransformBackEventNotificationEventArgsExceptArguments)
        {
            // Back-transformation runs after the caller's arguments are in place.
            eventArgs = TransformBackEventNotificationEventArgsExceptArguments(eventArgs);
        }

        return eventArgs;
    }

    [NotNull]
    private EasyUAMonitoredItemArguments UndelegateMonitoredItemArguments(
        [NotNull] EasyUAMonitoredItemArguments monitoredItemArguments)
    {
        // Is it actually one of our delegates?
        if (!(monitoredItemArguments.State is ComponentDelegationRecord<EasyUAMonitoredItemArguments, DelegatingEasyUAClient> delegationRecord) ||
            !ReferenceEquals(delegationRecord.DelegatingComponent, this))
        {
            // No, it is not one of our delegates (perhaps a different level of the delegation chain defines its own delegate).
            return monitoredItemArguments;
        }

        // Returns the record's stored instance itself rather than a copy, which lets
        // InnerChangeMultipleMonitoredItemSubscriptions record parameter changes by updating it in
        // place.
        return delegationRecord.Arguments;
    }

    #endregion // Derived

    #endregion // Specialized private members
}
}
