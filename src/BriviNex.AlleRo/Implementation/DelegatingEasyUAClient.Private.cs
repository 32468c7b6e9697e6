/*
 * Holds the private state and helpers of a client that rewrites arguments before passing them to
 * an inner client and restores the caller's view on the way back. The Transform* helpers turn each
 * argument object into a ValueResult, keeping the same instance when nothing changed and otherwise
 * making a shallow copy with new descriptors. DelegateMonitoredItemArguments puts a copy of the
 * caller's arguments into State inside a ComponentDelegationRecord, and the Undelegate* methods
 * swap it back in. When delegation can fail, subscriptions go through HandleMappingEasyUAClient,
 * and failed items live only in FailedMonitoredItemSubscriptionDictionary, which the notification
 * events report.
 */
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.BaseLib;

namespace BriviNex.EasyOpc.UA.Implementation;

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// AlleRo Client delegation class (private).
/// </summary>
////////////////////////////////////////////////////////////////////////////////
internal partial class DelegatingEasyUAClient
{
    #region Private fields

    /// <summary>
    /// Built in the constructor over the same inner client and this instance's CookieManager; being
    /// Lazy, the mapping client is created only when SubscriptionTargetClient or a mapping path
    /// first asks for it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Lazy<HandleMappingEasyUAClient> _lazyHandleMappingClient;

    /// <summary>
    /// Supplies new monitored-item handles through ObtainNewHandle and is shared with the
    /// handle-mapping client; being Lazy, it is not created until first needed.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Lazy<CookieManager> _lazyCookieManager =
        new Lazy<CookieManager>(() => CookieManager.Create(233000000, true));

    /// <summary>
    /// Holds the items whose argument delegation failed, keyed by the handle given to the caller,
    /// together with the arguments the caller asked for and the exception that stopped them. These
    /// items have no subscription in any inner client, so reads, changes and unsubscribes must
    /// check here first.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Lazy<Dictionary<int, (EasyUAMonitoredItemArguments, Exception)>> _lazyFailedMonitoredItemSubscriptionDictionary =
        new Lazy<Dictionary<int, (EasyUAMonitoredItemArguments, Exception)>>(() => new Dictionary<int, (EasyUAMonitoredItemArguments, Exception)>());

    #endregion

    #region Private properties

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private CookieManager CookieManager => _lazyCookieManager.Value;

    /// <summary>
    /// True when any interception or transformation that touches monitored items is enabled; when
    /// false, the subscription methods skip delegation and forward to the base client.
    /// </summary>
    private bool DoesDelegateMonitoredItemArguments =>
        this.DoesInterceptDataChangeNotification ||
        this.DoesInterceptEventNotification ||
        this.DoesTransformMonitoredItemArguments ||
        this.DoesTransformBackDataChangeNotificationEventArgsExceptArguments ||
        this.DoesTransformBackEventNotificationEventArgsExceptArguments;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private Dictionary<int, (EasyUAMonitoredItemArguments, Exception)> FailedMonitoredItemSubscriptionDictionary =>
        _lazyFailedMonitoredItemSubscriptionDictionary.Value;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private HandleMappingEasyUAClient HandleMappingClient => _lazyHandleMappingClient.Value;

    /// <summary>
    /// Handle mapping is needed only in this case: an item whose transformation fails still gets a
    /// handle but has no inner subscription, so this side must issue and track the handles.
    /// </summary>
    private bool MonitoredItemArgumentsDelegationCanFail =>
        this.DoesTransformMonitoredItemArguments && this.MonitoredItemArgumentsTransformationCanFail;

    /// <summary>
    /// Constant false, which makes RequiresHandleMapping depend on
    /// MonitoredItemArgumentsDelegationCanFail alone.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool RequiresBackEnd => false;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool RequiresHandleMapping => this.RequiresBackEnd || this.MonitoredItemArgumentsDelegationCanFail;

    /// <summary>
    /// Returns the client that holds this instance's subscriptions: the inner client when no
    /// mapping is required, otherwise the handle-mapping client, which is created on this first
    /// access.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private IEasyUAClient SubscriptionTargetClient
    {
        get
        {
            if (!this.RequiresHandleMapping)
            {
                return this.InnerClient;
            }

            return this.HandleMappingClient;
        }
    }

    #endregion

    #region Private methods

    [UsedImplicitly]
    private void
        ObjectInvariant()
    {
    }

    #endregion

    #region Private methods related to this class

