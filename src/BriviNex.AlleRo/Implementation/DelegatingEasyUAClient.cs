/*
 * Wraps an inner client and applies configurable transformations on the way in and undelegation on
 * the way out. Each batch operation first checks whether transformation is enabled and needed by
 * any element; if not, it forwards to the base class untouched. Otherwise each element is
 * transformed with ordered PLINQ into a ValueResult, the successes go to one base call, and the
 * failures become results carrying the element's State and exception. Subscription methods choose
 * between plain forwarding, delegation on the inner client, and handle mapping when delegation can
 * fail, and pulled notifications are undelegated before they are returned.
 */
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Internal;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Implementation
{

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// AlleRo Client delegation class.
/// </summary>
////////////////////////////////////////////////////////////////////////////////
[DisplayName("Delegating AlleRo Client")]
[SurfacesPublicly(typeof(IEasyUAClient))]
internal partial class DelegatingEasyUAClient : ForwardingEasyUAClient
{
    #region Construction

    /// <summary>
    /// The non-null check runs before the base constructor; the lazily built mapping client wraps
    /// the same inner client and shares this instance's CookieManager.
    /// </summary>
    public DelegatingEasyUAClient([NotNull] IEasyUAClient innerClient)
        : base(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
    {
        _lazyHandleMappingClient =
            new Lazy<HandleMappingEasyUAClient>(() => new HandleMappingEasyUAClient(this.CookieManager, innerClient));
    }

    #endregion

    #region Overridden methods from ForwardingEasyUAClient

    public override UANodeElementCollectionResult[] BrowseMultiple(UABrowseArguments[] browseArgumentsArray)
    {
        Always.RequiresAllNotNull(browseArgumentsArray, nameof(browseArgumentsArray));
        // When no element needs transformation, the common case skips all copies and parallel
        // work.
        if ((!this.DoesTransformBrowseArguments) || (!browseArgumentsArray.Any(this.WillTransformBrowseArguments)))
        {
            return base.BrowseMultiple(browseArgumentsArray);
        }

        // Convert XxxArguments to ValueResult<XxxArguments>
        var argumentsResultList = browseArgumentsArray.AsParallel().AsOrdered()
            .Select(this.TransformBrowseArguments).AsIReadOnlyList();

        // AsOrdered above keeps argumentsResultList in input order. Example: with three elements
        // where the second fails to transform, the first and third are browsed in one base call,
        // and the second gets a UANodeElementCollectionResult built from its failure's State and
        // Exception instead.
        return argumentsResultList.IfThenElse(result => result.Succeeded,
            list => base.BrowseMultiple(list.Select(result => result.Value).AsArray()),
            list => list.Select(result => new UANodeElementCollectionResult(result.State, result.Exception)));
    }

    /// <summary>
    /// Follows the same pattern as BrowseMultiple: arguments go through TransformCallArguments, and
    /// failures become ValueArrayResult objects.
    /// </summary>
    public override ValueArrayResult[] CallMultipleMethods(UACallArguments[] callArgumentsArray)
    {
        Always.RequiresAllNotNull(callArgumentsArray, nameof(callArgumentsArray));
        if ((!this.DoesTransformCallArguments) || (!callArgumentsArray.Any(this.WillTransformCallArguments)))
        {
            return base.CallMultipleMethods(callArgumentsArray);
        }

        // Convert XxxArguments to ValueResult<XxxArguments>
        var argumentsResultList = callArgumentsArray.AsParallel().AsOrdered()
            .Select(this.TransformCallArguments).AsIReadOnlyList();

        return argumentsResultList.IfThenElse(result => result.Succeeded,
            list => base.CallMultipleMethods(list.Select(result => result.Value).AsArray()),
            list => list.Select(result => new ValueArrayResult(result.State, result.Exception)));
    }

    public override void ChangeMultipleMonitoredItemSubscriptions(
        EasyUASubscriptionChangeArguments[] subscriptionChangeArgumentsArray)
    {
        Always.RequiresAllNotNull(subscriptionChangeArgumentsArray, nameof(subscriptionChangeArgumentsArray));
        // An empty array returns without touching the inner client.
        if (subscriptionChangeArgumentsArray.Length == 0)
        {
            return;
        }

        if (!this.DoesDelegateMonitoredItemArguments)
        {
            base.ChangeMultipleMonitoredItemSubscriptions(subscriptionChangeArgumentsArray);
            return;
        }

        if (!this.RequiresBackEnd)
        {
            if (!this.RequiresHandleMapping)
            {
                var changeArgumentsArray = subscriptionChangeArgumentsArray;
                // Without handle mapping, both transforms are applied to every element once either
                // kind is enabled, and the transformed parameters go on to
                // InnerChangeMultipleMonitoredItemSubscriptions.
                if (this.DoesTransformMonitoringParameters || this.DoesTransformSubscriptionParameters)
                {
                    changeArgumentsArray = changeArgumentsArray.Select(arguments =>
                        new EasyUASubscriptionChangeArguments(
                            arguments.Handle,
                            this.TransformMonitoringParameters(arguments.MonitoringParameters).Value,
                            this.TransformSubscriptionParameters(arguments.SubscriptionParameters).Value,
                            arguments.AutoConditionRefresh
                        )).AsArray();
                }

                this.InnerChangeMultipleMonitoredItemSubscriptions(this.InnerClient, changeArgumentsArray);
                return;
            }

            // With handle mapping, items can move between the subscribed and the failed state,
            // which DelegatedChangeMultipleMonitoredItemSubscriptions handles.
            this.DelegatedChangeMultipleMonitoredItemSubscriptions(subscriptionChangeArgumentsArray);
            return;
        }

        throw new NotImplementedException().SetErrorId("BriviNex.{931C2586}");
    }

    public override UADiscoveryElementCollection Discover(UADiscoveryQuery discoveryQuery)
    {
        Always.RequiresNotNull(discoveryQuery, nameof(discoveryQuery));
        // May throw UAException when the query transformation fails.
        discoveryQuery = this.TransformDiscoveryQueryIfNeeded(discoveryQuery);

        return base.Discover(discoveryQuery);
    }

    public override EasyUAMonitoredItemArguments GetMonitoredItemArguments(int handle)
    {
        if (!this.RequiresBackEnd)
        {
            // Reads from whichever client holds the subscriptions; when delegation is on, the
            // caller's own arguments are then restored from the delegation record.
            var result = this.SubscriptionTargetClient.GetMonitoredItemArguments(handle);

            if (this.DoesDelegateMonitoredItemArguments)
            {
                result = this.UndelegateMonitoredItemArguments(result);
            }

            return result;
        }

        throw new NotImplementedException().SetErrorId("BriviNex.{D42306B8}");
    }

    public override EasyUAMonitoredItemArgumentsDictionary GetMonitoredItemArgumentsDictionary()
    {
        if (!this.RequiresBackEnd)
        {
            var result = this.SubscriptionTargetClient.GetMonitoredItemArgumentsDictionary();

            if (this.DoesDelegateMonitoredItemArguments)
            {
                // The undelegation runs in parallel; no order is needed because each pair keeps
                // its handle as the key.
                result = new EasyUAMonitoredItemArgumentsDictionary(result.AsParallel()
                    .Select(pair => new KeyValuePair<int, EasyUAMonitoredItemArguments>(pair.Key,
                        this.UndelegateMonitoredItemArguments(pair.Value))));
            }

            return result;
        }

        throw new NotImplementedException().SetErrorId("BriviNex.{63B65E87}");
    }

    public override bool IsKnownMonitoredItemSubscriptionHandle(int handle)
    {
        if (!this.RequiresBackEnd)
        {
            // Failed items count as known when mapping is on, so ObtainNewHandle will not reuse
            // their handles.
            return this.SubscriptionTargetClient.IsKnownMonitoredItemSubscriptionHandle(handle) ||
                   (this.RequiresHandleMapping && this.FailedMonitoredItemSubscriptionDictionary.ContainsKey(handle));
        }

        throw new NotImplementedException().SetErrorId("BriviNex.{68B1CA5D}");
    }

    [Throws(typeof(ArgumentOutOfRangeException))]
    public override EasyUADataChangeNotificationEventArgs[] PullMultipleDataChangeNotifications(
        [ValueLimits(1, int.MaxValue)] int maximumCount, [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
    {
        // maximumCount must be at least 1 and the timeout must pass
        // TimeoutUtilities.IsValidTimeout; otherwise ArgumentOutOfRangeException is thrown.
        Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1, nameof(maximumCount));
        Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout),
            nameof(millisecondsTimeout));

        var dataChangeNotificationEventArgsArray =
            base.PullMultipleDataChangeNotifications(maximumCount, millisecondsTimeout);
        // A null array from the base call is returned as null, not as an empty array.
        if (dataChangeNotificationEventArgsArray == null)
        {
            return default;
        }

        if (this.DoesUndelegateDataChangeNotificationEventArgs)
        {
            // PLINQ is ordered here, so the returned notifications keep the order in which the
            // inner client pulled them.
            dataChangeNotificationEventArgsArray = dataChangeNotificationEventArgsArray.AsParallel().AsOrdered()
                .Select(this.UndelegateDataChangeNotificationEventArgs).ToArray();
        }

        return dataChangeNotificationEventArgsArray;
    }

    [Throws(typeof(ArgumentOutOfRangeException))]
    public override EasyUAEventNotificationEventArgs[]
        PullMultipleEventNotifications([ValueLimits(1, int.MaxValue)] int maximumCount,
            [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
    {
        Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1, nameof(maximumCount));
        Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout),
            nameof(millisecondsTimeout));

        var alarmNotificationEventArgsArray =
            base.PullMultipleEventNotifications(maximumCount, millisecondsTimeout);
        if (alarmNotificationEventArgsArray == null)
        {
            return default;
        }

        if (this.DoesUndelegateEventNotificationEventArgs)
        {
            // Ordered PLINQ, as with data change notifications: event notifications keep their
            // order.
            alarmNotificationEventArgsArray = alarmNotificationEventArgsArray.AsParallel().AsOrdered()
                .Select(this.UndelegateEventNotificationEventArgs).ToArray();
        }

        return alarmNotificationEventArgsArray;
    }

    public override UAAttributeDataResult[] ReadMultiple(UAReadArguments[] readArgumentsArray)
    {
        Always.RequiresAllNotNull(readArgumentsArray, nameof(readArgumentsArray));
        // Uses the same skip test as BrowseMultiple, with WillTransformReadArguments deciding per
        // element.
        if ((!this.DoesTransformReadArguments) || (!readArgumentsArray.Any(this.WillTransformReadArguments)))
        {
            return base.ReadMultiple(readArgumentsArray);
        }

        // Convert XxxArguments to ValueResult<XxxArguments>
        var argumentsResultList = readArgumentsArray.AsParallel().AsOrdered()
            .Select(this.TransformReadArguments).AsIReadOnlyList();

        // Failed read transformations become UAAttributeDataResult objects holding the failure's
        // State and Exception.
        return argumentsResultList.IfThenElse(result => result.Succeeded,
            list => base.ReadMultiple(list.Select(result => result.Value).AsArray()),
            list => list.Select(result => new UAAttributeDataResult(result.State, result.Exception)));
    }

    public override int[] SubscribeMultipleMonitoredItems(
        EasyUAMonitoredItemArguments[] monitoredItemArgumentsArray)
    {
        Always.RequiresAllNotNull(monitoredItemArgumentsArray, nameof(monitoredItemArgumentsArray));
        var n = monitoredItemArgumentsArray.Length;
        // An empty request returns an empty array without calling the inner client.
        if (n == 0)
        {
            return Array.Empty<int>();
        }

        if (!this.DoesDelegateMonitoredItemArguments)
        {
            return base.SubscribeMultipleMonitoredItems(monitoredItemArgumentsArray);
        }

        if (!this.RequiresBackEnd)
        {
            // Without handle mapping, the inner client assigns the handles. Value is read directly
            // because RequiresHandleMapping is false only when
            // MonitoredItemArgumentsDelegationCanFail is false.
            if (!this.RequiresHandleMapping)
            {
                return this.InnerClient.SubscribeMultipleMonitoredItems(monitoredItemArgumentsArray.Select(
                    arguments => this.DelegateMonitoredItemArguments(arguments).Value).AsArray());
            }

            // With handle mapping, this instance issues the handles, so every element gets one
            // even if its delegation fails later. Example: three arguments get three new handles;
            // result[i] is the handle for monitoredItemArgumentsArray[i], and the dictionary maps
            // each handle to its arguments.
            var result = new int[n];
            var monitoredItemArgumentsDictionary = new Dictionary<int, EasyUAMonitoredItemArguments>();
            for (var i = 0; i < n; i++)
            {
                var handle = this.ObtainNewHandle();
                result[i] = handle;
                monitoredItemArgumentsDictionary.AddNew(handle, monitoredItemArgumentsArray[i]);
            }

            this.DelegatedSubscribeMultipleMonitoredItemsWithHandleMapping(monitoredItemArgumentsDictionary);
            return result;
        }

        throw new NotImplementedException().SetErrorId("BriviNex.{D4D516FA}");
    }

    public override void UnsubscribeAllMonitoredItems()
    {
        if (!this.RequiresBackEnd)
        {
            this.SubscriptionTargetClient.UnsubscribeAllMonitoredItems();
            // The failure records are cleared only when mapping is on, which also keeps the lazy
            // dictionary from being created otherwise.
            if (this.RequiresHandleMapping)
                this.FailedMonitoredItemSubscriptionDictionary.Clear();
            return;
        }

        throw new NotImplementedException().SetErrorId("BriviNex.{5BE5DB10}");
    }

    public override void UnsubscribeMultipleMonitoredItems(IEnumerable<int> handlesToUnsubscribe)
    {
        Always.RequiresNotNull(handlesToUnsubscribe, nameof(handlesToUnsubscribe));
        if (!this.RequiresBackEnd)
        {
            if (!this.RequiresHandleMapping)
            {
                // Without mapping, the handles came from the inner client, so the call goes
                // straight through.
                this.InnerClient.UnsubscribeMultipleMonitoredItems(handlesToUnsubscribe);
                return;
            }

            this.DelegatedUnsubscribeMultipleMonitoredItemsWithHandleMapping(handlesToUnsubscribe);
            return;
        }

        throw new NotImplementedException().SetErrorId("BriviNex.{23CCE6E6}");
    }

    public override UAWriteResult[] WriteMultiple(UAWriteArguments[] writeArgumentsArray)
    {
        Always.RequiresAllNotNull(writeArgumentsArray, nameof(writeArgumentsArray));

        // Uses the same skip test, with WillTransformWriteArguments; TransformWriteArguments also
        // carries AttributeId and IndexRangeList into the copy.
        if ((!this.DoesTransformWriteArguments) || (!writeArgumentsArray.Any(this.WillTransformWriteArguments)))
        {
            return base.WriteMultiple(writeArgumentsArray);
        }

        // Convert XxxArguments to ValueResult<XxxArguments>
        var argumentsResultList = writeArgumentsArray.AsParallel().AsOrdered()
            .Select(this.TransformWriteArguments).AsIReadOnlyList();

        return argumentsResultList.IfThenElse(result => result.Succeeded,
            list => base.WriteMultiple(list.Select(result => result.Value).AsArray()),
            list => list.Select(result => new UAWriteResult(result.State, result.Exception)));
    }

    #endregion
}

}
