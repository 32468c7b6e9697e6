/*
 * Manages OPC Data Access item subscriptions for one server through the OPC .NET API, on top of a
 * shared base that supplies locks, task scheduling, handle maps and server access. Add, modify and
 * remove requests are queued with AddTask and run under PrivateActionLock. Items are grouped by
 * their requested update rate, locale and deadband, and items with equal parameters share one
 * server subscription. Server results are matched back to items through each result's client
 * handle. Failures are retried on a delay, and item events are collected in a cache and raised
 * together at the end of each pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using JetBrains.Annotations;

using Opc;
using Opc.Da;

using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;

using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.BaseLib.Collections.Generic;

namespace BriviNex.EasyOpc.Implementation.NetApi.DataAccess
{
    /// <summary>
    /// Specialises the generic subscription manager for Data Access: server subscriptions are
    /// NetApiOpcDaSubscription objects, items are NetApiDaItemSubscriptionArguments, and events are
    /// EasyDAItemChangedEventArgs delivered through EasyDAItemChangedEventHandler callbacks.
    /// </summary>
    internal class NetApiDaSubscriptions : NetApiSubscriptions<NetApiDaSubscriptions,
        NetApiOpcDaServer, EasyDAItemSubscriptionArguments, NetApiDaItemSubscriptionArguments,
        NetApiOpcDaSubscription, EasyDAItemChangedEventArgs, EasyDAItemChangedEventHandler>
    {
        /// <summary>
        /// Checks every reference argument for null before handing it to the base constructor, so a
        /// missing dependency fails here rather than later on a background task.
        /// </summary>
        public NetApiDaSubscriptions(Guid subscriptionSetId, [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] INetApiEasyClientWithHandler<EasyDAItemChangedEventArgs, EasyDAItemChangedEventHandler> netApiEasyDAClient,
            [NotNull] NetApiSubscriptionHandleManager<NetApiDaSubscriptions> subscriptionHandleManager,
            [NotNull] NetApiOpcServerCache<NetApiOpcDaServer> opcServerCache, [NotNull] Action<INetApiSubscriptions> subscriptionCanceled) :
            base(subscriptionSetId, Check.PassThroughNonNull(serverDescriptor, nameof(serverDescriptor)),
                Check.PassThroughNonNull(netApiEasyDAClient, nameof(netApiEasyDAClient)),
                Check.PassThroughNonNull(subscriptionHandleManager, nameof(subscriptionHandleManager)),
                Check.PassThroughNonNull(opcServerCache, nameof(opcServerCache)),
                Check.PassThroughNonNull(subscriptionCanceled, nameof(subscriptionCanceled)))
        {
        }

        /// <summary>
        /// Public entry for changing group parameters of existing subscriptions by handle; it only
        /// records the request and schedules ModifyItems0, so the server is not contacted on the
        /// caller's thread.
        /// </summary>
        public void ModifyItems([ItemNotNull] [NotNull] DAHandleGroupArguments[] argumentsArray)
        {
            // Cheap check outside the lock; it is repeated inside the lock because another thread
            // can cancel or dispose in between.
            if (Disposed)
                return;

            if (Canceled)
                return; // Has been canceled

            // While NetApiSubscriptionLock is held, the stored per-handle arguments are updated
            // together with the scheduling of the task.
            lock (NetApiSubscriptionLock)
            {
                if (Disposed)
                    return;

                if (Canceled)
                    return; // Has been canceled

                // Good place to put new group parameters where all subscriptions are locked
                foreach (var arguments in argumentsArray)
                {
                    // Handles with no stored arguments are skipped, but they stay in the array and
                    // reach ModifyItems0, which ignores handles it cannot find.
                    EasyDAItemSubscriptionArguments opcArguments;
                    // The parameters are cloned so that later changes to the caller's object do
                    // not alter the stored arguments.
                    if (LastEasyItemSubscriptionArgumentsByHandles.TryGetValue(arguments.Handle, out opcArguments))
                        opcArguments.GroupParameters = (DAGroupParameters) arguments.GroupParameters.Clone();
                }

                // Add task if there is at least one item to modify
                if (argumentsArray.Any())
                    AddTask(() => ModifyItems0(argumentsArray), 0);
            }
        }

        /// <summary>
        /// Runs as a queued task and sorts each requested handle into one of two paths: items
        /// already on the server get pending parameters and go to ModifyItems, while items still
        /// waiting to be added have their parameters changed in place.
        /// </summary>
        private void ModifyItems0([ItemNotNull] [NotNull] IList<DAHandleGroupArguments> argumentsArray)
        {
            // The flags are checked again under PrivateActionLock, which serialises this task with
            // the add, modify and event passes.
            if (Canceled || Disposed)
                return;

            lock (PrivateActionLock)
            {
                // Secondary check
                if (Canceled || Disposed)
                    return; // Has been canceled

                // List of items to modify subscription return from another method
                var itemsToModify = new List<NetApiDaItemSubscriptionArguments>();
                // Handles that are unknown or whose item is invalid or permanently failed are
                // ignored without any event.
                foreach (var arguments in argumentsArray)
                {
                    NetApiDaItemSubscriptionArguments subscriptionItem;
                    if (SubscribedObjectsByHandles.TryGetValue(arguments.Handle, out subscriptionItem) &&
                        !(subscriptionItem.IsInvalidOrPermanentError()))
                    {
                        // Items that can be modified keep their current GroupParameters; the new
                        // ones are staged in GroupParametersToModified until the server accepts
                        // them.
                        if (subscriptionItem.CanBeModified())
                        {
                            subscriptionItem.GroupParametersToModified =
                                new DAGroupParameters(arguments.GroupParameters);
                            itemsToModify.Add(subscriptionItem);
                        }
                        else
                        {
                            // Update waiting subscribe item directly in the collection, without going to ModifyItems()
                            if (subscriptionItem.IsWaitingToAdd())
                            {
                                // For an item not yet sent to the server, both the item definition
                                // and GroupParameters are rewritten, so the pending add uses the
                                // new values and files the item under the new parameter group.
                                NetApiEasyToOpcNetApiDa.SetItemParameters(subscriptionItem.Item, arguments.GroupParameters);
                                subscriptionItem.GroupParameters = new DAGroupParameters(arguments.GroupParameters);
                            }
                        }
                    }
                }

                // Calls the private list overload, not the public array one; an empty list just
                // returns from the grouping pass with nothing to do.
                ModifyItems(itemsToModify);
            }
        }

        /// <summary>
        /// Returns a server subscription that satisfies the requested parameters: an existing one
        /// when possible, otherwise a newly created one; returns null and sets exception when
        /// connecting or creating fails.
        /// </summary>
        [CanBeNull]
        private NetApiOpcDaSubscription FindOrCreateSubscription([NotNull] NetApiDaSubscriptionGlobalParameters2 requestedParameters,
            [CanBeNull] out Exception exception)
        {
            // Set first because every early return below must leave exception defined.
            exception = null;

            // Try to find the subscription with the specified, or a newer parameters
            lock (SubscribedObjectsBySubscription)
            {
                // The first pass reuses a valid subscription that already lists these parameters
                // among its requested ones, which avoids a server round trip.
                foreach (var existingSubscription in SubscribedObjectsBySubscription.Keys)
                {
                    if (existingSubscription.IsValid && existingSubscription.ContainsRequestedParameters(requestedParameters))
                        return existingSubscription; // Use this subscription
                }
            }

            // Connect to the server
            NetApiOpcServerLink<NetApiOpcDaServer> server = GetServer(out exception);
            // The server call and the locale conversion each return their error through exception,
            // so each step is skipped as soon as one fails.
            if (exception != null)
                return null;

            // Translate locale to opc locale
            string requestedLocaleString = server.Server.ToLocale(requestedParameters.Locale, out exception);
            // The numeric locale from the request is turned into the server's locale string before
            // the subscription is created.
            if (exception != null)
                return null;

            // Create OPC Da COM subscription and get its state
            Opc.Da.ISubscription subscription = server.Server.CreateSubscription(
                new SubscriptionState()
                {
                    UpdateRate = requestedParameters.UpdateRate,
                    Locale = requestedLocaleString,
                    Deadband = requestedParameters.Deadband,
                },
                Subscription_DataChanged, out SubscriptionState newSubscriptionState, out exception);

            // The server may revise the requested state, so newSubscriptionState holds what it
            // actually granted.
            if (exception != null)
                return null;

            // Create group state from newSubscriptionState
            long locale = (requestedLocaleString == newSubscriptionState.Locale) ? requestedParameters.Locale :
                server.Server.GetLocale(newSubscriptionState.Locale);
            // Builds the server-side parameters from the granted state. The requested numeric
            // locale is kept when the server returned the same locale string; otherwise the
            // returned string is converted back to a number.
            var subscriptionGroupState = new NetApiDaSubscriptionGlobalParameters2(newSubscriptionState.UpdateRate,
                locale, newSubscriptionState.Deadband);

            // Find a subscription with the same parameters
            NetApiOpcDaSubscription[] subscriptions;
            // A snapshot of the keys is taken so the scan below, which calls the server, runs
            // without holding the dictionary lock.
            lock (SubscribedObjectsBySubscription)
            {
                // The collection is copied so that it can be read safely after the lock is
                // released.
                subscriptions = SubscribedObjectsBySubscription.Keys.ToArray();
            }
            
            // Second pass: if the server granted parameters equal to those of a valid existing
            // subscription, for example a requested 300 ms rate revised to 500 ms when one at 500
            // ms already exists, the new subscription is dropped and the existing one is reused.
            foreach (var s in subscriptions)
            {
                // Compares server-granted parameters, not requested ones, because the requested
                // parameters did not match in the first pass.
                if (s.ServerParameters.Equals(subscriptionGroupState) && // Same parameters
                    s.IsValid) // Valid
                {
                    // Cancel the original created subscription
                    server.Server.CancelSubscription(subscription, true,
                        Subscription_DataChanged, out exception);
                    if (exception != null)
                        return null;

                    // Add requested state
                    s.AddRequestedParameters(new NetApiDaSubscriptionGlobalParameters2(requestedParameters));

                    // Use this subscription, return operation succeeded
                    return s;
                }
            }

            // Create a new object
            var opcDaSubscription = new NetApiOpcDaSubscription(new NetApiDaSubscriptionGlobalParameters2(requestedParameters),
                subscriptionGroupState, subscription);
            // The new subscription is registered with a null item list; items are added to it
            // later by ParseResult when the server accepts them.
            lock (SubscribedObjectsBySubscription)
            {
                // Create a new subscription
                SubscribedObjectsBySubscription.Add(opcDaSubscription, null);
            }
            // The returned object keeps both the requested and the granted parameters, so later
            // requests with the same parameters hit the first pass.
            return opcDaSubscription;
        }

        /// <summary>
        /// Cancels the server subscription and drops it from the map. It returns true only when
        /// cancel and dispose both succeed; otherwise it reports the error to the items still
        /// subscribed there and returns false.
        /// </summary>
        protected override bool DestroySubscription(NetApiOpcDaSubscription subscription, bool canceling)
        {
            // Receives errors both from the server calls and from the catch block, so there is a
            // single reporting path below.
            Exception exception;
            try
            {
                NetApiOpcServerLink<NetApiOpcDaServer> server = GetServer(out exception);
                if (exception == null)
                {
                    // The validity flag is passed with the cancel request, so an invalid
                    // subscription is cancelled differently from a live one.
                    server.Server.CancelSubscription(subscription.Subscription, subscription.IsValid,
                        Subscription_DataChanged, out exception);
                }

                if (exception == null)
                {
                    // The underlying subscription object is disposed only after a successful
                    // cancel.
                    subscription.Subscription.Dispose();

                    lock (SubscribedObjectsBySubscription)
                    {
                        SubscribedObjectsBySubscription.Remove(subscription);
                    }
                    // On success no item events are raised here.
                    return true; // Successfully destroyed
                }
            }
            catch (Exception e)
            {
                // Exceptions thrown by the calls go down the same path as errors returned through
                // out parameters.
                exception = e;
            }

            // Process returned exception
            NetApiEasyClient.TryCheckException(exception);

            // Add subscribed items to the list of objects to event
            var itemsToEvent = new List<NetApiDaItemSubscriptionArguments>();
            // Stays null when the subscription is not in the map, in which case the event list is
            // empty.
            NetApiDaItemSubscriptionArguments[] subscribedObjects = null;

            lock (SubscribedObjectsBySubscription)
            {
                // The item list is copied under the lock so events can be raised after it is
                // released.
                if (SubscribedObjectsBySubscription.TryGetValue(subscription, out List<NetApiDaItemSubscriptionArguments> list))
                    subscribedObjects = list.ToArray();
            }

            if (subscribedObjects != null)
            {
                foreach (var subscribedObject in subscribedObjects)
                {
                    // Only items currently in a subscribed state are told about the failure.
                    if (subscribedObject.IsSubscribed())
                        itemsToEvent.Add(subscribedObject);
                }
            }

            // Send exception with the following event
            EventObjects(itemsToEvent, exception, canceling);

            // No more work here
            return false;
        }

        /// <summary>
        /// Callback given to the server for data changes; each result carries as its client handle
        /// the NetApiDaItemSubscriptionArguments object sent when the item was added.
        /// </summary>
        private void Subscription_DataChanged([CanBeNull] object subscriptionHandle, [CanBeNull] object requestHandle,
            [ItemNotNull] [CanBeNull] ItemValueResult[] values)
        {
            // A null or empty batch produces no events.
            if (values == null)
                return;

            if (!values.Any())
                return;

            // Create cacheEventsArgs for bulk raising
            var cacheEventsArgs = new NetApiCacheEventArgs<EasyDAItemChangedEventArgs, EasyDAItemChangedEventHandler>();

            // All values in the batch are collected in one cache so the client sees them in a
            // single raise.
            foreach (var itemValueResult in values)
            {
                // Results whose client handle is not an item-arguments object, or whose item
                // cannot raise events, are skipped.
                var opcItem = itemValueResult.ClientHandle as NetApiDaItemSubscriptionArguments;
                if (opcItem != null && opcItem.CanRaiseEvent())
                    RaiseMessage(opcItem, itemValueResult, cacheEventsArgs);
            }

            // Raise all the messages in the cache
            RaiseMessages(cacheEventsArgs);
        }

        /// <summary>
        /// Queued task that sends items to the server. It groups them by requested parameters, adds
        /// each group to a matching subscription, and re-queues any items that fail.
        /// </summary>
        protected override void AddObjects([NotNull] IList<NetApiDaItemSubscriptionArguments> itemsToAdd)
        {
            // Checked once without the lock and again under PrivateActionLock, like the other
            // queued tasks.
            if (Canceled || Disposed)
                return;

            lock (PrivateActionLock)
            {
                // Secondary check
                if (Canceled || Disposed)
                    return; // Has been canceled

                // Each parameter set maps to the list of items that can share one server
                // subscription.
                var dictionary = new MultipleItemsForOneKeyDictionary<NetApiDaSubscriptionGlobalParameters2,
                    NetApiDaItemSubscriptionArguments>();

                // Walks backwards so RemoveAt(i) does not shift the items still to be visited.
                for (int i = itemsToAdd.Count - 1; i >= 0; i--)
                {
                    var itemToAdd = itemsToAdd[i];
                    // Items that are invalid or have a permanent error are dropped and never
                    // retried.
                    if (!itemToAdd.IsInvalidOrPermanentError())
                    {
                        // Add object to the collection of objects by handle
                        if (!SubscribedObjectsByHandles.ContainsKey(itemToAdd.Handle))
                            SubscribedObjectsByHandles.Add(itemToAdd.Handle, itemToAdd);

                        // Change the state
                        itemToAdd.SubscriptionState = NetApiItemSubscriptionState.None;

                        // Collect the item to the proper COM subscription-sharing group
                        dictionary.Add(new NetApiDaSubscriptionGlobalParameters2(itemToAdd.GroupParameters), itemToAdd);
                    }
                    else
                    {
                        // This removal matters only during the loop, since the list is cleared
                        // right after it.
                        itemsToAdd.RemoveAt(i);
                    }
                }

                // The list is emptied so that it can be refilled below with only the items that
                // still need another attempt.
                itemsToAdd.Clear();

                // Create cacheEventsArgs for bulk raising
                var cacheEventsArgs = new NetApiCacheEventArgs<EasyDAItemChangedEventArgs, EasyDAItemChangedEventHandler>();

                // Work on objects splited by subscription state
                foreach (var objectsGroup in dictionary)
                {
                    // Holds the requested update rate, locale and deadband shared by the group's
                    // items.
                    var parameters = objectsGroup.Key;
                    var itemsToAddGroup = objectsGroup.Value;
                    // After this call the group list holds only the items that failed or were not
                    // returned by the server.
                    AddItemsToNewSubscription(parameters, itemsToAddGroup, cacheEventsArgs);
                    // Collects those leftovers so they are retried after TopicRetrialDelay.
                    itemsToAdd.AddRange(itemsToAddGroup);
                }

                // Raised while still under PrivateActionLock, so events from one add pass are not
                // interleaved with those of another pass.
                RaiseMessages(cacheEventsArgs);
            }

            // Add next task if there is still at least one failed without permanent error
            if (itemsToAdd.Any())
                AddTask(() => AddObjects(itemsToAdd), NetApiEasyDAClient.SharedParameters.TopicParameters.TopicRetrialDelay);
        }

        /// <summary>
        /// Adds one group of items with equal parameters to a matching server subscription, then
        /// lets ParseResult update item states and the subscription map.
        /// </summary>
        private void AddItemsToNewSubscription([NotNull] NetApiDaSubscriptionGlobalParameters2 subscriptionParameters,
            [ItemNotNull] [NotNull] IList<NetApiDaItemSubscriptionArguments> itemsToAdd,
            [NotNull] NetApiCacheEventArgs<EasyDAItemChangedEventArgs, EasyDAItemChangedEventHandler> cacheEventsArgs)
        {
            // Unlike the callers, there is no lock here; it runs inside AddObjects'
            // PrivateActionLock.
            if (Canceled || Disposed)
                return;

            // Create list of objects for OPC NET API DA
            var itemsArray = new List<Item>();
            // The reverse order only affects the order of items in the array sent to the server;
            // results are matched back by client handle, not by position.
            for (int i = itemsToAdd.Count - 1; i >= 0; i--)
            {
                var opcItem = itemsToAdd[i];
                itemsArray.Add(opcItem.Item);

                // Change the state
                opcItem.SubscriptionState = NetApiItemSubscriptionState.None;
            }
            // For an empty group the server is not contacted and no events are raised.
            if (itemsToAdd.Any())
            {
                // Get proper subscription
                ItemResult[] results = null;
                // If this fails, subscription is null and results stay null, so every item is
                // treated as not returned and set to ErrorRetrial.
                NetApiOpcDaSubscription subscription = FindOrCreateSubscription(subscriptionParameters, out Exception exception);

                // Use him
                OpcTechnologies technology = 0;
                // Starts as 0 so that, when no server is reached, the XML check below is false and
                // failures are not raised individually.
                if (exception == null)
                {
                    NetApiOpcServerLink<NetApiOpcDaServer> server = GetServer(out exception);
                    if (exception == null)
                    {
                        // Results come back per item, each tagged with the item's client handle.
                        results = server.Server.Subscription_AddItems(subscription, itemsArray.ToArray(), out exception);
                        // Read so that per-item failures are raised as events only for the XML
                        // technology.
                        technology = server.Server.Technology;
                    }
                }

                // Reports the exception to the client's exception handling before it is mapped
                // onto items.
                NetApiEasyClient.TryCheckException(exception);

                // Parse result
                ParseResult(results, exception, itemsToAdd, false, false, false, NetApiItemSubscriptionState.ActiveQueued,
                    NetApiItemSubscriptionState.ErrorRetrial, NetApiItemSubscriptionState.ErrorRetrial, true,
                    subscription, technology == OpcTechnologies.Xml, true, cacheEventsArgs);
            }
        }

        /// <summary>
        /// Removes items from one server subscription. Items not currently subscribed are dropped
        /// from the list at once, and after the call the list holds only items whose removal failed
        /// or was not reported.
        /// </summary>
        protected override void RemoveObjectsFromOneSubscription(NetApiOpcDaSubscription subscription,
            [ItemNotNull] [NotNull] IList<NetApiDaItemSubscriptionArguments> itemsToRemove,
            bool freeHandleForSucceeded,
            NetApiCacheEventArgs<EasyDAItemChangedEventArgs, EasyDAItemChangedEventHandler> cacheEventsArgs)
        {
            if (Canceled || Disposed)
                return;
            // Create list of objects for OPC NET API DA
            var items = new List<ItemIdentifier>();
            // Iterates backwards because non-subscribed items are removed from the list in place.
            for (int i = itemsToRemove.Count - 1; i >= 0; i--)
            {
                var item = itemsToRemove[i];
                // Only subscribed items go to the server; they are marked WaitForRemove until the
                // result arrives.
                if (item.IsSubscribed())
                {
                    items.Add(item.Item);
                    // Change the state
                    item.SubscriptionState = NetApiItemSubscriptionState.WaitForRemove;
                }
                else
                {
                    itemsToRemove.RemoveAt(i);
                    // When handles are to be freed, items not on the server release their handle
                    // at once; otherwise they are just dropped from the list.
                    if (freeHandleForSucceeded)
                    {
                        // Invalidate this item at client first
                        var invalidatedHandle = item.InvalidateHandle();
                        // Then free up the handle, to make it ready for subsequent reuse
                        FreeHandle(invalidatedHandle);
                    }
                }
            }
            if (itemsToRemove.Any())
            {
                // Stays null if the server cannot be reached, so ParseResult reports every item
                // with the connection exception.
                IdentifiedResult[] results = null;
                // Remove values
                NetApiOpcServerLink<NetApiOpcDaServer> server = GetServer(out Exception exception);
                if (exception == null)
                {
                    // The returned identified results are matched back to items by client handle.
                    results = server.Server.Subscription_RemoveItems(subscription, items.ToArray(), out exception);
                }
                NetApiEasyClient.TryCheckException(exception);

                // Items whose removal succeeds are set to Removed and, if freeHandleForSucceeded,
                // released; failed or unreturned ones are set to RemoveError and stay in the list
                // for the caller.
                ParseResult(results, exception, itemsToRemove, freeHandleForSucceeded, false, false,
                    NetApiItemSubscriptionState.Removed, NetApiItemSubscriptionState.RemoveError,
                    NetApiItemSubscriptionState.RemoveError, true, null, false, false, cacheEventsArgs);
            }
        }

        /// <summary>
        /// Applies staged parameter changes, deciding per server subscription whether items stay in
        /// it, move to another one, or the whole subscription is changed; items that cannot be
        /// finished are queued for a retry.
        /// </summary>
        private void ModifyItems([NotNull] [ItemNotNull] IList<NetApiDaItemSubscriptionArguments> itemsToModify)
        {
            if (Canceled || Disposed)
                return;

            lock (PrivateActionLock)
            {
                // Secondary check
                if (Canceled || Disposed)
                    return; // Has been canceled

                // Groups the items by the server subscription they currently belong to, skipping
                // those with an invalid handle, no subscription, nothing staged or no modify
                // permission.
                var itemsToModifyBySubscription =
                    new MultipleItemsForOneKeyDictionary<NetApiOpcDaSubscription, NetApiDaItemSubscriptionArguments>();
                for (int i = itemsToModify.Count - 1; i >= 0; i--)
                {
                    var subscriptionItem = itemsToModify[i];
                    if (subscriptionItem.IsHandleValid() && subscriptionItem.CanBeModified() &&
                        subscriptionItem.Subscription != null && subscriptionItem.GroupParametersToModified != null)
                    {
                        itemsToModifyBySubscription.Add(subscriptionItem.Subscription, subscriptionItem);
                    }
                }
                // The list is cleared and refilled below with items that need another attempt.
                itemsToModify.Clear();

                // Create cacheEventsArgs for bulk raising
                var cacheEventsArgs = new NetApiCacheEventArgs<EasyDAItemChangedEventArgs, EasyDAItemChangedEventHandler>();

                // Each old subscription is handled on its own, so one failing subscription does
                // not block the others.
                foreach (var subscriptionWithItems in itemsToModifyBySubscription)
                {
                    NetApiOpcDaSubscription oldSubscription = subscriptionWithItems.Key;
                    var items = subscriptionWithItems.Value;

                    // Dictionary with the items, which will stay in one subscription
                    var parametersToItemsToModify =
                        new MultipleItemsForOneKeyDictionary<NetApiDaSubscriptionGlobalParameters2, NetApiDaItemSubscriptionArguments>();

                    // Items for same subscription
                    var subscriptionItemsToModify =
                        new List<NetApiDaItemSubscriptionArguments>();

                    // Translate new parameters of items to Common OPC DA group parameter sets
                    for (int i = items.Count - 1; i >= 0; i--)
                    {
                        // Items are split into those whose new parameters the old subscription
                        // already satisfies and those that need a different subscription, grouped
                        // by their new parameters.
                        var subscriptionItem = items[i];
                        if (subscriptionItem.GroupParametersToModified != null)
                        {
                            var subscriptionParameters = new NetApiDaSubscriptionGlobalParameters2(subscriptionItem.GroupParametersToModified);
                            // An item whose new parameters the old subscription already serves can
                            // stay in it and only needs an item-level modify.
                            if (oldSubscription.ContainsRequestedParameters(subscriptionParameters))
                                subscriptionItemsToModify.Add(subscriptionItem);
                            else
                                parametersToItemsToModify.Add(subscriptionParameters, subscriptionItem);
                        }
                    }

                    // Find old subscription state, check if it is correct to remove
                    bool correctSubscription = subscriptionItemsToModify.Count > 0; 
                    // No more subscription items in the same state
                    if (correctSubscription == false)
                    {
                        // If no item can stay, the subscription is kept unchanged when it also
                        // holds items not being modified, since changing its state would affect
                        // them.
                        lock (SubscribedObjectsBySubscription)
                        {
                            // Read under the lock because ParseResult changes these lists from
                            // other passes.
                            if (SubscribedObjectsBySubscription.TryGetValue(oldSubscription, out List<NetApiDaItemSubscriptionArguments> subscriptionItems))
                            {
                                if (subscriptionItems.Any(subscriptionItem => !items.Contains(subscriptionItem)))
                                    correctSubscription = true;
                            }
                        }
                    }

                    // Get new subscription
                    var itemsToModifyInSubscription = new List<NetApiDaItemSubscriptionArguments>();
                    // Stays null unless the whole subscription is changed to new parameters.
                    NetApiDaSubscriptionGlobalParameters2 newSubscriptionParameters = null;
                    // Example: subscription S holds only items A and B, A is moved to 500 ms and B
                    // to 1000 ms, and S serves neither. Then correctSubscription is false, S takes
                    // the first group's parameters, and B is moved elsewhere.
                    if (correctSubscription)
                    {
                        // The compatible items stay in the old subscription; every other item is
                        // moved.
                        itemsToModifyInSubscription = subscriptionItemsToModify;
                    }
                    else if (parametersToItemsToModify.Any())
                    {
                        // Get first parameter
                        newSubscriptionParameters = parametersToItemsToModify.ElementAt(0).Key;
                        // Add as many items to the subscription, as allowed
                        itemsToModifyInSubscription = parametersToItemsToModify.ElementAt(0).Value;
                    }

                    // Extract items for modification
                    var itemsToRemove = new List<NetApiDaItemSubscriptionArguments>(items);
                    // Whatever is not kept in the old subscription is removed from it and later
                    // re-added.
                    itemsToRemove.RemoveRange(itemsToModifyInSubscription);
                    // Now all remaining modified items are in itemsToAdd
                    var itemsToAdd = new List<NetApiDaItemSubscriptionArguments>(itemsToRemove);

                    // Stays true only when the removal below left no failed items.
                    bool removeAllItemsFromSubscription = true;

                    // Handles are kept (false) because these items are re-added, not released.
                    RemoveObjectsFromOneSubscription(oldSubscription, itemsToRemove, false, cacheEventsArgs);

                    // Items whose removal failed stay where they are, are retried as
                    // modifications, and are not re-added, so an item never sits in two
                    // subscriptions.
                    if (itemsToRemove.Any())
                    {
                        itemsToModify.AddRange(itemsToRemove);
                        itemsToAdd.RemoveRange(itemsToRemove);
                        removeAllItemsFromSubscription = false;
                    }

                    // Add new items to new subscriptions
                    if (itemsToAdd.Any())
                    {
                        foreach (var item in itemsToAdd)
                        {
                            // Prepares each moved item to be added again, then sends them through
                            // the normal add task.
                            item.PreparedToAdd();
                        }
                        AddTask(() => AddObjects(itemsToAdd), 0);
                    }

                    // Parameters of items in one subscription must be the same
                    if (removeAllItemsFromSubscription)
                    {
                        // Modify items in the original subscription
                        bool modifyAdditionalItems = true;
                        // The subscription's own state is changed only when new parameters were
                        // chosen above; if that fails, item-level modifies are skipped.
                        if (newSubscriptionParameters != null)
                            modifyAdditionalItems = ModifyItemsForOneSubscription(oldSubscription, newSubscriptionParameters, cacheEventsArgs);

                        // Try modify additional items in the subscription
                        if (modifyAdditionalItems && itemsToModifyInSubscription.Any())
                            ModifyItemsForOneSubscription(oldSubscription, itemsToModifyInSubscription, cacheEventsArgs);

                        // ModifyItemsForOneSubscription leaves failed or unreturned items in the
                        // list, and these are retried.
                        itemsToModify.AddRange(itemsToModifyInSubscription);
                    }
                }

                // Raise all the messages in the cache
                RaiseMessages(cacheEventsArgs);

                // Retries use NetApiEasyClient.TopicRetrialDelay instead of running again at once.
                if (itemsToModify.Any())
                    AddTask(() => ModifyItems(itemsToModify), NetApiEasyClient.TopicRetrialDelay);

                // Cleans up subscriptions that may have been emptied by the removals above.
                DestroyUnusedSubscriptions();
            }
        }

        /// <summary>
        /// Sends item-level modifications to one subscription for items that can be modified and
        /// whose preparation succeeds; other items are dropped from the list.
        /// </summary>
        private void ModifyItemsForOneSubscription([NotNull] NetApiOpcDaSubscription subscription,
            [ItemNotNull] [NotNull] IList<NetApiDaItemSubscriptionArguments> itemsToModify,
            [NotNull] NetApiCacheEventArgs<EasyDAItemChangedEventArgs, EasyDAItemChangedEventHandler> cacheEventsArgs)
        {
            if (Canceled || Disposed)
                return;

            // Make parameters for OPC DA
            var itemsArray = new List<Item>();
            // Iterates backwards because rejected items are removed in place.
            for (int i = itemsToModify.Count - 1; i >= 0; i--)
            {
                var subscriptionItem = itemsToModify[i];
                // PrepareToModifyItem runs only if CanBeModified is true; an item rejected by
                // either check is removed from the list and not sent to the server.
                if (subscriptionItem.CanBeModified() && subscriptionItem.PrepareToModifyItem())
                {
                    itemsArray.Add(subscriptionItem.Item);
                }
                else
                {
                    itemsToModify.RemoveAt(i);
                }
            }

            // Modify items
            if (itemsToModify.Any())
            {
                ItemResult[] results = null;
                NetApiOpcServerLink<NetApiOpcDaServer> server = GetServer(out Exception exception);
                // The mask 0x80 is passed unchanged with the modified item definitions.
                if (exception == null)
                    results = server.Server.Subscription_ModifyItems(subscription, 0x80,
                        itemsArray.ToArray(), out exception);
                NetApiEasyClient.TryCheckException(exception);

                // Item states are left as they are (None means no change) and subscriptions are
                // not moved; only SaveItem runs for successes.
                ParseResult(results, exception, itemsToModify,
                    false, false, false, NetApiItemSubscriptionState.None, NetApiItemSubscriptionState.None, NetApiItemSubscriptionState.None,
                    false, null, false, true, cacheEventsArgs);

                // Revert the item modification for those which have not been modified
                foreach (var subscriptionItem in itemsToModify)
                {
                    // Items still in the list failed or were not returned, so their prepared
                    // changes are reverted.
                    subscriptionItem.RevertModifyItem();
                }
            }
        }

        /// <summary>
        /// Changes the server state of a whole subscription to new parameters and writes them into
        /// every item it holds; it returns false and rolls items back to the server parameters when
        /// the server call fails.
        /// </summary>
        private bool ModifyItemsForOneSubscription([NotNull] NetApiOpcDaSubscription subscription,
            [NotNull] NetApiDaSubscriptionGlobalParameters2 parameters,
            [NotNull] NetApiCacheEventArgs<EasyDAItemChangedEventArgs, EasyDAItemChangedEventHandler> cacheEventsArgs)
        {
            // Returns false, so the caller skips the following item-level modify.
            if (Canceled || Disposed)
                return false;

            // Try to get items which should be in the subscription
            if (!SubscribedObjectsBySubscription.TryGetValue(subscription, out List<NetApiDaItemSubscriptionArguments> items))
                items = new List<NetApiDaItemSubscriptionArguments>();
            
            // Set proper parameters to the items
            foreach (var subscriptionItem in items)
            {
                // Items are updated before the server call; the failure path below overwrites them
                // again from the subscription's server parameters.
                parameters.SetToGroupParameters2(subscriptionItem.GroupParameters);
            }

            // Apply changes on OPC server
            NetApiOpcServerLink<NetApiOpcDaServer> server = GetServer(out Exception exception);
            if (exception == null)
            {
                // As on creation, the numeric locale is turned into the server's locale string
                // first.
                string localeString = server.Server.ToLocale(parameters.Locale, out exception);
                if (exception == null)
                {
                    // The combined mask 0x80 | 0x10 | 0x4 is passed unchanged along with the new
                    // rate, locale and deadband.
                    SubscriptionState stateAfterModification = server.Server.Subscription_ModifyState(
                        subscription, 0x80 | 0x10 | 0x4,
                        new SubscriptionState()
                        {
                            UpdateRate = parameters.UpdateRate,
                            Locale = localeString,
                            Deadband = parameters.Deadband,
                        }, out exception);
                    // Uses the same locale mapping rule as FindOrCreateSubscription: keep the
                    // requested number if the server echoed the same string.
                    if (exception == null)
                    {
                        // Convert locale to the proper format
                        long newLocale = (localeString == stateAfterModification.Locale) ? parameters.Locale :
                            server.Server.GetLocale(stateAfterModification.Locale);
                        // Update parameters in the future
                        subscription.SetNewParameters(new NetApiDaSubscriptionGlobalParameters2(parameters),
                            new NetApiDaSubscriptionGlobalParameters2(stateAfterModification.UpdateRate, newLocale,
                                stateAfterModification.Deadband));
                    }
                }
            }

            // The exception is reported to the client first, then mapped onto each item.
            NetApiEasyClient.TryCheckException(exception);

            if (exception != null)
            {
                // Set failes parameters
                foreach (var subscriptionItem in items)
                {
                    // Restores each item's parameters from what the server last granted, so items
                    // match the unchanged subscription.
                    subscription.ServerParameters.SetToGroupParameters2(subscriptionItem.GroupParameters);
                    RaiseMessage(subscriptionItem, exception, false, cacheEventsArgs);
                }

                // False tells the caller to skip item-level modifications for this subscription.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Maps server results back to items by client handle and applies the caller's choices for
        /// success, failure and items missing from the results. On return itemsToWork holds the
        /// items not returned followed by the failed ones, which callers use as their retry list.
        /// </summary>
        private void ParseResult<TResult>(
            [CanBeNull] IEnumerable<TResult> results, [CanBeNull] Exception exception,
            [ItemNotNull] [NotNull] ICollection<NetApiDaItemSubscriptionArguments> itemsToWork,
            bool succeededRemove, bool failedRemove, bool unknownRemove,
            NetApiItemSubscriptionState succeededState, NetApiItemSubscriptionState failedState,
            NetApiItemSubscriptionState unknownState,
            bool succeededSetSubscription, [CanBeNull] NetApiOpcDaSubscription subscription,
            bool failedRaiseMessage, bool saveItem,
            [CanBeNull] NetApiCacheEventArgs<EasyDAItemChangedEventArgs, EasyDAItemChangedEventHandler> cacheEventArgs)
            where TResult : ItemIdentifier, IResult
        {
            // Create the cacheEventArgs if not present
            var localCacheEventArgs = cacheEventArgs ?? new NetApiCacheEventArgs<EasyDAItemChangedEventArgs, EasyDAItemChangedEventHandler>();

            // Collects items to remove and free after the loop, so the collections are not changed
            // while results are parsed.
            var itemsToRemove = new List<NetApiDaItemSubscriptionArguments>();
            var itemsWithErrors = new List<NetApiDaItemSubscriptionArguments>();
            // With null results every item counts as not returned and is handled by the loop at
            // the end.
            if (results != null)
            {
                // Parse results
                foreach (var result in results)
                {
                    // Null results and handles that are not item-arguments objects are skipped.
                    if (result == null)
                        continue;
                    var item = result.ClientHandle as NetApiDaItemSubscriptionArguments;
                    // Results for items not in this batch are ignored, so a stale or repeated
                    // handle cannot change another pass's items.
                    if (item == null || !itemsToWork.Contains(result.ClientHandle))
                        continue;

                    // Turns the result's error code into an OperationResult in the context of the
                    // item's state.
                    OperationResult operationResult = NetApiEasyToOpcNetApiDa.ToOperationResult(result, item.State, null, 0, false);
                    // A None state argument means "leave the state unchanged" in all three
                    // branches.
                    if (operationResult.Succeeded)
                    {
                        // Save CLSID and PROGID of the item for later use
                        if (saveItem)
                            item.SaveItem(result as Item);
                        // Set item state
                        if (succeededState != NetApiItemSubscriptionState.None)
                            item.SubscriptionState = succeededState;

                        // Moves the item from its previous subscription's list to the new one;
                        // with a null subscription it is only detached.
                        if (succeededSetSubscription)
                        {
                            // Remove from last subscription
                            NetApiOpcDaSubscription lastSubscription = item.Subscription;
                            // Each change to the map takes the lock, because the data-change
                            // callback and other tasks can read it at the same time.
                            if (lastSubscription != null)
                                lock (SubscribedObjectsBySubscription)
                                {
                                    SubscribedObjectsBySubscription.Remove(lastSubscription, item);
                                }

                            // Add items to new subscription collection
                            item.Subscription = subscription;
                            if (subscription != null)
                                lock (SubscribedObjectsBySubscription)
                                {
                                    SubscribedObjectsBySubscription.Add(subscription, item);
                                }
                        }

                        // Mark item to remove if necessary
                        if (succeededRemove)
                            itemsToRemove.Add(item);
                    }
                    else // Error
                    {
                        // Set item state
                        if (failedState != NetApiItemSubscriptionState.None)
                            item.SubscriptionState = failedState;
                        // Mark item to remove if necessary
                        if (failedRemove)
                            itemsToRemove.Add(item);

                        // Mark item to next processing
                        itemsWithErrors.Add(item);

                        // Raise message to the event if required
                        if (failedRaiseMessage)
                            RaiseMessage(item, operationResult, true, localCacheEventArgs);
                    }

                    // Mark item processed
                    itemsToWork.Remove(item);
                }
            }

            // Auto remove item 
            if (unknownRemove)
                itemsToRemove.AddRange(itemsToWork);
            // Work on all items left
            if (itemsToWork.Any())
            {
                foreach (var item in itemsToWork)
                {
                    // Set item state
                    if (unknownState != NetApiItemSubscriptionState.None)
                        item.SubscriptionState = unknownState;

                    // Items not returned get an event with the shared exception; the flag is true
                    // only when the call succeeded and returned results that left the item out.
                    RaiseMessage(item, exception, (exception == null) && (results != null),
                        localCacheEventArgs);
                }
            }

            // Remove items if necessary
            if (itemsToRemove.Any())
                RemoveObjectsAndFreeHandles(itemsToRemove);

            // When the caller passed no cache, events are raised here; otherwise the caller raises
            // them with its own batch.
            if (cacheEventArgs == null)
                RaiseMessages(localCacheEventArgs);

            // Add items to left items
            itemsToWork.AddRange(itemsWithErrors);
        }

        /// <summary>
        /// Raises errors for a batch of items and re-registers them by handle. It still runs while
        /// canceling so errors from destroying subscriptions reach the client.
        /// </summary>
        protected override void EventObjects(IList<NetApiDaItemSubscriptionArguments> objectsToEvent,
            Exception commonException, bool canceling)
        {
            // Check if we are deactivated
            if ((Canceled && !canceling) || Disposed)
                return;

            // Takes PrivateActionLock, like the queued passes, before touching the handle map.
            lock (PrivateActionLock)
            {
                // Secondary check
                if ((Canceled && !canceling) || Disposed)
                    return; // Has been canceled

                // Create cacheEventsArgs for bulk raising
                var cacheEventsArgs = new NetApiCacheEventArgs<EasyDAItemChangedEventArgs, EasyDAItemChangedEventHandler>();

                // The reverse order only changes the order in which events are cached.
                for (int i = objectsToEvent.Count - 1; i >= 0; i--)
                {
                    // Items are re-registered by handle only when not canceled, so a canceled set
                    // is not repopulated here.
                    var subscriptionItem = objectsToEvent[i];
                    // Add object to the collection of objects by handle, if subscription
                    // was canceled, don't until restore does this to the old collection
                    if (!Canceled && !SubscribedObjectsByHandles.ContainsKey(subscriptionItem.Handle))
                        SubscribedObjectsByHandles.Add(subscriptionItem.Handle, subscriptionItem);

                    // Raise error message to the client
                    if (commonException != null)
                    {
                        // A shared exception takes priority and is raised for every item in the
                        // batch.
                        RaiseMessage(subscriptionItem, commonException, cacheEventsArgs);
                    }
                    else if (subscriptionItem.Exception != null &&
                             subscriptionItem.SubscriptionState ==
                             NetApiItemSubscriptionState.PermanentErrorToEvent)
                    {
                        // Otherwise a pending permanent error is raised once and then set to
                        // PermanentError, so later passes skip it.
                        RaiseMessage(subscriptionItem, subscriptionItem.Exception, cacheEventsArgs);
                        subscriptionItem.SubscriptionState = NetApiItemSubscriptionState.PermanentError;
                    }
                }

                // Raise all the messages in the cache
                RaiseMessages(cacheEventsArgs);
            }
        }

        /// <summary>
        /// Builds an OperationResult from an exception, passing -1 and the not-returned flag, and
        /// raises it unconditionally.
        /// </summary>
        private void RaiseMessage([NotNull] NetApiDaItemSubscriptionArguments opcItem,
            [CanBeNull] Exception exception, bool itemNotReturned,
            [CanBeNull] NetApiCacheEventArgs<EasyDAItemChangedEventArgs, EasyDAItemChangedEventHandler> cacheEventArgs)
        {
            // The null result means the outcome comes only from the exception and the flag.
            RaiseMessage(opcItem,
                NetApiEasyToOpcNetApiDa.ToOperationResult(null, opcItem.State, exception, -1, itemNotReturned),
                false, cacheEventArgs);
        }

        /// <summary>
        /// Shortcut for an exception event on an item that was not left out of a server reply.
        /// </summary>
        private void RaiseMessage([NotNull] NetApiDaItemSubscriptionArguments opcItem,
            [NotNull] Exception exception,
            [CanBeNull] NetApiCacheEventArgs<EasyDAItemChangedEventArgs, EasyDAItemChangedEventHandler> cacheEventArgs)
        {
            RaiseMessage(opcItem, exception, false, cacheEventArgs);
        }

        /// <summary>
        /// Raises a state-only event with the result's exception; with onlyIfIsNotSucceeded,
        /// successful results are skipped.
        /// </summary>
        private void RaiseMessage([NotNull] NetApiDaItemSubscriptionArguments opcItem,
            [NotNull] OperationResult operationResult, bool onlyIfIsNotSucceeded,
            [CanBeNull] NetApiCacheEventArgs<EasyDAItemChangedEventArgs, EasyDAItemChangedEventHandler> cacheEventArgs)
        {
            // Check if we must raise an event only for not succeeded operations
            if (onlyIfIsNotSucceeded && operationResult.Succeeded)
                return;

            // Invalid arguments - no event raising
            if (!opcItem.IsHandleValid())
                return;

            // Create event arguments
            var eventArgs = new EasyDAItemChangedEventArgs(new EasyDAItemSubscriptionArguments(
                new ServerDescriptor(opcItem.ServerDescriptor),
                new DAItemDescriptor(opcItem.ItemDescriptor),
                new DAGroupParameters(opcItem.GroupParameters),
                opcItem.Callback, opcItem.State))
            {
                // Only the exception is set; Vtq is left unset because no value came from the
                // server.
                Exception = operationResult.Exception,
            };

            // Raise event
            RaiseMessage(opcItem, eventArgs, cacheEventArgs);
        }

        /// <summary>
        /// Raises a data-change event built from a server value, converting it with LastTechnology.
        /// </summary>
        private void RaiseMessage([NotNull] NetApiDaItemSubscriptionArguments opcItem,
            [NotNull] ItemValueResult itemValueResult,
            [CanBeNull] NetApiCacheEventArgs<EasyDAItemChangedEventArgs, EasyDAItemChangedEventHandler> cacheEventArgs)
        {
            // Invalid arguments - no event raising
            if (!opcItem.IsHandleValid())
                return;

            // The item state is passed with the value, and the converted state is what the event
            // carries.
            DAVtqResult result = NetApiEasyToOpcNetApiDa.ToDAVtqResult(opcItem.State, itemValueResult, -1, LastTechnology);


            // Descriptors and group parameters are copied, so handlers that change them do not
            // alter the stored item.
            var eventArgs = new EasyDAItemChangedEventArgs(new EasyDAItemSubscriptionArguments(
                new ServerDescriptor(opcItem.ServerDescriptor),
                new DAItemDescriptor(opcItem.ItemDescriptor),
                new DAGroupParameters(opcItem.GroupParameters),
                opcItem.Callback, result.State))
            {
                Exception = result.Exception,
                Vtq = result.Vtq,
            };

            RaiseMessage(opcItem, eventArgs, cacheEventArgs);
        }

        /// <summary>
        /// Final step shared by all overloads: events go to the cache when one is given, otherwise
        /// straight to the client.
        /// </summary>
        private void RaiseMessage([NotNull] NetApiDaItemSubscriptionArguments opcItem,
            [NotNull] EasyDAItemChangedEventArgs e,
            [CanBeNull] NetApiCacheEventArgs<EasyDAItemChangedEventArgs, EasyDAItemChangedEventHandler> cacheEventArgs)
        {
            if (cacheEventArgs != null)
            {
                // Each event is stored with the item's callback, so the later bulk raise sends it
                // to the right handler.
                cacheEventArgs.Add(e, opcItem.Arguments.Callback);
            }
            else
            {
                ((INetApiEasyClientWithHandler<EasyDAItemChangedEventArgs, EasyDAItemChangedEventHandler>)NetApiEasyClient)
                    .RaiseMessage(e, opcItem.Arguments.Callback);
            }
        }

        /// <summary>
        /// Reacts to server status: a disconnect invalidates subscriptions, a good status restores
        /// them when asked, and a changed bad status raises the status exception on every item that
        /// can raise events.
        /// </summary>
        protected override void OnServerStatusChanged(object sender, NetApiOpcServerStatusEventArgs e)
        {
            if (e.ServerDisconnected)
            {
                // Runs before the status checks, so a disconnect with a good status is invalidated
                // and then restored.
                InvalidateSubscriptions();
            }

            if (e.ServerStatus.IsOk)
            {
                // Server was  restarted
                if (e.RestoreSubscription)
                {
                    RestoreSubscriptions();
                }
            }
            else
            {
                // An unchanged bad status raises nothing, so repeated reports do not flood the
                // client.
                if (!e.ServerStatusChanged)
                    return;

                Exception exception = e.ServerStatus.StatusException;
                // Check if we are deactivated
                if (Canceled || Disposed)
                    return;

                // Held while iterating SubscribedObjectsByHandles so the queued tasks cannot
                // change it during the loop.
                lock (PrivateActionLock)
                {
                    // Secondary check
                    if (Canceled || Disposed)
                        return; // Has been canceled

                    // Create cacheEventsArgs for bulk raising
                    var cacheEventsArgs = new NetApiCacheEventArgs<EasyDAItemChangedEventArgs, EasyDAItemChangedEventHandler>();

                    // Raise error message for all subscribed or failed to subscribe items
                    foreach (var keyValue in SubscribedObjectsByHandles)
                    {
                        var subscriptionItem = keyValue.Value;
                        // Only items that CanRaiseEvent allows get the status error.
                        if (subscriptionItem.CanRaiseEvent())
                            RaiseMessage(subscriptionItem, exception, cacheEventsArgs);
                    }

                    // Raise all the messages in the cache
                    RaiseMessages(cacheEventsArgs);
                }
            }
        }
    }
}