    /// <summary>
    /// Applies subscription changes while handle mapping is on, where an item can move between the
    /// subscribed and the failed state.
    /// </summary>
    private void DelegatedChangeMultipleMonitoredItemSubscriptions(
        [NotNull, ItemNotNull] EasyUASubscriptionChangeArguments[] subscriptionChangeArgumentsArray)
    {
        // When no element needs parameter transformation, GetChangeEntry is skipped. Each element
        // is paired with its recorded failure exception, which is null when the item is
        // subscribed. Items that already failed are re-reported with the new parameters, and the
        // rest are changed in one call on the mapping client.
        if (!subscriptionChangeArgumentsArray.Any(this.WillDelegateSubscriptionChangeArguments))
        {
            subscriptionChangeArgumentsArray
                .Select(arguments => (arguments, this.FindFailedItemSubscriptionException(arguments.Handle)))
                .AsIReadOnlyList()
                .IfThenElse(tuple => tuple.Item2 != null,
                    list => list.ForAll(tuple => this.FailedChangeMonitoredItemSubscription(
                        tuple.Item1.Handle,
                        tuple.Item1.MonitoringParameters,
                        tuple.Item1.SubscriptionParameters,
                        tuple.Item1.AutoConditionRefresh,
                        tuple.Item2)),
                    list => this.InnerChangeMultipleMonitoredItemSubscriptions(this.HandleMappingClient,
                        list.Select(tuple => tuple.Item1).AsArray()));
            return;
        }

        // Otherwise each element becomes a change entry, computed in parallel without ordering
        // because every entry carries its own handle. Entries are then grouped by the key (Item3
        // == null, Item4 == null), that is (no earlier failure, transform succeeded).
        subscriptionChangeArgumentsArray.AsParallel()
            .Select(arguments => this.GetChangeEntry(this.HandleMappingClient, arguments))
            .ToList()
            .SwitchCase(changeEntry => (changeEntry.Item3 == null, changeEntry.Item4 == null),
                (key, list) =>
                {
                    // The item failed before and the new parameters fail too: its record is
                    // updated and reported with the new transform exception (Item4), not the old
                    // one.
                    if (key == (false, false))
                    {
                        foreach (var changeEntry in list)
                        {
                            this.FailedChangeMonitoredItemSubscription(changeEntry.Item1, changeEntry.Item5,
                                changeEntry.Item6, changeEntry.Item7, changeEntry.Item4);
                        }
                    }
                    else if (key == (false, true))
                    {
                        // The item failed before but the new parameters transform: its failure
                        // record is dropped and it is subscribed under its existing handle.
                        // Example: handle 7 failed earlier and its new monitoring parameters now
                        // transform, so its key is (false, true) and it goes to
                        // MappedSubscribeMultipleMonitoredItems with the stored arguments and the
                        // new parameters.
                        this.FailedMonitoredItemSubscriptionDictionary.RemoveRange(
                            list.Select(changeEntry => changeEntry.Item1));
                        var monitoredItemArgumentsDictionary = list.ToDictionary(
                            changeEntry => changeEntry.Item1,
                            changeEntry => new EasyUAMonitoredItemArguments(changeEntry.Item2)
                            {
                                MonitoringParameters = changeEntry.Item5,
                                SubscriptionParameters = changeEntry.Item6,
                                AutoConditionRefresh = changeEntry.Item7
                            });
                        this.HandleMappingClient.MappedSubscribeMultipleMonitoredItems(monitoredItemArgumentsDictionary);
                    }
                    else if (key == (true, false))
                    {
                        // The item was subscribed but the new parameters fail: its inner
                        // subscription is removed, and it joins the failed dictionary under the
                        // same handle with a notification carrying the transform exception.
                        var handleList = list.Select(changeEntry => changeEntry.Item1).ToList();
                        this.HandleMappingClient.UnsubscribeMultipleMonitoredItems(handleList);
                        list.ForAll(changeEntry => this.FailedSubscribeMonitoredItem(
                            changeEntry.Item1,
                            new EasyUAMonitoredItemArguments(changeEntry.Item2)
                            {
                                MonitoringParameters = changeEntry.Item5,
                                SubscriptionParameters = changeEntry.Item6,
                                AutoConditionRefresh = changeEntry.Item7
                            },
                            changeEntry.Item4));
                    }
                    else if (key == (true, true))
                    {
                        // The item is subscribed and its parameters transformed: an ordinary
                        // change with the transformed parameters.
                        var changeArgumentsArray = list.Select(changeEntry =>
                            new EasyUASubscriptionChangeArguments(changeEntry.Item1, changeEntry.Item5,
                                changeEntry.Item6, changeEntry.Item7)).ToArray();
                        this.InnerChangeMultipleMonitoredItemSubscriptions(this.HandleMappingClient, changeArgumentsArray);
                    }
                });
    }

    /// <summary>
    /// Subscribes items whose handles SubscribeMultipleMonitoredItems has already chosen; the
    /// dictionary maps each of those handles to the caller's arguments.
    /// </summary>
    private void DelegatedSubscribeMultipleMonitoredItemsWithHandleMapping(
        [NotNull, ElementsNotNull] Dictionary<int, EasyUAMonitoredItemArguments> monitoredItemArgumentsDictionary)
    {
        // If no item needs delegation, the caller's arguments go to the mapping client unchanged.
        if (!monitoredItemArgumentsDictionary.Any(pair => this.WillDelegateMonitoredItemArguments(pair.Value)))
        {
            this.HandleMappingClient.MappedSubscribeMultipleMonitoredItems(monitoredItemArgumentsDictionary);
            return;
        }

        // Each item is delegated in parallel, and order does not matter because the results stay
        // keyed by handle. The successful items are subscribed together with their delegated
        // arguments. Each failure is recorded and reported under its handle with the caller's own
        // arguments and the delegation exception.
        monitoredItemArgumentsDictionary.AsParallel()
            .Select(pair => (pair.Key, pair.Value, this.DelegateMonitoredItemArguments(pair.Value)))
            .AsIReadOnlyList()
            .IfThenElse(tuple => tuple.Item3.Succeeded,
                list => this.HandleMappingClient.MappedSubscribeMultipleMonitoredItems(
                    list.ToDictionary(tuple => tuple.Item1, tuple => tuple.Item3.Value)),
                list => list.ForAll(tuple =>
                    this.FailedSubscribeMonitoredItem(tuple.Item1, tuple.Item2, tuple.Item3.Exception)));
    }

    /// <summary>
    /// Splits the handles into failed items, which exist only in
    /// FailedMonitoredItemSubscriptionDictionary, and the rest, which go to the mapping client.
    /// Example: for handles 3, 5 and 9 with 5 failed, 3 and 9 are unsubscribed through the mapping
    /// client and 5 is only removed from the dictionary.
    /// </summary>
    private void DelegatedUnsubscribeMultipleMonitoredItemsWithHandleMapping(
        [NotNull] IEnumerable<int> handlesToUnsubscribe)
    {
        var failedHandleList = new List<int>();
        var otherHandleList = new List<int>();
        handlesToUnsubscribe.ForAll(handle =>
            (this.FailedMonitoredItemSubscriptionDictionary.ContainsKey(handle) ? failedHandleList : otherHandleList)
            .Add(handle));

        // When every handle belongs to a failed item, the mapping client is not called at all.
        if (otherHandleList.Count != 0)
        {
            this.HandleMappingClient.UnsubscribeMultipleMonitoredItems(otherHandleList);
        }

        this.FailedMonitoredItemSubscriptionDictionary.RemoveRange(failedHandleList);
    }

    /// <summary>
    /// Builds the arguments handed to the inner client. A failed transformation is returned as is,
    /// so the exception reaches the caller. On success the object is shallow-copied, so the changes
    /// below leave the caller's instance untouched.
    /// </summary>
    [NotNull]
    private ValueResult<EasyUAMonitoredItemArguments> DelegateMonitoredItemArguments(
        [NotNull] EasyUAMonitoredItemArguments monitoredItemArguments)
    {
        var originalMonitoredItemArguments = monitoredItemArguments;
        if (this.DoesTransformMonitoredItemArguments)
        {
            var transformResult = this.TransformMonitoredItemArguments(monitoredItemArguments);
            if (!transformResult.Succeeded)
            {
                return transformResult;
            }

            monitoredItemArguments = transformResult.Value;
        }

        var delegatedArguments = (EasyUAMonitoredItemArguments)monitoredItemArguments.MemberwiseClone();
        // The record keeps a new instance built from the arguments before transformation, so it
        // includes the caller's callbacks and State, and it names this instance; the Undelegate*
        // methods use it to give the caller back its own arguments.
        delegatedArguments.State =
            new ComponentDelegationRecord<EasyUAMonitoredItemArguments, DelegatingEasyUAClient>(
                new EasyUAMonitoredItemArguments(originalMonitoredItemArguments), this);
        // The callbacks are cleared on the copy only, so the inner client receives none of the
        // caller's callbacks; they stay on the arguments kept in the record.
        delegatedArguments.DataChangeCallback = null;
        delegatedArguments.EventCallback = null;
        return ValueResult.Success(delegatedArguments);
    }

    /// <summary>
    /// The handle must already be in FailedMonitoredItemSubscriptionDictionary, because the indexer
    /// below throws KeyNotFoundException otherwise. The stored arguments are updated in place with
    /// copies of the new parameters, and the entry gets the new exception, so later reads report
    /// the latest request.
    /// </summary>
    private void FailedChangeMonitoredItemSubscription(int handle,
        [NotNull] UAMonitoringParameters monitoringParameters,
        [NotNull] UASubscriptionParameters subscriptionParameters,
        bool autoConditionRefresh,
        [NotNull] Exception exception)
    {
        var monitoredItemArguments = this.FailedMonitoredItemSubscriptionDictionary[handle].Item1;
        monitoredItemArguments.MonitoringParameters = new UAMonitoringParameters(monitoringParameters);
        monitoredItemArguments.SubscriptionParameters = new UASubscriptionParameters(subscriptionParameters);
        monitoredItemArguments.AutoConditionRefresh = autoConditionRefresh;
        this.FailedMonitoredItemSubscriptionDictionary[handle] = (monitoredItemArguments, exception);

        // The filter decides which single notification is raised: a data change filter raises a
        // data change notification and an event filter raises an event notification. Any other
        // filter, or a null one, raises nothing, but the record is still updated.
        var filter = monitoredItemArguments.MonitoringParameters.Filter;
        if (filter is UADataChangeFilter)
        {
            var dataChangeNotificationEventArgs =
                new EasyUADataChangeNotificationEventArgs(monitoredItemArguments) { Exception = exception };
            if (this.DoesTransformBackDataChangeNotificationEventArgsExceptArguments)
            {
                dataChangeNotificationEventArgs =
                    this.TransformBackDataChangeNotificationEventArgsExceptArguments(dataChangeNotificationEventArgs);
            }

            this.InvokeDataChangeNotificationEventAndCallback(dataChangeNotificationEventArgs);
        }
        else if (filter is UAEventFilter)
        {
            var eventNotificationEventArgs =
                new EasyUAEventNotificationEventArgs(monitoredItemArguments) { Exception = exception };
            if (this.DoesTransformBackEventNotificationEventArgsExceptArguments)
            {
                eventNotificationEventArgs =
                    this.TransformBackEventNotificationEventArgsExceptArguments(eventNotificationEventArgs);
            }

            this.InvokeEventNotificationEventAndCallback(eventNotificationEventArgs);
        }
    }

    /// <summary>
    /// Records a new failure under the handle, then raises both a data change notification and an
    /// event notification carrying the exception, whatever the item's filter is.
    /// </summary>
    private void FailedSubscribeMonitoredItem(int handle,
        [NotNull] EasyUAMonitoredItemArguments monitoredItemArguments,
        [NotNull] Exception exception)
    {
        var failedArguments = new EasyUAMonitoredItemArguments(monitoredItemArguments);
        this.FailedMonitoredItemSubscriptionDictionary.AddNew(handle, (failedArguments, exception));

        var dataChangeNotificationEventArgs =
            new EasyUADataChangeNotificationEventArgs(failedArguments) { Exception = exception };
        this.InvokeDataChangeNotificationEventAndCallback(dataChangeNotificationEventArgs);

        var eventNotificationEventArgs =
            new EasyUAEventNotificationEventArgs(failedArguments) { Exception = exception };
        this.InvokeEventNotificationEventAndCallback(eventNotificationEventArgs);
    }

    /// <summary>
    /// Returns null when the handle has no failure record;
    /// DelegatedChangeMultipleMonitoredItemSubscriptions reads null as "currently subscribed".
    /// </summary>
    [CanBeNull]
    private Exception FindFailedItemSubscriptionException(int handle)
    {
        if (!this.FailedMonitoredItemSubscriptionDictionary.TryGetValue(handle, out var failedItemSubscription))
        {
            return null;
        }

        return failedItemSubscription.Item2;
    }

    /// <summary>
    /// Collects everything one change needs: the handle, the caller-view arguments, the exception
    /// from an earlier failed subscription or null, the exception from transforming the new
    /// parameters or null, the monitoring parameters, the subscription parameters, and
    /// AutoConditionRefresh.
    /// </summary>
    private (int, EasyUAMonitoredItemArguments, Exception, Exception, UAMonitoringParameters, UASubscriptionParameters, bool)
        GetChangeEntry([NotNull] IEasyUAClient client,
            [NotNull] EasyUASubscriptionChangeArguments subscriptionChangeArguments)
    {
        var handle = subscriptionChangeArguments.Handle;

        (EasyUAMonitoredItemArguments, Exception) itemSubscription;
        // Failed items are not known to the client, so their arguments come from the failure
        // record; other arguments are read from the client.
        if (this.FailedMonitoredItemSubscriptionDictionary.ContainsKey(handle))
        {
            itemSubscription = this.GetFailedItemSubscription(handle);
        }
        else
        {
            var monitoredItemArguments = client.GetMonitoredItemArguments(handle);
            // The client returns delegated arguments, so they are undelegated to match the
            // caller's view kept in the failure records; the null marks the item as subscribed.
            itemSubscription = (this.UndelegateMonitoredItemArguments(monitoredItemArguments), null);
        }

        var arguments = itemSubscription.Item1;
        var subscriptionException = itemSubscription.Item2;
        Exception transformException = null;

        var monitoringParameters = subscriptionChangeArguments.MonitoringParameters;
        UAMonitoringParameters transformedMonitoringParameters;
        // Transformation runs only when it is enabled and these particular parameters need it;
        // otherwise the requested parameters pass through.
        if (this.DoesTransformMonitoringParameters && this.WillTransformMonitoringParameters(monitoringParameters))
        {
            var transformResult = this.TransformMonitoringParameters(monitoringParameters);
            transformException = transformResult.Exception;
            transformedMonitoringParameters = transformResult.Value;
        }
        else
        {
            transformedMonitoringParameters = monitoringParameters;
        }

        var subscriptionParameters = subscriptionChangeArguments.SubscriptionParameters;
        UASubscriptionParameters transformedSubscriptionParameters;
        // The subscription parameters are not transformed once the monitoring parameters failed,
        // so only the first failure is reported. Example: the monitoring transform fails with E,
        // so the subscription transform is skipped, Item4 is E, and the requested parameters come
        // back for both.
        if (transformException == null && this.DoesTransformSubscriptionParameters &&
            this.WillTransformSubscriptionParameters(subscriptionParameters))
        {
            var transformResult = this.TransformSubscriptionParameters(subscriptionParameters);
            transformException = transformResult.Exception;
            transformedSubscriptionParameters = transformResult.Value;
        }
        else
        {
            transformedSubscriptionParameters = subscriptionParameters;
        }

        // When a transform failed, the requested parameters are returned instead of the
        // transformed ones.
        return (handle, arguments, subscriptionException, transformException,
            (transformException == null) ? transformedMonitoringParameters : monitoringParameters,
            (transformException == null) ? transformedSubscriptionParameters : subscriptionParameters,
            subscriptionChangeArguments.AutoConditionRefresh);
    }

    /// <summary>
    /// Called only after ContainsKey has confirmed the handle, because the indexer throws for a
    /// missing key.
    /// </summary>
    private (EasyUAMonitoredItemArguments, Exception) GetFailedItemSubscription(int handle)
    {
        return this.FailedMonitoredItemSubscriptionDictionary[handle];
    }

    /// <summary>
    /// Forwards the change, then, when delegation is on, writes the new parameters into each item's
    /// caller-view arguments. For items whose State holds this instance's record,
    /// UndelegateMonitoredItemArguments returns the arguments kept in that record, so the update
    /// lands there. Later GetMonitoredItemArguments calls then report the parameters passed in
    /// argumentsArray.
    /// </summary>
    private void InnerChangeMultipleMonitoredItemSubscriptions([NotNull] IEasyUAClient client,
        [NotNull, ItemNotNull] EasyUASubscriptionChangeArguments[] argumentsArray)
    {
        client.ChangeMultipleMonitoredItemSubscriptions(argumentsArray);

        if (this.DoesDelegateMonitoredItemArguments)
        {
            foreach (var subscriptionChangeArguments in argumentsArray)
            {
                var monitoredItemArguments = client.GetMonitoredItemArguments(subscriptionChangeArguments.Handle);
                var undelegatedArguments = this.UndelegateMonitoredItemArguments(monitoredItemArguments);
                undelegatedArguments.MonitoringParameters =
                    new UAMonitoringParameters(subscriptionChangeArguments.MonitoringParameters);
                undelegatedArguments.SubscriptionParameters =
                    new UASubscriptionParameters(subscriptionChangeArguments.SubscriptionParameters);
                undelegatedArguments.AutoConditionRefresh = subscriptionChangeArguments.AutoConditionRefresh;
            }
        }
    }

    /// <summary>
    /// Takes the next cookie value for which IsKnownMonitoredItemSubscriptionHandle is false. When
    /// handle mapping is on, that check also counts failed items, so a failed item's handle is not
    /// handed out again.
    /// </summary>
    private int ObtainNewHandle()
    {
        return this.CookieManager.NextCookieValueThat(h => !this.IsKnownMonitoredItemSubscriptionHandle(h));
    }

    /// <summary>
    /// Returns the input itself when node transformation is off or returns the same instance.
    /// Otherwise it returns a shallow copy carrying the new node and endpoint descriptors, leaving
    /// the caller's object as it was. A failure is converted into a failed result of the attribute
    /// type.
    /// </summary>
    [NotNull]
    private ValueResult<UAAttributeArguments> TransformAttributeArguments(
        [NotNull] UAAttributeArguments attributeArguments)
    {
        if (!this.DoesTransformNodeArguments)
        {
            return ValueResult.Success(attributeArguments);
        }

        var transformResult = this.TransformNodeArguments(attributeArguments);
        if (!transformResult.Succeeded)
        {
            return ValueResult.FromFailed<UAAttributeArguments>(transformResult);
        }

        var nodeArguments = transformResult.Value;
        if (ReferenceEquals(nodeArguments, attributeArguments))
        {
            return ValueResult.Success(attributeArguments);
        }

        attributeArguments = (UAAttributeArguments)attributeArguments.MemberwiseClone();
        attributeArguments.NodeDescriptor = nodeArguments.NodeDescriptor;
        attributeArguments.EndpointDescriptor = nodeArguments.EndpointDescriptor;
        return ValueResult.Success(attributeArguments);
    }

    /// <summary>
    /// Follows the same pattern as TransformAttributeArguments, for browse arguments.
    /// </summary>
    [NotNull]
    private ValueResult<UABrowseArguments> TransformBrowseArguments([NotNull] UABrowseArguments browseArguments)
    {
        if (!this.DoesTransformNodeArguments)
        {
            return ValueResult.Success(browseArguments);
        }

        var transformResult = this.TransformNodeArguments(browseArguments);
        if (!transformResult.Succeeded)
        {
            return ValueResult.FromFailed<UABrowseArguments>(transformResult);
        }

        var nodeArguments = transformResult.Value;
        if (ReferenceEquals(nodeArguments, browseArguments))
        {
            return ValueResult.Success(browseArguments);
        }

        browseArguments = (UABrowseArguments)browseArguments.MemberwiseClone();
        browseArguments.NodeDescriptor = nodeArguments.NodeDescriptor;
        browseArguments.EndpointDescriptor = nodeArguments.EndpointDescriptor;
        return ValueResult.Success(browseArguments);
    }

    /// <summary>
    /// Transforms both the node arguments and the method node descriptor, and a failure in either
    /// returns at once. A copy is made only when at least one of them came back as a different
    /// instance.
    /// </summary>
    [NotNull]
    private ValueResult<UACallArguments> TransformCallArguments([NotNull] UACallArguments callArguments)
    {
        UANodeArguments nodeArguments = callArguments;
        if (this.DoesTransformNodeArguments)
        {
            var transformResult = this.TransformNodeArguments(callArguments);
            if (!transformResult.Succeeded)
            {
                return ValueResult.FromFailed<UACallArguments>(transformResult);
            }

            nodeArguments = transformResult.Value;
        }

        var methodNodeDescriptor = callArguments.MethodNodeDescriptor;
        if (this.DoesTransformNodeDescriptor)
        {
            var methodTransformResult = this.TransformNodeDescriptor(callArguments.EndpointDescriptor,
                callArguments.MethodNodeDescriptor);
            if (!methodTransformResult.Succeeded)
            {
                return ValueResult.FromFailed<UACallArguments>(methodTransformResult);
            }

            methodNodeDescriptor = methodTransformResult.Value;
        }

        if (ReferenceEquals(nodeArguments, callArguments) &&
            ReferenceEquals(methodNodeDescriptor, callArguments.MethodNodeDescriptor))
        {
            return ValueResult.Success(callArguments);
        }

        callArguments = (UACallArguments)callArguments.MemberwiseClone();
        callArguments.NodeDescriptor = nodeArguments.NodeDescriptor;
        callArguments.EndpointDescriptor = nodeArguments.EndpointDescriptor;
        callArguments.MethodNodeDescriptor = methodNodeDescriptor;
        return ValueResult.Success(callArguments);
    }

    /// <summary>
    /// Throws UAException when the transformation fails, because Discover returns one collection
    /// and has no per-element result to carry the error.
    /// </summary>
    [NotNull]
    [Throws(typeof(UAException))]
    private UADiscoveryQuery TransformDiscoveryQueryIfNeeded([NotNull] UADiscoveryQuery discoveryQuery)
    {
        if (this.DoesTransformDiscoveryQuery && this.WillTransformDiscoveryQuery(discoveryQuery))
        {
            var transformResult = this.TransformDiscoveryQuery(discoveryQuery);
            if (!transformResult.Succeeded)
            {
                throw UAException.Create(transformResult.Exception);
            }

            discoveryQuery = transformResult.Value;
        }

        return discoveryQuery;
    }

    /// <summary>
    /// The endpoint is transformed first, and its result is passed to the node descriptor
    /// transform, so node descriptors are resolved against the new endpoint. On success a shallow
    /// copy is always returned, even when neither descriptor changed.
    /// </summary>
    [NotNull]
    private ValueResult<UANodeArguments> TransformNodeArguments([NotNull] UANodeArguments nodeArguments)
    {
        UAEndpointDescriptor endpointDescriptor;
        UANodeDescriptor nodeDescriptor;

        if (this.DoesTransformEndpointDescriptor)
        {
            var transformResult = this.TransformEndpointDescriptor(nodeArguments.EndpointDescriptor);
            if (!transformResult.Succeeded)
            {
                return ValueResult.FromFailed<UANodeArguments>(transformResult);
            }

            endpointDescriptor = transformResult.Value;
        }
        else
        {
            endpointDescriptor = nodeArguments.EndpointDescriptor;
        }

        if (this.DoesTransformNodeDescriptor)
        {
            var transformResult = this.TransformNodeDescriptor(endpointDescriptor, nodeArguments.NodeDescriptor);
            if (!transformResult.Succeeded)
            {
                return ValueResult.FromFailed<UANodeArguments>(transformResult);
            }

            nodeDescriptor = transformResult.Value;
        }
        else
        {
            nodeDescriptor = nodeArguments.NodeDescriptor;
        }

        nodeArguments = (UANodeArguments)nodeArguments.MemberwiseClone();
        nodeArguments.NodeDescriptor = nodeDescriptor;
        nodeArguments.EndpointDescriptor = endpointDescriptor;
        return ValueResult.Success(nodeArguments);
    }

    /// <summary>
    /// Read arguments reuse the attribute transformation, and the copy takes over its node and
    /// endpoint descriptors.
    /// </summary>
    [NotNull]
    private ValueResult<UAReadArguments> TransformReadArguments([NotNull] UAReadArguments readArguments)
    {
        if (!this.DoesTransformAttributeArguments)
        {
            return ValueResult.Success(readArguments);
        }

        var transformResult = this.TransformAttributeArguments(readArguments);
        if (!transformResult.Succeeded)
        {
            return ValueResult.FromFailed<UAReadArguments>(transformResult);
        }

        var attributeArguments = transformResult.Value;
        if (ReferenceEquals(attributeArguments, readArguments))
        {
            return ValueResult.Success(readArguments);
        }

        readArguments = (UAReadArguments)readArguments.MemberwiseClone();
        readArguments.NodeDescriptor = attributeArguments.NodeDescriptor;
        readArguments.EndpointDescriptor = attributeArguments.EndpointDescriptor;
        return ValueResult.Success(readArguments);
    }

    [NotNull]
    private ValueResult<UAWriteArguments> TransformWriteArguments([NotNull] UAWriteArguments writeArguments)
    {
        if (!this.DoesTransformAttributeArguments)
        {
            return ValueResult.Success(writeArguments);
        }

        var transformResult = this.TransformAttributeArguments(writeArguments);
        if (!transformResult.Succeeded)
        {
            return ValueResult.FromFailed<UAWriteArguments>(transformResult);
        }

        var attributeArguments = transformResult.Value;
        if (ReferenceEquals(attributeArguments, writeArguments))
        {
            return ValueResult.Success(writeArguments);
        }

        // Besides the descriptors, AttributeId and IndexRangeList are also taken from the
        // transformed attribute arguments.
        writeArguments = (UAWriteArguments)writeArguments.MemberwiseClone();
        writeArguments.NodeDescriptor = attributeArguments.NodeDescriptor;
        writeArguments.EndpointDescriptor = attributeArguments.EndpointDescriptor;
        writeArguments.AttributeId = attributeArguments.AttributeId;
        writeArguments.IndexRangeList = attributeArguments.IndexRangeList;
        return ValueResult.Success(writeArguments);
    }

    /// <summary>
    /// Gives the caller back its own arguments on a pulled notification. Only a record created by
    /// this instance is unwrapped, so when several delegating clients are stacked, each removes
    /// just its own layer; anything else is returned unchanged. The event args are shallow-copied
    /// before Arguments is replaced and before the optional back-transformation runs.
    /// </summary>
    [NotNull]
    private EasyUADataChangeNotificationEventArgs UndelegateDataChangeNotificationEventArgs(
        [NotNull] EasyUADataChangeNotificationEventArgs dataChangeNotificationEventArgs)
    {
        var delegationRecord = dataChangeNotificationEventArgs.Arguments.State
            as ComponentDelegationRecord<EasyUAMonitoredItemArguments, DelegatingEasyUAClient>;
        if (delegationRecord == null || !ReferenceEquals(delegationRecord.DelegatingComponent, this))
        {
            return dataChangeNotificationEventArgs;
        }

        dataChangeNotificationEventArgs =
            (EasyUADataChangeNotificationEventArgs)dataChangeNotificationEventArgs.MemberwiseClone();
        dataChangeNotificationEventArgs.Arguments = delegationRecord.Arguments;
        if (this.DoesTransformBackDataChangeNotificationEventArgsExceptArguments)
        {
            dataChangeNotificationEventArgs =
                this.TransformBackDataChangeNotificationEventArgsExceptArguments(dataChangeNotificationEventArgs);
        }

        return dataChangeNotificationEventArgs;
    }

    /// <summary>
    /// Does the same for event notifications as UndelegateDataChangeNotificationEventArgs does for
    /// data changes, with the same ownership check and copy.
    /// </summary>
    [NotNull]
    private EasyUAEventNotificationEventArgs UndelegateEventNotificationEventArgs(
        [NotNull] EasyUAEventNotificationEventArgs eventNotificationEventArgs)
    {
        var delegationRecord = eventNotificationEventArgs.Arguments.State
            as ComponentDelegationRecord<EasyUAMonitoredItemArguments, DelegatingEasyUAClient>;
        if (delegationRecord == null || !ReferenceEquals(delegationRecord.DelegatingComponent, this))
        {
            return eventNotificationEventArgs;
        }

        eventNotificationEventArgs = (EasyUAEventNotificationEventArgs)eventNotificationEventArgs.MemberwiseClone();
        eventNotificationEventArgs.Arguments = delegationRecord.Arguments;
        if (this.DoesTransformBackEventNotificationEventArgsExceptArguments)
        {
            eventNotificationEventArgs =
                this.TransformBackEventNotificationEventArgsExceptArguments(eventNotificationEventArgs);
        }

        return eventNotificationEventArgs;
    }

    /// <summary>
    /// Returns the arguments kept in this instance's record, or the input itself when State holds
    /// no record from this instance.
    /// </summary>
    [NotNull]
    private EasyUAMonitoredItemArguments UndelegateMonitoredItemArguments(
        [NotNull] EasyUAMonitoredItemArguments monitoredItemArguments)
    {
        var delegationRecord = monitoredItemArguments.State
            as ComponentDelegationRecord<EasyUAMonitoredItemArguments, DelegatingEasyUAClient>;
        if (delegationRecord == null || !ReferenceEquals(delegationRecord.DelegatingComponent, this))
        {
            return monitoredItemArguments;
        }

        return delegationRecord.Arguments;
    }

    /// <summary>
    /// Interception makes every item delegated, while transformation makes only the items the
    /// predicate selects delegated.
    /// </summary>
    private bool WillDelegateMonitoredItemArguments([NotNull] EasyUAMonitoredItemArguments monitoredItemArguments)
    {
        return this.DoesInterceptDataChangeNotification ||
               this.DoesInterceptEventNotification ||
               (this.DoesTransformMonitoredItemArguments && this.WillTransformMonitoredItemArguments(monitoredItemArguments));
    }

    /// <summary>
    /// True when either the monitoring or the subscription parameters of this change would be
    /// transformed.
    /// </summary>
    private bool WillDelegateSubscriptionChangeArguments(
        [NotNull] EasyUASubscriptionChangeArguments subscriptionChangeArguments)
    {
        return (this.DoesTransformMonitoringParameters &&
                this.WillTransformMonitoringParameters(subscriptionChangeArguments.MonitoringParameters)) ||
               (this.DoesTransformSubscriptionParameters &&
                this.WillTransformSubscriptionParameters(subscriptionChangeArguments.SubscriptionParameters));
    }

    #endregion
}
